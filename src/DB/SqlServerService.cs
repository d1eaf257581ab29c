/*
 * Turns a Windows service name for SQL Server into instance details: "MSSQLSERVER" is the default
 * instance, with an empty name, and "MSSQL$" followed by a name is a named instance.
 */
using System;

namespace AlraLio.Utility.DB {

	public class SqlServerService {
		private bool m_bIsNamedInstance;
		private string m_strInstanceName;

		public SqlServerService(string strADServiceName) {
			if (strADServiceName == null) {
				throw new ArgumentNullException("strADServiceName");
			}
			if ("MSSQLSERVER".Equals(strADServiceName)) {
				m_strInstanceName = "";
			} else if (strADServiceName.StartsWith("MSSQL$")) {
				m_bIsNamedInstance = true;
				// Substring(6) drops the six-character "MSSQL$" prefix, so "MSSQL$SQLEXPRESS"
				// gives "SQLEXPRESS".
				m_strInstanceName = strADServiceName.Substring(6);
			} else {
				// Any other name is rejected, including "MSSQLSERVER" in different letter case,
				// because both checks are case-sensitive.
				throw new ApplicationException(String.Format(ResourceBundleAlraLioUtility.GetResourceBundle().GetString("Unsupported service name [{0}]"), strADServiceName));
			}
		}
		
		protected SqlServerService() {
		}


		public virtual string InstanceName {
			get {
				return m_strInstanceName;
			}
		}

		public virtual bool IsNamedInstance {
			get {
				return m_bIsNamedInstance;
			}
		}

		public override string ToString() {
			// Shows a localized "SQL Server" label, followed by " - " and the instance name for
			// named instances.
			return IsNamedInstance ? ResourceBundleAlraLioUtility.GetResourceBundle().GetString("SQL Server") + " - " + InstanceName : ResourceBundleAlraLioUtility.GetResourceBundle().GetString("SQL Server");
		}
	}
}
