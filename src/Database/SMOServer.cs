/*
 * Wraps an SMO Server object to connect to SQL Server with Windows authentication, list servers
 * and databases, manage logins, users, roles and permissions, and back up or restore whole
 * databases. Progress goes to an optional percent-complete model, and a null model turns every
 * progress report into a no-op. Connection state is cached in _isConnected and refreshed from the
 * connection context after Connect and Disconnect. Most operations check that cache and throw
 * ApplicationException when it is false, so Connect must come first. Login, User, Backup and
 * Restore objects come from the injected factory rather than being built here.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;
using System.Windows.Forms;
using AlraLio.Utility.DB;
using System.Threading;
using System.Data;
using AlraLio.Utility.PercentComplete;

namespace AlraLio.Utility.Database
{
   using Database = Microsoft.SqlServer.Management.Smo.Database;

   public class SMOServer : ISQLServerModel
   {
      /// <summary>
      /// Optional progress sink; it may be null, as with the parameterless constructor.
      /// </summary>
      private readonly PercentCompleteModel _percentCompleteModel;
      private readonly SQLSMOFactory _smoFactory;

      public const string BACKUP_SUBDIR   = @"\BACKUP\";
      public const string BACKUP_EXT      = ".bak";
      /// <summary>
      /// Put at the head of GetServerList when any enumerated server reports itself as local.
      /// </summary>
      public const string LOCAL_STRING    = "(local)";
      public const string DATA_SUBDIR     = @"\Data\";
      /// <summary>
      /// Suffixes used by Restore to name the relocated data and log files after the restore-files
      /// name.
      /// </summary>
      public const string DB_FILENAME_EXT = "_Data.MDF";
      public const string LOG_FILENAME_EXT = "_log.LDF";


      /// <summary>
      /// Created by InitServer during construction and used by every operation; it is connected
      /// only after Connect succeeds.
      /// </summary>
      private Server _sqlSMOServer = null;
      private bool _isConnected = false;
       
      public SMOServer(PercentCompleteModel percentCompleteModel, SQLSMOFactory smoFactory)
      {
         _percentCompleteModel = percentCompleteModel;
         _smoFactory = smoFactory;

         _isConnected = false;
          InitServer();
      }

      /// <summary>
      /// Default ctor.
      /// </summary>
      /// <remarks>Test only</remarks>
      public SMOServer() : this(null, new SQLSMOFactory()) {}

      /// <summary>
      /// Test only.
      /// </summary>
      /// <param name="percentCompleteModel"></param>
      public SMOServer(PercentCompleteModel percentCompleteModel) : this(percentCompleteModel, new SQLSMOFactory()) {}

      public void InitServer()
      {
         _sqlSMOServer = new Server();
      }

      public virtual DatabaseNameAndDataFileItem[] GetDatabaseAndDataFileNameList(string strDatabaseNameStart)
      {
         // The database collection is read only after a connection exists.
         if (!IsConnected())
         {
            throw new System.ApplicationException("The server is not connected");
         }

         List<DatabaseNameAndDataFileItem> retVal = new List<DatabaseNameAndDataFileItem>();

         foreach (Database db in _sqlSMOServer.Databases)
         {
            // StartsWith with a string argument is case-sensitive and culture-aware; an empty
            // prefix matches every database.
            if (db.Name.StartsWith(strDatabaseNameStart))
            {
               // Reports the first file of the first file group as the database's data file.
               DataFile dataFile = db.FileGroups[0].Files[0];

               DatabaseNameAndDataFileItem item = new DatabaseNameAndDataFileItem(db.Name, dataFile.FileName.Trim());

               retVal.Add(item);
            }
         }

         return retVal.ToArray();
      }

      public virtual List<string> GetServerList()
      {
         List<string> retVal = new List<string>();

         // Passing false asks SMO to enumerate servers on the network, not only local ones.
         DataTable availableServers = SmoApplication.EnumAvailableSqlServers(false);

         bool bHasLocal = false;

         foreach (DataRow row in availableServers.Rows)
         {
            if ((bool) row["IsLocal"])
            {
               bHasLocal = true;
            }

            // The same server name can appear in more than one row, so only its first occurrence
            // is kept.
            if (!retVal.Contains(row["Server"].ToString()))
            {
               retVal.Add(row["Server"].ToString());
            }
         }

         if (bHasLocal)
         {
            // The "(local)" alias is added at the front in addition to the local server's own
            // name, e.g. rows A (local), B, A give ["(local)", "A", "B"].
            retVal.Insert(0, LOCAL_STRING);
         }

         return retVal;
      }

      public bool IsConnected()
      {
         return _isConnected;
      }

      public virtual void Connect(string fullServerName)
      {
         // A second Connect without a Disconnect is refused rather than silently retargeting the
         // open connection.
         if (_isConnected)
         {
            throw new System.ApplicationException("The server is already connected");
         }
         
         UpdateCompleteState(string.Format(ResourceBundleAlraLioUtility.GetResourceBundle().GetString("Trying to connect to server [ {0} ] as NT Users"), fullServerName), 0);

         _sqlSMOServer.ConnectionContext.ServerInstance = fullServerName;
         _sqlSMOServer.ConnectionContext.LoginSecure = true; //Use windows authentication
         // Throws if the server cannot be reached, and then _isConnected stays false and the 100
         // percent report is not made.
         _sqlSMOServer.ConnectionContext.Connect();
         // Caches IsOpen instead of assuming success.
         UpdateConnectionState();   

         UpdateCompleteState(string.Format(ResourceBundleAlraLioUtility.GetResourceBundle().GetString("Connected to Server [ {0} ]"), fullServerName), 100);
      }

      public virtual void Connect(string serverName, string instanceName)
      {
         // No instance name means the default instance, reached by the server name alone.
         Connect(string.IsNullOrEmpty(instanceName) ? serverName : serverName + @"\" + instanceName);
      }

      /// <summary>
      /// Connect to a server according to ServerName and ServerService.
      /// </summary>
      /// <param name="serverName"></param>
      /// <param name="serverService"></param>
      public virtual void Connect(string serverName, SqlServerService serverService)
      {
         if (_isConnected)
         {
            throw new System.ApplicationException("The server is already connected");
         }

         string strInstanceName = null;

         // A default instance keeps strInstanceName null, which the two-string overload turns into
         // the bare server name.
         if (serverService.IsNamedInstance)
         {
            strInstanceName = serverService.InstanceName;
         }

         Connect(serverName, strInstanceName);
      }

      public virtual void Disconnect()
      {
         // A Disconnect when not connected does nothing.
         if (_isConnected)
         {
            _sqlSMOServer.ConnectionContext.Disconnect();
            UpdateConnectionState();
         }
      }

      public virtual List<string> GetUsersLogin(string databaseName)
      {
         if (!_isConnected)
         {
            throw new System.ApplicationException("The server is not connected");
         }
         List<string> retVal = new List<string>();

         // GetDatabase throws if no database has exactly this name.
         Database db = GetDatabase(databaseName);

         foreach (User user in db.Users)
         {
            // Skips users with no login, such as those without a server login, and drops duplicate
            // login names.
            if ((user != null) && (!string.IsNullOrEmpty(user.Login)) && (!retVal.Contains(user.Login)))
            {
               retVal.Add(user.Login);
            }
         }

         return retVal;
      }

      public virtual void AddUser(string strLoginName, string strDatabaseName, string[] loginRoles, string[] userRoles)
       {
          // GetLogin matches case-insensitively and also throws if the server is not connected.
          Login login = GetLogin(strLoginName);
          if (login == null)
          {
             // An unknown login is created as a Windows login whose default database is the target
             // database.
             login = _smoFactory.CreateNewLogin(_sqlSMOServer, strLoginName);
             login.DefaultDatabase = strDatabaseName;
             login.DenyWindowsLogin = false;
             login.LoginType = LoginType.WindowsUser;
             login.Create();
          }

          foreach (ServerRole role in _sqlSMOServer.Roles)
          {
             foreach (string strRoleName in loginRoles)
             {
                // Role names match case-sensitively, and a role name that matches no server role
                // is ignored.
                if (role.Name.Equals(strRoleName))
                {
                   role.AddMember(login.Name);
                }
             }
          }

          Database db = GetDatabase(strDatabaseName);
          // Refreshing first lets the search below see users created since the collection was
          // loaded, so a second call for the same login finds the existing user instead of trying
          // to create another.
          db.Users.Refresh(true);

          User user = null;
          foreach (User dbUser in db.Users)
          {
             // Finds the database user mapped to the login by comparing the login name exactly.
             if (login.Name.Equals(dbUser.Login))
             {
                user = dbUser;
                break;
             }
          }
          if (user == null)
          {
             user = _smoFactory.CreateNewUser(db, login.Name);
             user.Login = login.Name;
             user.Create();
          }

          DatabasePermissionSet set = new DatabasePermissionSet();
          set.Connect = true;
          set.Alter = true;
          set.Select = true;
          set.Insert = true;
          set.Delete = true;
          set.Execute = true;
          set.BackupDatabase = true;
          set.Authenticate = true;
          set.Control = true;
          set.CreateProcedure = true;
          set.Update = true;
          // The permissions are granted to the login name, while the role memberships below use
          // the database user's name.
          db.Grant(set, login.Name);

          foreach (DatabaseRole role in db.Roles)
          {
             foreach (string strRoleName in userRoles)
             {
                // The same case-sensitive match as for server roles, here against database roles.
                if (role.Name.Equals(strRoleName))
                {
                   role.AddMember(user.Name);
                }
             }
          }
       }

      public virtual void RemoveUser(string databaseName, string loginName)
      {
         if (databaseName == null)
         {
            throw new ArgumentNullException("databaseName");
         }
         if (loginName == null)
         {
            throw new ArgumentNullException("loginName");
         }

         Database db = GetDatabase(databaseName);
         // Refreshes so the schema and user lists reflect the server's current state.
         db.Users.Refresh(true);

         UpdateCompleteState(string.Format(ResourceBundleAlraLioUtility.GetResourceBundle().GetString("Removing User [ {0} ]"), loginName), 0);
         int iSchemaIndex = -1;
         // The loop does not stop at a match, so if several schemas match, the last one is
         // dropped.
         for (int i = 0; i < db.Schemas.Count; i++)
         {
            if (db.Schemas[i].Name.Equals(loginName))
            {
               iSchemaIndex = i;
            }
         }
         int iUserIndex = -1;
         for (int i = 0; i < db.Users.Count; i++)
         {
            // Compares the user's login, not the user name, to loginName.
            if (db.Users[i].Login.Equals(loginName))
            {
               iUserIndex = i;
            }
         }

         // The schema named after the login is dropped before the user; the server login itself is
         // not dropped here.
         if (iSchemaIndex != -1)
         {
            Console.Out.WriteLine("Dropping schema from Database [{0}] for User [{1}]", databaseName, loginName);
            db.Schemas[iSchemaIndex].Drop();
         }
         if (iUserIndex != -1)
         {
            Console.Out.WriteLine("Dropping user from Database [{0}] for User [{1}]", databaseName, loginName);
            db.Users[iUserIndex].Drop();
         }


         UpdateCompleteState(string.Format(ResourceBundleAlraLioUtility.GetResourceBundle().GetString("Login and User [ {0} ] ] has been removed"), loginName), 100);
      }

      public virtual string GetRootDirectory()
      {
         // Reads server information without checking _isConnected.
         return _sqlSMOServer.Information.RootDirectory;
      }

      public virtual void Backup(string databaseName, string backupFileName)
      {
         if (!IsConnected())
         {
            throw new System.ApplicationException("The server is not connected");
         }
         if (databaseName == null)
         {
            throw new ArgumentNullException("databaseName");
         }
         if (backupFileName == null)
         {
            throw new ArgumentNullException("backupFileName");
         }

         UpdateCompleteState(string.Format(ResourceBundleAlraLioUtility.GetResourceBundle().GetString("Starting backup to remote file [ {0} ]"), backupFileName), 0);

         Backup smoBackup = _smoFactory.CreateBackup();
         // Backup progress is forwarded to the progress model through OnBackupUpdateState.
         smoBackup.PercentComplete += OnBackupUpdateState;

         // Initialize set to true makes the backup overwrite existing backup sets on the device
         // instead of appending to them.
         smoBackup.Initialize = true;
         smoBackup.Devices.AddDevice(backupFileName, DeviceType.File);
         smoBackup.Database = databaseName;
         smoBackup.Action = BackupActionType.Database;
         // Asks SMO to raise PercentComplete at every 10 percent step.
         smoBackup.PercentCompleteNotification = 10;
         // Runs the backup synchronously on the calling thread.
         smoBackup.SqlBackup(_sqlSMOServer);
      }

      private void OnBackupUpdateState(object sender, PercentCompleteEventArgs e)
      {
         if (_percentCompleteModel != null)
         {
            // Passes an empty message so only the percentage changes.
            _percentCompleteModel.UpdateCompleteState("", e.Percent);
         }
      }

      public virtual void Restore(string databaseName, string backupFileName)
      {
         // Names the relocated files after the database itself, e.g. "Sales" gives Sales_Data.MDF
         // and Sales_log.LDF.
         Restore(databaseName, backupFileName, databaseName);
      }

      public virtual void Restore(string databaseName, string backupFileName, string strRestoreFilesName)
      {
         if (!IsConnected())
         {
            throw new System.ApplicationException("The server is not connected");
         }
         if (databaseName == null)
         {
            throw new ArgumentNullException("databaseName");
         }
         if (backupFileName == null)
         {
            throw new ArgumentNullException("backupFileName");
         }
         if (strRestoreFilesName == null)
         {
            throw new ArgumentNullException("strRestoreFilesName");
         }

         UpdateCompleteState(string.Format(ResourceBundleAlraLioUtility.GetResourceBundle().GetString("Starting restore from remote file [ {0} ]"), backupFileName), 0);
         Restore restore = _smoFactory.CreateRestore();
         restore.Database = databaseName;
         restore.Action = RestoreActionType.Database;
         restore.Devices.AddDevice(backupFileName, DeviceType.File);
         restore.PercentCompleteNotification = 10;
         // ReplaceDatabase set to true lets the restore overwrite an existing database of the same
         // name.
         restore.ReplaceDatabase = true;

         // Example: MasterDBPath "D:\Data" and restore-files name "Sales" give
         // "D:\Data\Sales_Data.MDF"; the log file is built the same way under MasterDBLogPath.
         string strDataFileName = _sqlSMOServer.Information.MasterDBPath + @"\" + strRestoreFilesName + DB_FILENAME_EXT;
         string strLogFileName = _sqlSMOServer.Information.MasterDBLogPath + @"\" + strRestoreFilesName + LOG_FILENAME_EXT;

         // Maps the logical file names stored in the backup onto the physical paths built above.
         restore.RelocateFiles.Add(new RelocateFile("ATSII_Data", strDataFileName));
         restore.RelocateFiles.Add(new RelocateFile("ATSII_Log", strLogFileName));

         restore.PercentComplete += OnRestoreUpdateState;

         try
         {
            // Open connections to the database are closed before the restore; if the first attempt
            // throws, it is tried once more and a second failure propagates.
            KillAllDatabaseProcesses(databaseName);
         }
         catch
         {
            KillAllDatabaseProcesses(databaseName);
         }
         try
         {
            restore.SqlRestore(_sqlSMOServer);
         }
         catch (Exception e)
         {
            // Shows the error to the user, then rethrows so callers still see the failure.
            MessageBox.Show("Error during Restore:  " + e);
            throw;
         }
      }

      private void KillAllDatabaseProcesses(string databaseName)
      {
         // Polls the active connection count up to ten times at 100 ms, so it waits at most about
         // one second and returns even if connections remain.
         _sqlSMOServer.KillAllProcesses(databaseName);
         //check if the pssoble db processes have been killed.
         for (int i = 0;  _sqlSMOServer.GetActiveDBConnectionCount(databaseName) > 0 && i < 10; i++)
         {
            Thread.Sleep(100);
         }
      }

      private void OnRestoreUpdateState(object sender, PercentCompleteEventArgs e)
      {
         if (_percentCompleteModel != null)
         {
            _percentCompleteModel.UpdateCompleteState("", e.Percent);
         }
      }

      private Database GetDatabase(string databaseName)
      {
         if (!_isConnected)
         {
            throw new System.ApplicationException("The server is not connected");
         }

         foreach (Database database in _sqlSMOServer.Databases)
         {
            // Exact, case-sensitive name match.
            if (database.Name.Equals(databaseName))
            {
               return database;
            }
         }

         throw new ApplicationException(string.Format(ResourceBundleAlraLioUtility.GetResourceBundle().GetString("Could not find database [ {0} ] on server"), databaseName));
      }

      private void UpdateCompleteState(string strInformation, int iPercent)
      {
         if (_percentCompleteModel != null)
         {
            // Any progress report is skipped when no model was supplied.
            _percentCompleteModel.UpdateCompleteState(strInformation, iPercent);
         }
      }

      private Microsoft.SqlServer.Management.Smo.Login GetLogin(string strLoginName)
      {
         if (strLoginName == null)
         {
            throw new ArgumentNullException("strLoginName");
         }

         if (!_isConnected)
         {
            throw new System.ApplicationException("The server is not connected");
         }

         foreach (Microsoft.SqlServer.Management.Smo.Login login in _sqlSMOServer.Logins)
         {
            // Matches regardless of case under the current culture; returns null when no login
            // matches.
            if (strLoginName.Equals(login.Name, StringComparison.CurrentCultureIgnoreCase))
            {
               return login;
            }
         }
         return null;
      }

      private void UpdateConnectionState()
      {
         if (_sqlSMOServer != null)
         {
            // Takes the state from the connection context, so _isConnected follows what SMO
            // reports.
            _isConnected = _sqlSMOServer.ConnectionContext.IsOpen;
         }
         else
         {
            _isConnected = false;
         }
      }
   }
}
