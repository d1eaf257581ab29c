/*
 * Advances a reader one row, throwing ApplicationException with the caller's message when no row
 * is left.
 */
using System;
using System.Data.SqlClient;

namespace AlraLio.Utility.DB
{
	/// SqlDataReader helper
	public class SqlDataReaderHelper {
		public static void AttemptToReadData(SqlDataReader reader, string strExMessage) {
			if (!reader.Read()) {
				throw new ApplicationException(strExMessage);
			}
		}
	}
}
