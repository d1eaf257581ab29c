/*
 * Wraps SMO constructors for logins, users, backups and restores in methods; only the login and
 * user methods are virtual.
 */
using AlraLio.Utility.Database;


using Microsoft.SqlServer.Management.Smo;

namespace AlraLio.Utility.Database {
	public class SQLSMOFactory {
		public virtual Login CreateNewLogin(Server sqlSMOServerInstance, string userName) {
			return new Login(sqlSMOServerInstance, userName);
		}

		public virtual User CreateNewUser(Microsoft.SqlServer.Management.Smo.Database db, string name) {
			return new User(db, name);
		}

		public Backup CreateBackup() {
			return new Backup();
		}

		public Restore CreateRestore() {
			return new Restore();
		}
	}
}
