using System;

namespace AlraLio.Utility.IniFile {
    /// <summary>
    /// This interface defines the API to use for reading and writing an ini file.  There are overrides
    /// to let you specify values by type.  After an ini library is loaded, the IniLibraryLoaded event will be raised.
    /// </summary>
    public interface IINIFile {
        void SetValue( string appName, string keyName, string value );
        void SetValue( string appName, string keyName, double value );
        void SetValue( string appName, string keyName, int value );
        void SetValue( string appName, string keyName, bool value );
        /// <summary>
        /// The overload without a default leaves the missing-key result to the implementation.
        /// </summary>
        string GetIniValue( string appName, string keyName, string defaultValue );
        string GetIniValue( string appName, string keyName );
        string GetString( string appName, string keyName, string defaultValue );
        /// <summary>
        /// GetBool and IsTrue share a signature; both return the default when the key is absent.
        /// </summary>
        bool GetBool( string appName, string keyName, bool defaultValue );
        bool IsTrue( string appName, string keyName, bool defaultValue );
        void SetBool( string appName, string keyName, bool value );
        double GetDouble( string appName, string keyName, double defaultValue );
        /// <summary>
        /// Uses section/key naming but addresses the same section and key as appName/keyName
        /// elsewhere.
        /// </summary>
        int GetInt( string section, string key, int defaultValue );
        /// <summary>
        /// Rereads the file from disk; IniLibraryLoaded is raised after a load.
        /// </summary>
        void ReloadIniFile();

        String INIFileName { get; }
        event IniLibraryLoadedDelegate IniLibraryLoaded;

    }
    /// <summary>
    /// Parameterless; handlers must read values back through the interface.
    /// </summary>
    public delegate void IniLibraryLoadedDelegate();
}
