/*
 * Keeps one process-wide SqlConnection in a static field. Init opens it from a connection string,
 * closing and replacing any earlier one. GetSqlConnection hands the connection out only while it
 * is open.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace AlraLio.Utility.DB
{
	public class DataBaseConnectionSingleton
	{

		protected static SqlConnection g_Connection;

		protected DataBaseConnectionSingleton()	{}

		public static SqlConnection GetSqlConnection() {
			// Throws with a localized message if Init has never run or the connection has since
			// been closed.
			if (g_Connection == null) {
				throw new ApplicationException(ResourceBundleAlraLioUtility.GetResourceBundle().GetString("Internal Database error: A connection can not be empty."));
			}
			if (g_Connection.State != ConnectionState.Open) {
				throw new ApplicationException(ResourceBundleAlraLioUtility.GetResourceBundle().GetString("Internal Database error: A connection should be opened first."));
			}
			return g_Connection;
		}

		public static SqlConnection Init(string strConnectionString) {
			try
			{
				// The new connection replaces any previous one, which is closed first.
				if (g_Connection != null) {
					g_Connection.Close();
				}
				// If Open then fails, the field already holds the new unopened connection, so
				// GetSqlConnection rejects it until a later Init succeeds.
				g_Connection = new SqlConnection(strConnectionString);
				g_Connection.Open();
				return g_Connection;
			} 
			catch (SqlException ex) 
			{
				// Only error number 17 is replaced by the localized message; `throw;` rethrows any
				// other SqlException with its stack trace intact.
				if (ex.Number == 17)
				{
					//an error occured while opening the database
					throw new ApplicationException(ResourceBundleAlraLioUtility.GetResourceBundle().GetString("The database could not be opened. Possible cause are access denied or no database found. Please verify your database settings in the Local Machine Configuration Tool."));
				} 
				else 
				{
					throw;
				}
			}
		}


		// This method to be used for testing purposes only.
		public static void Init(SqlConnection connection) {
			// Stores the given connection as it is, without opening it.
			g_Connection	= connection;
		}
	}
}
