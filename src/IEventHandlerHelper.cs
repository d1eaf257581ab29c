using System;
using NUnit.Framework;
using System.ComponentModel.Design;

namespace AlraLio.Utility
{
	/// <summary>
	/// Interface which hides the IBundleContext from classes.  Fewer dependencies for unit testing.
	/// </summary>
	public interface IEventHandlerHelper
	{
		/// <summary>
		/// Events are identified by a name string, so a misspelled name is not caught at compile
		/// time.
		/// </summary>
		void AddHandler(string eventName, Delegate theDelegate);
		void RemoveHandler(string eventName, Delegate theDelegate);
		object View { get; set; }
	}
}
