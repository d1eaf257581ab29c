/*
 * Groups path-string helpers, directory checks, creation and deletion, and whole-file text reads
 * and writes behind one interface. It also has existence checks for files and paths. The flag on
 * DeleteDirectory chooses recursive deletion.
 */
namespace AlraLio.Utility.FileIO {
    public interface IFileUtility {
        string GetParentDirectory(string name);
        string GetShortFileName(string name);
        string RemoveExtension(string name);
        string CombinePath(string directory, string name);

        bool DirectoryExists(string name);

        void DeleteDirectory(string name, bool recursive);

        void CreateDirectory(string name);

        void WriteFile(string name, string contents);

        void DeleteFile(string name);

        string GetFileContentsAsString(string path);
        bool IsFile(string path);
        bool FileExists(string path);
    }
}
