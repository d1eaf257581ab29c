/*
 * Tests SMOServer against management objects whose server state lives in files under a temporary
 * root named by SMO_STANDIN_ROOT, one folder per instance. It also tests DatabaseBackupProcessor
 * built on SMOServer and DBMasterDataSource. Backup progress reaches the tests through
 * PercentCompleteModel, whose handler appends each percent to a list. Each test starts with the
 * instance folder ATSII holding a 1000-byte data file, and ends by removing the root and the
 * variable.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using NUnit.Framework;
using AlraLio.Utility.DB;
using AlraLio.Utility.PercentComplete;
using Microsoft.SqlServer.Management.Common;
using SqlServerStandIn;

namespace AlraLio.Utility.Database
{
	/// <summary>
	/// Runs SMOServer and DatabaseBackupProcessor against the management-objects stand-in, with a
	/// temporary folder holding the instance ATSII and its database ATSII.
	/// </summary>
	[TestFixture]
	public class TestSqlServerManagement
	{
		/// <summary>
		/// The part after the backslash names the folder under the root that the connected server
		/// reports as its root directory.
		/// </summary>
		private const string Instance = "(local)\\ATSII";
		private string _root;
		private string _instanceFolder;
		/// <summary>
		/// Percentages in the order they are reported; the list is cleared before a backup whose
		/// sequence is checked.
		/// </summary>
		private List<int> _progress;
		private PercentCompleteModel _model;

		[SetUp]
		public void SetUp()
		{
			_root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			_instanceFolder = Path.Combine(_root, "ATSII");
			Directory.CreateDirectory(Path.Combine(_instanceFolder, "Data"));
			// The file is 1000 bytes long, so a backup's size can be compared with it.
			System.IO.File.WriteAllBytes(Path.Combine(_instanceFolder, "Data", "ATSII_Data.MDF"), new byte[1000]);
			Environment.SetEnvironmentVariable("SMO_STANDIN_ROOT", _root);
			_progress = new List<int>();
			_model = new PercentCompleteModel();
			_model.ePercentComplete += delegate(string information, int percent) { _progress.Add(percent); };
		}

		[TearDown]
		public void TearDown()
		{
			// The variable is cleared before the folder is deleted, so no later test finds a root
			// that no longer exists.
			Environment.SetEnvironmentVariable("SMO_STANDIN_ROOT", null);
			Directory.Delete(_root, true);
		}

		[Test]
		public void TestManageServer()
		{
			SMOServer server = new SMOServer(_model);
			// The server list is the local string followed by the machine name.
			Assert.AreEqual(new[] { SMOServer.LOCAL_STRING, Environment.MachineName }, server.GetServerList().ToArray());
			// A failed connect throws ConnectionFailureException and leaves the server
			// unconnected.
			Assert.Throws<ConnectionFailureException>(() => server.Connect("(local)\\NOWHERE"));
			Assert.IsFalse(server.IsConnected());

			server.Connect(Instance);
			Assert.IsTrue(server.IsConnected());
			Assert.AreEqual(_instanceFolder, server.GetRootDirectory());
			// The argument narrows the list by name: AT finds ATSII, and later Col finds the
			// restored Colors.
			DatabaseNameAndDataFileItem[] databases = server.GetDatabaseAndDataFileNameList("AT");
			Assert.AreEqual(1, databases.Length);
			Assert.AreEqual("ATSII", databases[0].GetDatabaseName());
			Assert.AreEqual(Path.Combine(_instanceFolder, "Data", "ATSII_Data.MDF"), databases[0].GetDataFileName());

			server.AddUser("EXAMPLE\\TestUser", "ATSII", new[] { "sysadmin" }, new[] { "db_owner" });
			// A second SMOServer, built without a model and connected anew, sees the user, so
			// AddUser stores the user with the instance and not in the object.
			SMOServer later = new SMOServer();
			later.Connect(Instance);
			Assert.AreEqual(new[] { "EXAMPLE\\TestUser" }, later.GetUsersLogin("ATSII").ToArray());
			server.RemoveUser("ATSII", "EXAMPLE\\TestUser");
			Assert.AreEqual(0, server.GetUsersLogin("ATSII").Count);
			ApplicationException missing = Assert.Throws<ApplicationException>(() => server.GetUsersLogin("Colors"));
			Assert.AreEqual("Could not find database [ Colors ] on server", missing.Message);

			// The path joins the root directory, the backup subfolder, the database name and the
			// backup extension, which the next check finds as BACKUP\ATSII.bak.
			string backup = server.GetRootDirectory() + SMOServer.BACKUP_SUBDIR + "ATSII" + SMOServer.BACKUP_EXT;
			_progress.Clear();
			server.Backup("ATSII", backup);
			Assert.AreEqual(1000, new FileInfo(Path.Combine(_instanceFolder, "BACKUP", "ATSII.bak")).Length);
			// The backup reports progress in steps of ten from 0 to 100, eleven reports in all.
			Assert.AreEqual(new[] { 0, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100 }, _progress.ToArray());

			// Restoring the backup under another name creates the database Colors.
			server.Restore("Colors", backup);
			Assert.AreEqual("Colors", server.GetDatabaseAndDataFileNameList("Col")[0].GetDatabaseName());
			server.Disconnect();
			Assert.IsFalse(server.IsConnected());

			// The service of the default instance connects to the server by its name alone.
			Directory.CreateDirectory(Path.Combine(_root, "MSSQLSERVER"));
			SMOServer defaultServer = new SMOServer();
			// Connecting by the local string with the default instance's service finds the
			// MSSQLSERVER folder as the root.
			defaultServer.Connect(SMOServer.LOCAL_STRING, new SqlServerService("MSSQLSERVER"));
			Assert.AreEqual(Path.Combine(_root, "MSSQLSERVER"), defaultServer.GetRootDirectory());
		}

		[Test]
		public void TestBackupAndDeleteBackup()
		{
			using (TdsServer sqlServer = new TdsServer(0))
			using (SqlConnection connection = new SqlConnection(TestDBMasterDataSource.ConnectionString(sqlServer)))
			{
				connection.Open();
				DatabaseBackupProcessor processor = new DatabaseBackupProcessor(new SMOServer(_model), new DBMasterDataSource(connection), Instance, "ATSII");
				string backupFile = Path.Combine(_instanceFolder, "BACKUP", "nightly.bak");

				processor.DoDatabaseBackup("nightly");
				Assert.IsTrue(System.IO.File.Exists(backupFile));
				// A backup's last progress report is 100.
				Assert.AreEqual(100, _progress[_progress.Count - 1]);

				// GetBackupFilename turns the short name into the full backup path that
				// DeleteBackupFile removes.
				processor.DeleteBackupFile(processor.GetBackupFilename("nightly"));
				Assert.IsFalse(System.IO.File.Exists(backupFile));
			}
		}
	}
}
