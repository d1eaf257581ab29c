/*
 * Builds IProcess wrappers around new System.Diagnostics.Process objects, and builds start-info
 * records, so callers obtain processes only through IProcessFactory.
 */
using System.Diagnostics;

namespace AlraLio.Utility
{
    public class ProcessFactory : IProcessFactory
    {
        /// <summary>
        /// Each call wraps a new, unstarted Process.
        /// </summary>
        public IProcess Create()
        {
            return new ProcessImplementation(new Process());
        }

        public ProcessStartInfo CreateStartInfo(string fileName)
        {
            return new ProcessStartInfo(fileName);
        }

        public ProcessStartInfo CreateStartInfo(string fileName, string arguments)
        {
            return new ProcessStartInfo(fileName, arguments);
        }
    }
}
