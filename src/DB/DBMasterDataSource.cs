/*
 * Runs file-system queries against SQL Server's master database over a single SqlConnection
 * supplied by the caller, who opens and closes it through OpenConnection and CloseConnection. The
 * existence check and directory listing call extended stored procedures inside a ThreadSafeSql
 * block, which serializes them across threads in the process. Deletion turns xp_cmdshell on, runs
 * a del command and turns it off again.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.Threading;

namespace AlraLio.Utility.DB
{

	/// Data Source class to handle master db
	public class DBMasterDataSource {
		protected SqlConnection m_connection;

		/// <summary>
		/// Rejects a null connection; the protected constructor leaves it null for subclasses that
		/// override the virtual members.
		/// </summary>
		public DBMasterDataSource(SqlConnection connection){
			if (connection == null) {
				throw new ArgumentNullException("connection");
			}
			m_connection = connection;
		}

		protected DBMasterDataSource() {}

		public virtual void OpenConnection() {
			m_connection.Open();
		}

		public virtual void CloseConnection(){
			m_connection.Close();
			// Wait a moment to make sure connection is closed and
			// no resources in SQL Server are blocked.
			System.Threading.Thread.Sleep(100);
		}

		/// Check if file exists
		public virtual bool DoesRemoteFileExist(string strRemoteFileName){
			// The lock is taken before the null check, so a null name still releases it through
			// Dispose when the exception leaves the using block.
			using (new ThreadSafeSql()) {
				if (strRemoteFileName == null) {
					throw new ArgumentNullException("strRemoteFileName");
				}
				bool fileExists = false;
				// Single quotes are doubled so the name stays inside the T-SQL string literal.
				string strSql = String.Format("exec master..xp_fileexist '{0}'", strRemoteFileName.Replace("'", "''"));
				SqlCommand cmd = new SqlCommand(strSql, m_connection);

				SqlDataReader reader = cmd.ExecuteReader();
				
				try {
					if (reader.Read()) {
						// The first column of the returned row is read as a byte, and 1 means the
						// file exists; if there is no row, the result stays false.
						int iFileExists = reader.GetByte(0);
						if (iFileExists == 1) {
							fileExists = true;
						}
					}
				} finally {
					if (reader != null) {
						reader.Close();
					}
				}
				return fileExists;
			}
		}

		/// Get List of files in a remote directory.
		/// Name of the directory is provided.
		public virtual ArrayList GetRemoteFiles(string strRemoteDirectory) {
			using (new ThreadSafeSql()) {
				if (strRemoteDirectory == null) {
					throw new ArgumentNullException("strRemoteDirectory");
				}
				ArrayList list =  new ArrayList();
				// Depth 1 with the file flag set lists the directory's direct entries, files
				// included; the third column tells files (1) from folders.
				SqlCommand cmd = new SqlCommand("exec master..xp_dirtree '" + strRemoteDirectory.Replace("'", "''") + "', 1, 1", m_connection);

				SqlDataReader reader = cmd.ExecuteReader();
				try {
					while (reader.Read()) {
						if (reader.GetInt32(2) == 1){ // is a file
							list.Add(reader.GetString(0));
						}
					}
				} finally {
					reader.Close();
				}
				return list;
			}
		}
		
		public virtual void DeleteRemoteFile(string strRemoteFilename) {
			// xp_cmdshell is disabled again even when del fails.
			EnableXPCmdShellInSQLServer();
			// A null name becomes empty. Double quotes are stripped because the name is wrapped in
			// them for del, and single quotes are doubled for the outer T-SQL literal.
			string strSafeFilename = (strRemoteFilename ?? "").Replace("\"", "").Replace("'", "''");
			SqlCommand cmd = new SqlCommand("exec master..xp_cmdshell 'del \"" + strSafeFilename + "\"'", m_connection);
			try {
				cmd.ExecuteNonQuery();
			} finally {
				DisableXPCmdShellInSQLServer();
			}
		}
		
		/// <summary>
		/// xp_cmdshell is an advanced option: advanced options are shown first, each change is
		/// applied with RECONFIGURE, and advanced options are hidden again at the end.
		/// </summary>
		private void EnableXPCmdShellInSQLServer() {
			SqlCommand cmd = new SqlCommand("exec sp_configure 'show advanced options', 1", m_connection);
			cmd.ExecuteNonQuery();
			cmd = new SqlCommand("RECONFIGURE WITH OVERRIDE", m_connection);
			cmd.ExecuteNonQuery();
			cmd = new SqlCommand("exec sp_configure 'xp_cmdshell', 1", m_connection);
			cmd.ExecuteNonQuery();
			cmd = new SqlCommand("RECONFIGURE WITH OVERRIDE", m_connection);
			cmd.ExecuteNonQuery();
			cmd = new SqlCommand("exec sp_configure 'show advanced options', 0", m_connection);
			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Same sequence as the enabling method, but sets xp_cmdshell back to 0.
		/// </summary>
		private void DisableXPCmdShellInSQLServer() {
			SqlCommand cmd = new SqlCommand("exec sp_configure 'show advanced options', 1", m_connection);
			cmd.ExecuteNonQuery();
			cmd = new SqlCommand("RECONFIGURE WITH OVERRIDE", m_connection);
			cmd.ExecuteNonQuery();
			cmd = new SqlCommand("exec sp_configure 'xp_cmdshell', 0", m_connection);
			cmd.ExecuteNonQuery();
			cmd = new SqlCommand("RECONFIGURE WITH OVERRIDE", m_connection);
			cmd.ExecuteNonQuery();
			cmd = new SqlCommand("exec sp_configure 'show advanced options', 0", m_connection);
			cmd.ExecuteNonQuery();
		}
		
		/// Get List of files in a remote directory.
		/// Name of the directory is provided.
		/// Only files with provided extension are included.
		public virtual ArrayList GetRemoteFiles(string strRemoteDirectory, string strFileExtension) {
			if (strFileExtension == null){
				throw new ArgumentNullException("strFileExtension");
			}
			// Both sides are lower-cased, so the match ignores case: ".BAK" matches "db1.bak".
			strFileExtension = strFileExtension.ToLower();
			// The one-argument overload takes the ThreadSafeSql lock and checks the directory for
			// null.
			ArrayList list = GetRemoteFiles(strRemoteDirectory);
			ArrayList remFiles = new ArrayList();
			
			foreach (string strFilename in list) {
				if ((strFilename != null) && strFilename.ToLower().EndsWith(strFileExtension)) {
					remFiles.Add(strFilename);
				}
			} 

			return remFiles;

		}
		
	}
}
