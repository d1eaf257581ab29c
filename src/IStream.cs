using System;

namespace AlraLio.Utility
{
	/// <summary>
	/// Interface which abstracts a stream.
	/// </summary>
	public interface IStream : IDisposable
	{
		/// <summary>
		/// Only a setter is exposed; callers can reposition the stream but cannot read the
		/// position.
		/// </summary>
		int Position { set; }
	}
}
