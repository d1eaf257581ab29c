// Stand-in for SQL Server's management objects (Microsoft.SqlServer.Management.Smo and .Common),
// which need a live SQL Server: only the members that SMOServer, SQLSMOFactory and their tests
// call. The folder named by the environment variable SMO_STANDIN_ROOT holds one folder per server
// instance ("MSSQLSERVER" for the default one). An instance keeps its databases as data files
// <name>_Data.MDF in its Data folder, and its logins, users, roles, schemas and grants in
// security.xml beside them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.SqlServer.Management.Common;

namespace Microsoft.SqlServer.Management.Common
{
    public class ConnectionFailureException : Exception
    {
        public ConnectionFailureException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// A connection to an instance folder. ServerInstance is "server\instance" or "server", and
    /// the server must be this machine.
    /// </summary>
    public class ServerConnection
    {
        private static readonly string[] LocalNames = { "(local)", ".", "localhost", "127.0.0.1", Environment.MachineName };

        public string ServerInstance { get; set; }
        public bool LoginSecure { get; set; }
        public bool IsOpen { get; private set; }

        internal string InstanceFolder
        {
            get
            {
                string[] parts = (ServerInstance ?? "").Split('\\');
                // Only this machine's names are accepted, so any other server fails here, whereas
                // SMO can connect to remote servers; LoginSecure is never read, so the login mode
                // has no effect.
                if (!LocalNames.Contains(parts[0], StringComparer.OrdinalIgnoreCase))
                {
                    throw new ConnectionFailureException(string.Format("The server [{0}] was not found or was not accessible.", parts[0]));
                }
                string instance = parts.Length > 1 ? parts[1] : Smo.SmoApplication.DefaultInstance;
                string folder = Path.Combine(Smo.SmoApplication.Root ?? "", instance);
                if (Smo.SmoApplication.Root == null || instance.Length == 0 || !Directory.Exists(folder))
                {
                    throw new ConnectionFailureException(string.Format("The instance [{0}] was not found on this machine.", ServerInstance));
                }
                return folder;
            }
        }

        public void Connect()
        {
            string folder = InstanceFolder;
            Directory.CreateDirectory(Path.Combine(folder, Smo.ServerInformation.DataFolder));
            IsOpen = true;
        }

        public void Disconnect()
        {
            IsOpen = false;
        }
    }
}

namespace Microsoft.SqlServer.Management.Smo
{
    public class FailedOperationException : Exception
    {
        public FailedOperationException(string message) : base(message)
        {
        }
    }

    public static class SmoApplication
    {
        public const string RootVariable = "SMO_STANDIN_ROOT";
        internal const string DefaultInstance = "MSSQLSERVER";

        internal static string Root
        {
            get { return Environment.GetEnvironmentVariable(RootVariable); }
        }

        /// <summary>
        /// One row per instance folder; all of them are on this machine.
        /// </summary>
        public static DataTable EnumAvailableSqlServers(bool localOnly)
        {
            DataTable table = new DataTable();
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Server", typeof(string));
            table.Columns.Add("Instance", typeof(string));
            table.Columns.Add("Version", typeof(string));
            table.Columns.Add("IsLocal", typeof(bool));
            // localOnly is ignored and only instance folders under the root are listed, whereas
            // SMO also searches the network when it is false; the Version column holds fixed text,
            // not the instance's version.
            if (Root != null && Directory.Exists(Root))
            {
                foreach (string folder in Directory.GetDirectories(Root).OrderBy(f => f))
                {
                    string instance = Path.GetFileName(folder);
                    bool isDefault = instance.Equals(DefaultInstance, StringComparison.OrdinalIgnoreCase);
                    string server = Environment.MachineName;
                    table.Rows.Add(isDefault ? server : server + "\\" + instance, server, isDefault ? "" : instance, "stand-in", true);
                }
            }
            return table;
        }
    }

    /// <summary>
    /// A list of server objects, read when first used and again on Refresh.
    /// </summary>
    public class SmoCollection<T> : IEnumerable<T>
    {
        private readonly Func<IEnumerable<T>> _load;
        private List<T> _items;

