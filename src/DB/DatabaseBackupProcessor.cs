/*
 * Backs up a database, or deletes a backup file, in the BACKUP folder under the server's root
 * directory. Each operation initializes the ISQLServerModel, connects it to the configured server
 * and builds the full path from its root directory. It then disconnects in a finally block even if
 * the work throws. The actual deletion goes through DBMasterDataSource.
 */
using System;

using AlraLio.Utility.Database;

namespace AlraLio.Utility.DB
{
	// This class does database backup processing for a sql server model (ISQLServerModel)
	
	public class DatabaseBackupProcessor : IDatabaseBackupProcessor {
		private const string STR_SQLServerBackupDirectory = "\\BACKUP\\";
		private const string STR_BackupFileExtension = ".bak";

		private readonly ISQLServerModel m_sqlServer;
		private readonly DBMasterDataSource m_dbMasterDataSource;

		private readonly string m_strFullServerName;
		private readonly string m_strDefaultDatabaseName;

		public DatabaseBackupProcessor(ISQLServerModel sqlServer, DBMasterDataSource dbMasterDataSource, 
			string strFullServerName, string strDefaultDatabaseName)
		{
			m_sqlServer = sqlServer;
			m_dbMasterDataSource = dbMasterDataSource;
			m_strFullServerName = strFullServerName;
			m_strDefaultDatabaseName = strDefaultDatabaseName;
		}
		
		public void DoDatabaseBackup(string strBackupFilenamePrefix)
		{
			// Example: prefix "nightly" backs up the default database to "nightly.bak".
			DoDatabaseBackup(m_strDefaultDatabaseName, GetBackupFilename(strBackupFilenamePrefix));
		}
		
		public void DoDatabaseBackup(string strDatabaseName, string strBackupFilename)
		{
			m_sqlServer.InitServer();
			m_sqlServer.Connect(m_strFullServerName);
			// The try block starts after Connect, so Disconnect runs only for work done once the
			// server is connected.
			string backupFullPath = GetBackupFullPath(strBackupFilename);
			try
			{
				m_sqlServer.Backup(strDatabaseName, backupFullPath);
			} 
			finally 
			{
				m_sqlServer.Disconnect();
			}

		}

		public void DeleteBackupFile(string strBackupFilename)
		{
			m_sqlServer.InitServer();
			m_sqlServer.Connect(m_strFullServerName);
			string backupFullPath = GetBackupFullPath(strBackupFilename);
			try
			{
				m_dbMasterDataSource.DeleteRemoteFile(backupFullPath);
			}
			finally 
			{
				m_sqlServer.Disconnect();
			}
		}

		private string GetBackupFullPath(string strBackupFilename)
		{
			// Example: root "C:\SQL" with file "nightly.bak" gives "C:\SQL\BACKUP\nightly.bak".
			return String.Format("{0}{1}{2}", m_sqlServer.GetRootDirectory(), STR_SQLServerBackupDirectory, strBackupFilename);
		}

		public string GetBackupFilename(string strBackupFilenamePrefix)
		{
			return String.Format("{0}{1}", strBackupFilenamePrefix, STR_BackupFileExtension);
		}
	}
}
