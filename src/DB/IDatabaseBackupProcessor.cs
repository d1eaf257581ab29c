/*
 * Backs up a database to a file, named either from a prefix or given in full, and finds or deletes
 * the backup files built from a prefix.
 */
namespace AlraLio.Utility.DB {
    public interface IDatabaseBackupProcessor {
        void DoDatabaseBackup( string strBackupFilenamePrefix );
        void DoDatabaseBackup( string strDatabaseName, string strBackupFilename);
        void DeleteBackupFile( string strBackupFilenamePrefix );
        string GetBackupFilename( string strBackupFilenamePrefix );
    }
}