        internal SmoCollection(Func<IEnumerable<T>> load)
        {
            _load = load;
        }

        private List<T> Items
        {
            get { return _items ?? (_items = _load().ToList()); }
        }

        public int Count
        {
            get { return Items.Count; }
        }

        public T this[int index]
        {
            get { return Items[index]; }
        }

        /// <summary>
        /// refreshChildren is ignored; the list is simply read again on its next use.
        /// </summary>
        public void Refresh(bool refreshChildren)
        {
            _items = null;
        }

        public IEnumerator<T> GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class ServerInformation
    {
        internal const string DataFolder = "Data";
        private readonly Server _server;

        internal ServerInformation(Server server)
        {
            _server = server;
        }

        public string RootDirectory
        {
            get { return _server.ConnectionContext.InstanceFolder; }
        }

        public string MasterDBPath
        {
            get { return Path.Combine(RootDirectory, DataFolder); }
        }

        public string MasterDBLogPath
        {
            // Gives the same folder as MasterDBPath, whereas SMO reports the folder of master's
            // own log file.
            get { return MasterDBPath; }
        }
    }

    public class Server
    {
        internal const string DataFileSuffix = "_Data.MDF";
        public Server()
        {
            ConnectionContext = new ServerConnection();
            Information = new ServerInformation(this);
        }

        public ServerConnection ConnectionContext { get; private set; }
        public ServerInformation Information { get; private set; }

        /// <summary>
        /// The instance's security settings, kept in security.xml in its folder.
        /// </summary>
        internal XDocument Security
        {
            get
            {
                string path = SecurityFile;
                return System.IO.File.Exists(path) ? XDocument.Load(path) : new XDocument(new XElement("Instance"));
            }
        }

        private string SecurityFile
        {
            get { return Path.Combine(Information.RootDirectory, "security.xml"); }
        }

        /// <summary>
        /// Reads the security settings, changes them and writes them back.
        /// </summary>
        internal void ChangeSecurity(Action<XElement> change)
        {
            XDocument security = Security;
            change(security.Root);
            security.Save(SecurityFile);
        }

        public SmoCollection<Database> Databases
        {
            get
            {
                return new SmoCollection<Database>(() => Directory.GetFiles(Information.MasterDBPath, "*" + DataFileSuffix).OrderBy(f => f)
                    .Select(f => new Database(this, Path.GetFileName(f).Substring(0, Path.GetFileName(f).Length - DataFileSuffix.Length), f)));
            }
        }

        public SmoCollection<Login> Logins
        {
            get
            {
                return new SmoCollection<Login>(() => Security.Root.Elements("Login").Select(e => new Login(this, (string)e.Attribute("Name"))
                {
                    DefaultDatabase = (string)e.Attribute("DefaultDatabase"),
                    LoginType = (LoginType)Enum.Parse(typeof(LoginType), (string)e.Attribute("LoginType")),
                }));
            }
        }

        public SmoCollection<ServerRole> Roles
        {
            get
            {
                // A fixed list of built-in role names, so roles added on a real server never
                // appear here.
                return new SmoCollection<ServerRole>(() => new[] { "sysadmin", "securityadmin", "serveradmin", "setupadmin", "processadmin", "diskadmin", "dbcreator", "bulkadmin" }
                    .Select(name => new ServerRole(this, name)));
            }
        }

        /// <summary>
        /// The stand-in's connections all stay in master, so none is in another database.
        /// </summary>
        public int GetActiveDBConnectionCount(string databaseName)
        {
            // Counts no real sessions: 1 for master while this connection is open and 0 for any
            // other database, whereas SMO returns the number of active connections to the named
            // database.
            return databaseName.Equals("master", StringComparison.OrdinalIgnoreCase) && ConnectionContext.IsOpen ? 1 : 0;
        }

        public void KillAllProcesses(string databaseName)
        {
            // Ends nothing and only refuses master, whereas SMO kills every process connected to
            // the database.
            if (databaseName.Equals("master", StringComparison.OrdinalIgnoreCase))
            {
                throw new FailedOperationException("Cannot kill the processes of master.");
            }
        }
    }

