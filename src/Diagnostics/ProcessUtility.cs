using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace AlraLio.Utility.Diagnostics
{
    /// <summary>
    /// Helper class to execute a process.
    /// </summary>
    public class ProcessUtility
    {
        #region inner class

        /// <summary>
        /// Defers opening a document until the Windows Forms message loop first goes idle.
        /// </summary>
        private class IdleDocumentOpener
        {
            private readonly string _fName;

            public IdleDocumentOpener(string fName)
            {
                _fName = fName;
            }

            public void Start()
            {
                System.Windows.Forms.Application.Idle += Application_Idle;
            }

            private void Application_Idle(object sender, EventArgs e)
            {
                // Unsubscribing first means the document is opened only once, on the first idle
                // event.
                System.Windows.Forms.Application.Idle -= Application_Idle;
                //
                // Use PInvoke to open the specified document using the
                // registered application for that type of document. The
                // OS will attempt to open the document.
                //
                // See: http://msdn.microsoft.com/library/default.asp?url=/library/en-us/shellcc/platform/Shell/reference/functions/shellexecute.asp
                // for details.
                //
                if (System.IO.File.Exists(_fName))
                {
                    // Opens the file with the handler registered for its type. A missing file is
                    // skipped with no error.
                    ShellExecute(IntPtr.Zero, "open", _fName, null, null,
                        SW_SHOWNORMAL);
                }
            }
        }

        #endregion
        #region declare andimport

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll")]
        private static extern bool IsIconic(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern int FindWindow(string _ClassName, string _WindowName);

        [DllImport("user32.dll")]
        static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll")]
        static extern IntPtr GetWindowThreadProcessId(IntPtr hWnd, IntPtr ProcessId);

        [DllImport("user32.dll")]
        static extern IntPtr AttachThreadInput(IntPtr idAttach, IntPtr idAttachTo, int fAttach);

        [DllImport("shell32.dll")]
        private static extern IntPtr ShellExecute(IntPtr hwnd, string lpOperation,
         string lpFile, string lpParameters, string lpDirectory, int windowSettings);

        const int SW_RESTORE = 9;
        const int SW_SHOWNORMAL = 1;

        #endregion

        /// <summary>
        /// Open the given document when the system is idle.
        /// </summary>
        /// <param name="fName">File name of the document to open.</param>
        public virtual void OpenDocumentWhenSystemIsIdle(string fName)
        {
            var idleDocumentOpener = new IdleDocumentOpener(fName);
            idleDocumentOpener.Start();
        }

        /// <summary>
        /// Runs the process with no window. UseShellExecute must be false for CreateNoWindow to
        /// take effect.
        /// </summary>
        public virtual void StartHiddenProcess(string fileName, string arguments)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo(fileName, arguments);
            startInfo.UseShellExecute = false;
            startInfo.CreateNoWindow = true;
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            // Disposing releases the handle only; the process runs on.
            Process.Start(startInfo).Dispose();
        }

        public virtual void SetForegroundWindow(Process process)
        {
            // Refresh drops cached process data so MainWindowHandle reflects the current main
            // window.
            process.Refresh();
            var hWnd = process.MainWindowHandle;
            SetOnTop(hWnd);
        }

        public virtual void SetForegroundWindow(IProcess process)
        {
            process.Refresh();
            var hWnd = process.MainWindowHandle;
            SetOnTop(hWnd);
        }

        public virtual void SetOnTop(IntPtr hWnd)
        {
            var foregroundWindowHandle = GetForegroundWindow();
            // Nothing to do when the window already has the foreground.
            if (hWnd == foregroundWindowHandle) return;

            // Returns the thread that created the window. Passing zero as the second argument
            // skips fetching the process id.
            var previousForeThreadId = GetWindowThreadProcessId(foregroundWindowHandle, IntPtr.Zero);
            var appThreadId = GetWindowThreadProcessId(hWnd, IntPtr.Zero);

            // When the foreground window belongs to another thread, input is attached for a moment
            // so SetForegroundWindow is allowed to switch focus.
            if (previousForeThreadId != appThreadId)
            {
                // Attach the other thread if it is in minimized mode. It works fine in maximixed mode.
                AttachThreadInput(previousForeThreadId, appThreadId, 1);
                bool bForegroundSet = SetForegroundWindow(hWnd);
                // Detach the attached thread
                AttachThreadInput(previousForeThreadId, appThreadId, 0);
                // Do it again again, since Thread Detaching undo the operation we did previously
                if (!bForegroundSet)
                {
                    SetForegroundWindow(hWnd);
                }
            }
            else
            {
                SetForegroundWindow(hWnd);
            }

            // A minimized window is restored asynchronously with SW_RESTORE. Otherwise focus is
            // requested once more.
            if (IsIconic(hWnd))
            {
                ShowWindowAsync(hWnd, SW_RESTORE);
            }
            else
            {
                SetForegroundWindow(hWnd);
            }
        }
    }

}
