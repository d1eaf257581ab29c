using System;
using System.Diagnostics;

namespace AlraLio.Utility
{
	/// <summary>
	/// A process object desinged to wrap .NET Process
	/// </summary>
	public interface IProcess
	{
		/// <summary>
		/// Associated StartInfo with Process
		/// </summary>
		ProcessStartInfo StartInfo { get; set; }

		/// <summary>
		/// Exit code of the pcoess
		/// </summary>
		int ExitCode { get; }

		/// <summary>
		/// Start
		/// </summary>
		void Start();

		/// <summary>
		/// Start and wait for the process to finish
		/// </summary>
		void StartAndWait();

        /// <summary>
        /// Handle to the process
        /// </summary>
        IntPtr Handle { get; }
        /// <summary>
        /// As with .NET Process, cached data such as MainWindowHandle is re-read only after
        /// Refresh.
        /// </summary>
        void Refresh();
        /// <summary>
        /// Write-only; set it to true before relying on Exited, following the .NET Process rule.
        /// </summary>
        bool EnableRaisingEvents { set; }
        event GenericEventHandler Exited;
        IntPtr MainWindowHandle { get; }
	}
}
