/*
 * Adapts a System.Diagnostics.Process to IProcess by forwarding each member to the wrapped object.
 * Exited is relayed from the process's own event, which fires only if EnableRaisingEvents was set
 * true.
 */
using System;
using System.Diagnostics;

namespace AlraLio.Utility
{
    public class ProcessImplementation : IProcess
    {
        private readonly Process m_process;

        public bool EnableRaisingEvents
        {
            set { m_process.EnableRaisingEvents = value; }
        }

        public event GenericEventHandler Exited;

        public ProcessImplementation(Process process)
        {
            m_process = process;
            // The delegate reads Exited when the process exits, so handlers attached after
            // construction are still called.
            m_process.Exited += delegate { GenericEventHandlerHelper.FireEvent(Exited); };
        }

        public ProcessStartInfo StartInfo
        {
            get { return m_process.StartInfo; }
            set { m_process.StartInfo = value; }
        }

        public int ExitCode
        {
            get { return m_process.ExitCode; }
        }

        public void Start()
        {
            m_process.Start();
        }

        public void StartAndWait()
        {
            m_process.Start();
            // Blocks the caller until the process ends, so ExitCode can be read straight
            // afterwards.
            m_process.WaitForExit();
        }

        public void Refresh()
        {
            m_process.Refresh();
        }

        public IntPtr Handle
        {
            get { return m_process.MainWindowHandle; }
        }

        public IntPtr MainWindowHandle
        {
            get { return m_process.MainWindowHandle; }
        }
    }
}
