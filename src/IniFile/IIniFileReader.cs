/*
 * Reads and sets ini values by section and key and saves them, reporting success as booleans.
 */
namespace AlraLio.Utility.IniFile {
    public interface IIniFileReader {
        string GetIniValue( string sectionName, string keyName );
        bool    SetIniValue( string sectionName, string keyName, string newValue );
        bool SaveAsIniFile();
        bool SaveAsIniFile(bool ignoreExceptions);
    }
}
