/*
 * Runs shell commands through ProcessFactory and IProcess, and through ProcessUtility. It checks
 * that StartAndWait returns with the exit code set, that Exited is raised, and that a hidden
 * process runs.
 */
using System.IO;
using System.Threading;
using NUnit.Framework;

namespace AlraLio.Utility.Diagnostics
{
	/// <summary>
	/// Starts /bin/sh, so it runs where a POSIX shell is.
	/// </summary>
	[TestFixture]
	public class TestProcesses
	{
		[Test]
		public void TestStartAndWait()
		{
			ProcessFactory factory = new ProcessFactory();
			IProcess process = factory.Create();
			process.StartInfo = factory.CreateStartInfo("/bin/sh", "-c \"exit 3\"");
			process.StartInfo.UseShellExecute = false;
			ManualResetEvent exited = new ManualResetEvent(false);
			process.EnableRaisingEvents = true;
			process.Exited += () => exited.Set();

			process.StartAndWait();

			Assert.AreEqual(3, process.ExitCode);
			Assert.IsTrue(exited.WaitOne(5000));
		}

		[Test]
		public void TestStartHiddenProcess()
		{
			string marker = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			new ProcessUtility().StartHiddenProcess("/bin/sh", "-c \"echo hidden > " + marker + "\"");
			// The hidden process may still be running when StartHiddenProcess returns, so the
			// marker file is polled up to 50 times, 100 ms apart, five seconds in all.
			for (int i = 0; i < 50 && !System.IO.File.Exists(marker); i++)
			{
				Thread.Sleep(100);
			}
			Assert.IsTrue(System.IO.File.Exists(marker));
			System.IO.File.Delete(marker);
		}
	}
}
