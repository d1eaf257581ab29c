using System;

namespace AlraLio.Utility
{
	/// <summary>
	/// Typesafe Generic Event handler which takes two event arguments
	/// </summary>
	/// <typeparam name="T">Argument Type</typeparam>
	/// <param name="arg">Argument 1</param>
	/// <param name="arg2">Argument 2</param>
	public delegate void GenericEventWithTwoArgumentsHandler<T, V>(T arg, V arg2);
}
