/*
 * A using block around one instance serializes work on a static process-wide mutex. Construction
 * waits on it and Dispose releases it, on the same thread.
 */
using System;
using System.Data.SqlClient;
using System.Threading;

namespace AlraLio.Utility.DB
{
	public class ThreadSafeSql: IDisposable {
		private static Mutex readerMutex = new Mutex();

		public ThreadSafeSql() {
			readerMutex.WaitOne();
		}

		public void Dispose() {
			readerMutex.ReleaseMutex();
		}
	}
}
