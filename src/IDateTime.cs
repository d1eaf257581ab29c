using System;
using System.Linq;

namespace AlraLio.Utility
{
	/// <summary>
	/// Summary description for IDateTime.
	/// </summary>
	public interface IDateTime
	{
		/// <summary>
		/// function to get the current time
		/// </summary>
		IDateTime Now { get; }

		/// <summary>
		/// The difference between two times
		/// </summary>
		/// <param name="span">The time to subtract from this</param>
		/// <returns>The dateime object</returns>
		IDateTime Subtract(TimeSpan span);

		/// <summary>
		/// the difference between two times
		/// </summary>
		/// <param name="time">The time to subtract</param>
		/// <returns>The difference</returns>
		TimeSpan Subtract(IDateTime time);

		/// <summary>
		/// The number of 100 nanosecond intervals since year 0 A.D.
		/// </summary>
		long Ticks { get; }

		/// <summary>
		/// Compare two times
		/// </summary>
		/// <param name="time">The time to compare against</param>
		/// <returns>The result of the comparison</returns>
		Int32 CompareTo(IDateTime time);
	}
}
