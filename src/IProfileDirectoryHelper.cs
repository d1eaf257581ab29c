using System;

namespace AlraLio.Utility
{
	/// <summary>
	/// A simple helper object used to help us stay clean in the profiler's data loading code.  
	/// When we refactored the data loader, we decided to go ahead an extract this interface, because Profiler's usage of
	/// this sort of directory was pretty scattered.  But I don't want to abstract too much now, we're probably
	/// going to change Directory helper from a singleton to an actual object in the future.
	/// </summary>
	public interface IProfileDirectoryHelper
	{
		/// <summary>
		/// Returns a directory where we can store profiles output by the app.
		/// </summary>
		/// <returns>The profile output path</returns>
		String GetProfileOutputDirectory();

		/// <summary>
		/// Return the custom target output directory.
		/// </summary>
		/// <returns>A path string</returns>
		String GetCustomTargetsOutputDirectory();

		/// <summary>
		/// Return the custom input target output directory.
		/// </summary>
		/// <returns>A path string</returns>
		String GetCustomTargetsInputDirectory();
	}
}
