/*
 * Runs manual NUnit checks of SMOServer against a local SQL Server instance. The fixture and most
 * tests carry Ignore, so they run only once those attributes are removed. Most tests print results
 * to the console instead of asserting them. Every test that connects also disconnects at its end,
 * some of them in finally blocks.
 */
using System;
using System.Collections.Generic;
using NUnit.Framework;
using AlraLio.Utility.Database;
using AlraLio.Utility.DB;
using Microsoft.SqlServer.Management.Smo;
using System.Data.SqlClient;
using AlraLio.Utility;

namespace AlraLio.Utility.Database {
	[TestFixture]
	[Ignore()]
	public class TestSMOServer {

		#region Test Setup
		private SMOServer instance;

		#region Set Up
		[SetUp()]
		public void SetUp() {
			// Each test gets a fresh SMOServer without a progress model; TestRestore replaces it
			// with one built on a model.
			instance = new SMOServer();
		}
		#endregion
		#endregion

		#region Tests
		[Test]
		[Ignore()]
		public void TestStuff()  {
			// Passing false makes SMO look for servers across the network, not just local ones.
			System.Data.DataTable sqlServers = SmoApplication.EnumAvailableSqlServers(false);
			Console.Out.WriteLine("Found " + sqlServers.Rows.Count + " servers");
			foreach(System.Data.DataRow row in sqlServers.Rows)
            {
                Console.Out.WriteLine();
                Console.Out.WriteLine(row["Name"].ToString());
                Console.Out.WriteLine(row["Server"].ToString());
                Console.Out.WriteLine(row["Instance"].ToString());
                Console.Out.WriteLine(row["Version"].ToString());
                Console.Out.WriteLine(row["IsLocal"].ToString());
            }
		}

		[Test]
		public void TestGetServerList() {
			IList<string> serverList = instance.GetServerList();
			foreach (string serverName in serverList) {
				Console.Out.WriteLine(serverName);
			}
		}

		[Test]
		[Ignore()]
		public void TestConnectDisconnect() {
			// We should not be connected to anything at this point.
			Assert.IsFalse(instance.IsConnected());

			// A named instance on the local machine, written as server\instance.
			instance.Connect("(local)\\ATSII");
			Assert.IsTrue(instance.IsConnected());
			instance.Disconnect();
			Assert.IsFalse(instance.IsConnected());
		}

		[Test]
		[Ignore()]
		public void TestGetRootDirectory() {
			instance.Connect("(local)\\ATSII");
			Console.Out.WriteLine(instance.GetRootDirectory());
			instance.Disconnect();

		}

		[Test]
		[Ignore()]
		public void TestGetUsersLogin() {
			instance.Connect("(local)\\ATSII");
			IList<string> usersLogin = instance.GetUsersLogin("ATSII");
			Console.Out.WriteLine("Number of Users:  " + usersLogin.Count);
			foreach (string userLogin in usersLogin) {
				Console.Out.WriteLine(userLogin);
			}
			instance.Disconnect();

		}

		[Test]
		[Ignore()]
		public void TestAddUser() {
			try {
				instance.Connect("(local)\\ATSII");
				// Any exception is printed and turned into a test failure, and the finally block
				// disconnects either way.
				instance.AddUser("EXAMPLE\\TestUser", "ATSII", new string[] { "sysadmin" }, new string[] { "db_owner" });
			}
			catch (Exception exception) {
				Console.Out.WriteLine(exception);
				Assert.Fail("Exception was thrown");
			}
			finally {
				instance.Disconnect();
			} 
		}

		[Test]
		[Ignore()]
		public void TestGetDatabaseAndDataFileNameList() {
			try {
				instance.Connect("(local)\\ATSII");
				IList<DatabaseNameAndDataFileItem> databaseAndFileNameList = instance.GetDatabaseAndDataFileNameList("ATSII");
				foreach (DatabaseNameAndDataFileItem item in databaseAndFileNameList) {
					Console.Out.WriteLine("Database Name [{0}], Data File Name[{1}]", item.GetDatabaseName(), item.GetDataFileName());
				}
			} finally {
				instance.Disconnect();
			}
		}

		[Test]
		[Ignore()]
		public void TestRestore() {

			// Opening and closing a plain connection first makes the test fail early if the server
			// or database cannot be reached.
			SqlConnection connection = new SqlConnection("Server=(local)\\ATSII;Database=ATSII;Trusted_Connection=yes;Pooling=False;Enlist=false;");
			connection.Open();
			connection.Close();

			PercentComplete.PercentCompleteModel model = new PercentComplete.PercentCompleteModel();
			// Prints each progress report that the restore raises through the model's event.
			model.ePercentComplete += delegate(String strInformation, int iPercent) {
				Console.Out.WriteLine("Information:  " + strInformation + " Percent Complete:  " + iPercent);
			};

			instance = new SMOServer(model);
			instance.Connect("(local)\\ATSII");
			// Restores from a fixed backup path on the server's file system.
			instance.Restore("ATSII", @"C:\Program Files\Microsoft SQL Server\MSSQL.1\MSSQL\Backup\MySMOBackup.bak");
			instance.Disconnect();
		}
		#endregion
	}
}
