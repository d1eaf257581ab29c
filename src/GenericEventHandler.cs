using System;

namespace AlraLio.Utility
{
	/// <summary>
	/// Delegate for an event handler which takes no parameters.
	/// </summary>
	public delegate void GenericEventHandler();
}