    public enum LoginType
    {
        WindowsUser,
        WindowsGroup,
        SqlLogin,
    }

    public class Login
    {
        private readonly Server _server;

        public Login(Server server, string name)
        {
            _server = server;
            Name = name;
        }

        public string Name { get; private set; }
        public string DefaultDatabase { get; set; }
        public bool DenyWindowsLogin { get; set; }
        public LoginType LoginType { get; set; }

        public void Create()
        {
            _server.ChangeSecurity(root =>
            {
                if (root.Elements("Login").Any(e => Name.Equals((string)e.Attribute("Name"), StringComparison.OrdinalIgnoreCase)))
                {
                    throw new FailedOperationException(string.Format("The login [{0}] already exists.", Name));
                }
                // DenyWindowsLogin is not written, so it is lost when the login is read back,
                // whereas SMO keeps it on the server.
                root.Add(new XElement("Login", new XAttribute("Name", Name), new XAttribute("DefaultDatabase", DefaultDatabase ?? "master"),
                    new XAttribute("LoginType", LoginType)));
            });
        }
    }

    /// <summary>
    /// A role whose members are kept as Member elements of its owner's security element.
    /// </summary>
    public abstract class Role
    {
        private readonly Server _server;
        private readonly Func<XElement, XElement> _owner;

        internal Role(Server server, Func<XElement, XElement> owner, string name)
        {
            _server = server;
            _owner = owner;
            Name = name;
        }

        public string Name { get; private set; }

        public void AddMember(string memberName)
        {
            _server.ChangeSecurity(root =>
            {
                XElement owner = _owner(root);
                if (!owner.Elements("RoleMember").Any(e => (string)e.Attribute("Role") == Name && (string)e.Attribute("Member") == memberName))
                {
                    owner.Add(new XElement("RoleMember", new XAttribute("Role", Name), new XAttribute("Member", memberName)));
                }
            });
        }
    }

    public class ServerRole : Role
    {
        internal ServerRole(Server server, string name) : base(server, root => root, name)
        {
        }
    }

    public class DatabaseRole : Role
    {
        internal DatabaseRole(Database database, string name) : base(database.Parent, database.SecurityElement, name)
        {
        }
    }

    public class DataFile
    {
        internal DataFile(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; private set; }
    }

    public class FileGroup
    {
        internal FileGroup(string dataFile)
        {
            Files = new SmoCollection<DataFile>(() => new[] { new DataFile(dataFile) });
        }

        public SmoCollection<DataFile> Files { get; private set; }
    }

    public class Database
    {
        internal Database(Server server, string name, string dataFile)
        {
            Parent = server;
            Name = name;
            FileGroups = new SmoCollection<FileGroup>(() => new[] { new FileGroup(dataFile) });
            Users = new SmoCollection<User>(() => Parent.Security.Root.Elements("Database").Where(e => (string)e.Attribute("Name") == Name)
                .Elements("User").Select(e => new User(this, (string)e.Attribute("Name")) { Login = (string)e.Attribute("Login") }));
            Schemas = new SmoCollection<Schema>(() => Parent.Security.Root.Elements("Database").Where(e => (string)e.Attribute("Name") == Name)
                .Elements("Schema").Select(e => new Schema(this, (string)e.Attribute("Name"))));
            // Fixed built-in role names only, so database roles added on a real server never
            // appear here.
            Roles = new SmoCollection<DatabaseRole>(() => new[] { "db_owner", "db_accessadmin", "db_securityadmin", "db_ddladmin", "db_backupoperator", "db_datareader", "db_datawriter", "db_denydatareader", "db_denydatawriter" }
                .Select(role => new DatabaseRole(this, role)));
        }

        internal Server Parent { get; private set; }
        public string Name { get; private set; }
        public SmoCollection<FileGroup> FileGroups { get; private set; }
        public SmoCollection<User> Users { get; private set; }
        public SmoCollection<Schema> Schemas { get; private set; }
        public SmoCollection<DatabaseRole> Roles { get; private set; }

