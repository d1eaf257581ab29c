using System;
using System.Diagnostics;

namespace AlraLio.Utility
{
    /// <summary>
    /// Create IProcess
    /// </summary>
    public interface IProcessFactory
    {
        /// <summary>
        /// Create an IProcess
        /// </summary>
        /// <returns>The process</returns>
        IProcess Create();

        /// <summary>
        /// Create the IProcess StartInfo object
        /// </summary>
        /// <param name="fileName">The file name</param>
        /// <returns>The ProcessStartInfo Object</returns>
        ProcessStartInfo CreateStartInfo(string fileName);

        /// <summary>
        /// Create the process start info
        /// </summary>
        /// <param name="fileName">The name of the file</param>
        /// <param name="arguments">The arguments of the process</param>
        /// <returns>The process start info object</returns>
        ProcessStartInfo CreateStartInfo(string fileName, string arguments);
    }
}
