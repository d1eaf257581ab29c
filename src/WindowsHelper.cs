using System;

namespace AlraLio.Utility
{
    /// <summary>
    /// Windows folder lookups, virtual so tests can replace them.
    /// </summary>
    public class WindowsHelper
    {
        /// <summary>
        /// The machine-wide application data folder, such as C:\ProgramData.
        /// </summary>
        public virtual string GetProgramDataDirectory()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        }
    }
}
