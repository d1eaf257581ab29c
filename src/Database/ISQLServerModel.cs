/*
 * Lists SQL Server instances and connects to one by full name, by server and instance, or by
 * server and SqlServerService. It then manages that server's database users, data file names,
 * backups and restores. IsConnected reports whether a connection is held and Disconnect ends it.
 * The later members take no server argument, so they act on the connected server.
 */
using System.Collections.Generic;
using AlraLio.Utility.DB;

namespace AlraLio.Utility.Database
{
    public interface ISQLServerModel
    {
        List<string> GetServerList();
        bool IsConnected();
        void Connect(string fullServerName);
        void Connect(string serverName, string instanceName);
        void Connect(string serverName, SqlServerService serverService);
        void Disconnect();
        void InitServer();
        List<string> GetUsersLogin(string databaseName);
        void AddUser(string strLoginName, string strDatabaseName, string[] loginRoles, string[] userRoles);
        void RemoveUser(string databaseName, string loginName);
        string GetRootDirectory();
		DatabaseNameAndDataFileItem[] GetDatabaseAndDataFileNameList(string databaseNameStart);
        void Backup(string strDatabaseName, string strRemoteFileName);
        void Restore(string strDatabaseName, string strRemoteFileName);
        void Restore(string strDatabaseName, string backupFileName, string strRestoreFilesName);
    }
}
