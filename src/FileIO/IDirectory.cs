/*
 * Lists, dates and deletes directories, returning times as IDateTime.
 */
namespace AlraLio.Utility.FileIO {
    public interface IDirectory {
        string[] GetDirectories( string target );
        IDateTime GetLastWriteTime(string target);
        void Delete( string target, bool recursive );
    }
}
