/*
 * Tests the file operations that DBMasterDataSource runs on the server's file system, and
 * DataBaseConnectionSingleton, both over a SqlConnection to a TdsServer run in this process. It
 * also tests how SqlServerService reads service names. Each test gets its own temporary folder
 * holding a subfolder, two backup files whose extensions differ in case, and a text file.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.IO;
using NUnit.Framework;
using SqlServerStandIn;

namespace AlraLio.Utility.DB
{
	/// <summary>
	/// Runs the master data source and the shared connection against the SQL Server stand-in,
	/// started in this process on a free port, on a temporary folder.
	/// </summary>
	[TestFixture]
	public class TestDBMasterDataSource
	{
		/// <summary>
		/// One server serves every test in the fixture; it starts before the first test and is
		/// disposed after the last.
		/// </summary>
		private TdsServer _server;
		private string _folder;

		internal static string ConnectionString(TdsServer server)
		{
			// With pooling off, each Close ends the physical connection, so no connection to the
			// server lingers between tests.
			return string.Format("Data Source=127.0.0.1,{0};User ID=sa;Password=stand-in;Pooling=false", server.Port);
		}

		[TestFixtureSetUp]
		public void StartServer()
		{
			// Port 0 lets the server take a free port, which is read back through Port.
			_server = new TdsServer(0);
		}

		[TestFixtureTearDown]
		public void StopServer()
		{
			_server.Dispose();
		}

		[SetUp]
		public void SetUp()
		{
			_folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(Path.Combine(_folder, "sub"));
			System.IO.File.WriteAllText(Path.Combine(_folder, "nightly.bak"), "backup");
			// This name holds an apostrophe and an upper-case extension. It must still be found by
			// DoesRemoteFileExist and must still pass the .bak filter.
			System.IO.File.WriteAllText(Path.Combine(_folder, "O'Neil.BAK"), "backup");
			System.IO.File.WriteAllText(Path.Combine(_folder, "notes.txt"), "notes");
		}

		[TearDown]
		public void TearDown()
		{
			Directory.Delete(_folder, true);
		}

		[Test]
		public void TestRemoteFiles()
		{
			using (SqlConnection connection = new SqlConnection(ConnectionString(_server)))
			{
				DBMasterDataSource dataSource = new DBMasterDataSource(connection);
				dataSource.OpenConnection();

				Assert.IsTrue(dataSource.DoesRemoteFileExist(_folder + "\\O'Neil.BAK"));
				Assert.IsFalse(dataSource.DoesRemoteFileExist(_folder + "\\missing.bak"));
				// A folder is not a file.
				Assert.IsFalse(dataSource.DoesRemoteFileExist(_folder + "\\sub"));

				ArrayList files = dataSource.GetRemoteFiles(_folder);
				files.Sort(StringComparer.Ordinal);
				// GetRemoteFiles returns bare file names in no guaranteed order, so they are
				// sorted ordinally here, which puts the upper-case name first.
				Assert.AreEqual(new[] { "O'Neil.BAK", "nightly.bak", "notes.txt" }, files.ToArray());
				// The extension filter ignores case, so the .BAK file is returned along with the
				// .bak one, and the text file is left out.
				ArrayList backups = dataSource.GetRemoteFiles(_folder, ".bak");
				backups.Sort(StringComparer.Ordinal);
				Assert.AreEqual(new[] { "O'Neil.BAK", "nightly.bak" }, backups.ToArray());

				dataSource.DeleteRemoteFile(_folder + "\\nightly.bak");
				Assert.IsFalse(System.IO.File.Exists(Path.Combine(_folder, "nightly.bak")));
				// The server counts runs of xp_cmdshell; zero shows that none of these calls went
				// through it.
				Assert.AreEqual(0, _server.RunValue("xp_cmdshell"));
				dataSource.CloseConnection();
			}
		}

		[Test]
		public void TestConnectionSingleton()
		{
			SqlConnection unopened = new SqlConnection(ConnectionString(_server));
			DataBaseConnectionSingleton.Init(unopened);
			// Init accepts an unopened connection, but GetSqlConnection refuses to hand it out.
			ApplicationException refused = Assert.Throws<ApplicationException>(() => DataBaseConnectionSingleton.GetSqlConnection());
			Assert.AreEqual("Internal Database error: A connection should be opened first.", refused.Message);

			// Init from a connection string opens the connection and returns the same object that
			// GetSqlConnection gives.
			SqlConnection opened = DataBaseConnectionSingleton.Init(ConnectionString(_server));
			try
			{
				Assert.AreSame(opened, DataBaseConnectionSingleton.GetSqlConnection());
				Assert.AreEqual(System.Data.ConnectionState.Open, opened.State);
			}
			finally
			{
				// The connection is closed in finally so a failed assertion doesn't leave it open.
				opened.Close();
			}
		}

		[Test]
		public void TestSqlServerService()
		{
			// MSSQLSERVER is the default instance with an empty instance name, and MSSQL$ followed
			// by a name is a named instance. The match is case-sensitive, so the lower-case name
			// is refused.
			SqlServerService defaultInstance = new SqlServerService("MSSQLSERVER");
			Assert.IsFalse(defaultInstance.IsNamedInstance);
			Assert.AreEqual("", defaultInstance.InstanceName);
			Assert.AreEqual("SQL Server", defaultInstance.ToString());
			SqlServerService named = new SqlServerService("MSSQL$ATSII");
			Assert.IsTrue(named.IsNamedInstance);
			Assert.AreEqual("SQL Server - ATSII", named.ToString());
			ApplicationException refused = Assert.Throws<ApplicationException>(() => new SqlServerService("mssqlserver"));
			Assert.AreEqual("Unsupported service name [mssqlserver]", refused.Message);
		}
	}
}
