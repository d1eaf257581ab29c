using System;

namespace AlraLio.Utility
{
	/// <summary>
	/// Delegate used to report an exception.
	/// </summary>
	public delegate void GenericErrorEventHandler(Exception exception);
}