        /// <summary>
        /// This database's element in the security settings, added when first needed.
        /// </summary>
        internal XElement SecurityElement(XElement root)
        {
            XElement element = root.Elements("Database").FirstOrDefault(e => (string)e.Attribute("Name") == Name);
            if (element == null)
            {
                element = new XElement("Database", new XAttribute("Name", Name));
                root.Add(element);
            }
            return element;
        }

        public void Grant(DatabasePermissionSet permissions, string granteeName)
        {
            Parent.ChangeSecurity(root =>
            {
                XElement database = SecurityElement(root);
                foreach (string permission in permissions.Granted)
                {
                    if (!database.Elements("Grant").Any(e => (string)e.Attribute("Grantee") == granteeName && (string)e.Attribute("Permission") == permission))
                    {
                        database.Add(new XElement("Grant", new XAttribute("Grantee", granteeName), new XAttribute("Permission", permission)));
                    }
                }
            });
        }
    }

    public class User
    {
        private readonly Database _database;

        public User(Database database, string name)
        {
            _database = database;
            Name = name;
        }

        public string Name { get; private set; }
        public string Login { get; set; }

        public void Create()
        {
            _database.Parent.ChangeSecurity(root =>
            {
                XElement database = _database.SecurityElement(root);
                if (database.Elements("User").Any(e => (string)e.Attribute("Name") == Name))
                {
                    throw new FailedOperationException(string.Format("The user [{0}] already exists in [{1}].", Name, _database.Name));
                }
                database.Add(new XElement("User", new XAttribute("Name", Name), new XAttribute("Login", Login ?? "")));
            });
        }

        public void Drop()
        {
            _database.Parent.ChangeSecurity(root => _database.SecurityElement(root).Elements("User").Where(e => (string)e.Attribute("Name") == Name).Remove());
        }
    }

    public class Schema
    {
        private readonly Database _database;

        internal Schema(Database database, string name)
        {
            _database = database;
            Name = name;
        }

        public string Name { get; private set; }

        public void Drop()
        {
            _database.Parent.ChangeSecurity(root => _database.SecurityElement(root).Elements("Schema").Where(e => (string)e.Attribute("Name") == Name).Remove());
        }
    }

    public class DatabasePermissionSet
    {
        public bool Connect { get; set; }
        public bool Alter { get; set; }
        public bool Select { get; set; }
        public bool Insert { get; set; }
        public bool Delete { get; set; }
        public bool Execute { get; set; }
        public bool BackupDatabase { get; set; }
        public bool Authenticate { get; set; }
        public bool Control { get; set; }
        public bool CreateProcedure { get; set; }
        public bool Update { get; set; }

        internal IEnumerable<string> Granted
        {
            get { return GetType().GetProperties().Where(p => p.PropertyType == typeof(bool) && (bool)p.GetValue(this, null)).Select(p => p.Name); }
        }
    }

    public enum DeviceType
    {
        File,
    }

    public class BackupDeviceItem
    {
        internal BackupDeviceItem(string name, DeviceType deviceType)
        {
            Name = name;
            DeviceType = deviceType;
        }

        public string Name { get; private set; }
        public DeviceType DeviceType { get; private set; }
    }

    public class BackupDeviceList : List<BackupDeviceItem>
    {
        public void AddDevice(string name, DeviceType deviceType)
        {
            Add(new BackupDeviceItem(name, deviceType));
        }
    }

    public class PercentCompleteEventArgs : EventArgs
    {
        internal PercentCompleteEventArgs(int percent)
        {
            Percent = percent;
        }

        public int Percent { get; private set; }
    }

    public delegate void PercentCompleteEventHandler(object sender, PercentCompleteEventArgs e);

    /// <summary>
    /// Backup and Restore copy files in steps of PercentCompleteNotification percent and report
    /// each step.
    /// </summary>
    public abstract class BackupRestoreBase
    {
        protected BackupRestoreBase()
        {
            Devices = new BackupDeviceList();
            PercentCompleteNotification = 10;
        }

