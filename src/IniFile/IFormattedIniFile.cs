namespace AlraLio.Utility.IniFile {
    /// <summary>
    /// This interface offers the standard read/write capabilities of the IINIFile interface but is
    /// specifically tailored for an ini file that is formatted with a blank line between each section.
    /// </summary>
    public interface IFormattedINIFile : IINIFile {
        /// <summary>
        /// Keeps the blank line between sections that this format relies on.
        /// </summary>
        void InsertEmptyLineInSection( string appName );        
        /// <summary>
        /// Clear removes all content, not a single section.
        /// </summary>
        void Clear();
    }
}
