/*
 * Immutable pair of a database name and its data file name, as listed by the server model and
 * printed by the SMO tests.
 */
using System;

namespace AlraLio.Utility.DB
{
	public class DatabaseNameAndDataFileItem 
	{
		readonly private string m_strDatabaseName;
		readonly private string m_strDataFileName;

		public DatabaseNameAndDataFileItem(string strDatabaseName, string strDataFileName) {
			m_strDatabaseName = strDatabaseName;
			m_strDataFileName = strDataFileName;
		}

		public String GetDatabaseName() {
			return m_strDatabaseName;
		}

		public String GetDataFileName() {
			return m_strDataFileName;
		}
	}
}
