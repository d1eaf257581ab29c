using System;

using NUnit.Framework;
using Rhino.Mocks;

namespace AlraLio.Utility
{
	/// <summary>
	/// A simple helper object used to help us stay clean in the profiler's data loading code.  
	/// When we refactored the data loader, we decided to go ahead an extract this interface, because Profiler's usage of
	/// this sort of directory was pretty scattered.  But I don't want to abstract too much now, we're probably
	/// going to change Directory helper from a singleton to an actual object in the future.
	/// </summary>
	public interface ICalibrationCheckDirectoryHelper
	{
		/// <summary>
		/// Kept as an interface so tests can substitute a mock instead of the real directory
		/// lookup.
		/// </summary>
		String GetCalibrationCheckOutputDirectory();
	}
}