        public string Database { get; set; }
        public BackupDeviceList Devices { get; private set; }
        public int PercentCompleteNotification { get; set; }
        public event PercentCompleteEventHandler PercentComplete;

        protected static Database FindDatabase(Server server, string name)
        {
            return server.Databases.FirstOrDefault(d => d.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// A path as the caller wrote it, with '\' turned into this machine's separator.
        /// </summary>
        protected static string LocalPath(string path)
        {
            return Path.DirectorySeparatorChar == '/' ? path.Replace('\\', '/') : path;
        }

        protected void Copy(string source, string target)
        {
            source = LocalPath(source);
            target = LocalPath(target);
            byte[] data = System.IO.File.ReadAllBytes(source);
            int step = PercentCompleteNotification > 0 && PercentCompleteNotification <= 100 ? PercentCompleteNotification : 100;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(target)));
            using (FileStream stream = new FileStream(target, FileMode.Create, FileAccess.Write))
            {
                int written = 0;
                for (int percent = step; ; percent += step)
                {
                    int reached = Math.Min(percent, 100);
                    int end = (int)((long)data.Length * reached / 100);
                    stream.Write(data, written, end - written);
                    written = end;
                    PercentComplete?.Invoke(this, new PercentCompleteEventArgs(reached));
                    if (reached == 100)
                    {
                        break;
                    }
                }
            }
        }
    }

    public enum BackupActionType
    {
        Database,
    }

    public class Backup : BackupRestoreBase
    {
        public bool Initialize { get; set; }
        public BackupActionType Action { get; set; }

        public void SqlBackup(Server server)
        {
            Database database = FindDatabase(server, Database);
            if (database == null)
            {
                throw new FailedOperationException(string.Format("Backup failed: database [{0}] does not exist.", Database));
            }
            foreach (BackupDeviceItem device in Devices)
            {
                // The backup is a plain byte copy of the data file, and Initialize and Action are
                // ignored: each device is always overwritten, whereas SMO writes backup media and
                // appends a new set when Initialize is false.
                Copy(database.FileGroups[0].Files[0].FileName, device.Name);
            }
        }
    }

    public enum RestoreActionType
    {
        Database,
    }

    public class RelocateFile
    {
        public RelocateFile(string logicalFileName, string physicalFileName)
        {
            LogicalFileName = logicalFileName;
            PhysicalFileName = physicalFileName;
        }

        public string LogicalFileName { get; private set; }
        public string PhysicalFileName { get; private set; }
    }

    public class Restore : BackupRestoreBase
    {
        public Restore()
        {
            RelocateFiles = new List<RelocateFile>();
        }

        public RestoreActionType Action { get; set; }
        public bool ReplaceDatabase { get; set; }
        public List<RelocateFile> RelocateFiles { get; private set; }

        /// <summary>
        /// Copies the backup to the data file that the relocation of a "..._Data" file names, or
        /// else to &lt;database&gt;_Data.MDF in the data folder.
        /// </summary>
        public void SqlRestore(Server server)
        {
            if (Devices.Count == 0 || !System.IO.File.Exists(LocalPath(Devices[0].Name)))
            {
                throw new FailedOperationException("Restore failed: the backup device was not found.");
            }
            Database existing = FindDatabase(server, Database);
            if (existing != null && !ReplaceDatabase)
            {
                throw new FailedOperationException(string.Format("Restore failed: database [{0}] already exists.", Database));
            }
            RelocateFile relocation = RelocateFiles.FirstOrDefault(r => r.LogicalFileName.EndsWith("_Data", StringComparison.OrdinalIgnoreCase));
            // Only the first device and the first relocation whose logical name ends in _Data are
            // used, and other relocations are ignored, whereas SMO restores every file held in the
            // backup.
            string dataFile = relocation != null ? relocation.PhysicalFileName : Path.Combine(server.Information.MasterDBPath, Database + Server.DataFileSuffix);
            if (existing != null)
            {
                System.IO.File.Delete(existing.FileGroups[0].Files[0].FileName);
            }
            Copy(Devices[0].Name, dataFile);
        }
    }
}
