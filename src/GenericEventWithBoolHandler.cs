using System;

namespace AlraLio.Utility
{
	/// <summary>
	/// Delegate for an event handler which takes 1 bool parameter.
	/// </summary>
	public delegate void GenericEventWithBoolHandler(bool b);
}
