using System;

namespace AlraLio.Utility
{
	/// <summary>
	/// Delegate for an event handler which takes 1 string parameter.
	/// </summary>
	public delegate void GenericEventWithStringHandler(string str);
}
