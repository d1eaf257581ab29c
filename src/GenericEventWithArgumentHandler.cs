using System;

namespace AlraLio.Utility
{
	/// <summary>
	/// Typesafe Generic Event handler
	/// </summary>
	/// <typeparam name="T">Argument Type</typeparam>
	/// <param name="arg">Argument which to pass back</param>
	public delegate void GenericEventWithArgumentHandler<T>(T arg);
}
