/*
 * Holds SQL Server connection string settings as typed properties, builds a connection string from
 * them, and fills them back from a string. Each setting starts at an empty string, zero or None,
 * and ToString treats those values as unset and leaves them out. Several keywords are synonyms
 * held in separate properties, such as DataSource, Server, Address, Addr and NetworkAddress.
 * ToString writes only the first set one in a fixed order, while Parse fills whichever synonym the
 * input names. Parse adds to the current values rather than replacing them, and both methods catch
 * every exception instead of throwing.
 */
namespace System.Data.SqlClient
{
    public class ConnectionInfo : IDisposable
    {
        /// <summary>
        /// Values for the Integrated Security and Trusted_Connection keywords. None means the
        /// keyword is left out of ToString's output; the others are written in lowercase, and SSPI
        /// is the one value beyond true, false, yes and no.
        /// </summary>
        public enum IntegratedSecurityArguments
        {
            None,
            True,
            False,
            Yes,
            No,
            SSPI
        }

        /// <summary>
        /// Values for the Pooling keyword with the same rule: None omits the keyword, and True,
        /// False, Yes and No are written as lowercase true, false, yes and no.
        /// </summary>
        public enum PoolingArguments
        {
            None,
            True,
            False,
            Yes,
            No
        }

        /// <summary>
        /// Values for Persist Security Info; Parse maps any word other than the four boolean words
        /// to None.
        /// </summary>
        public enum PersistSecurityInfoArguments
        {
            None,
            True,
            False,
            Yes,
            No
        }

        /// <summary>
        /// Values for Connection Reset; None is the default set by Declare and means the keyword is
        /// not written.
        /// </summary>
        public enum ConnectionResetArguments
        {
            None,
            True,
            False,
            Yes,
            No
        }

        /// <summary>
        /// Values for Enlist; unrecognised text in Parse falls back to None rather than failing.
        /// </summary>
        public enum EnlistArguments
        {
            None,
            True,
            False,
            Yes,
            No
        }

        /// <summary>
        /// Values for Encrypt, handled like the other true/false/yes/no settings.
        /// </summary>
        public enum EncryptArguments
        {
            None,
            True,
            False,
            Yes,
            No
        }

        /// <summary>
        /// Written first by ToString under the key "Application Name" whenever it is neither null
        /// nor empty.
        /// </summary>
        private string P_ApplicationName;
        public string ApplicationName
        {
            get { return P_ApplicationName; }
            set { P_ApplicationName = value; }
        }

        /// <summary>
        /// First choice of the three file keywords; when it is set, extendedproperties and
        /// InitialFileName are not written even if they hold values.
        /// </summary>
        private string P_AttachDBFilename;
        public string AttachDBFilename
        {
            get { return P_AttachDBFilename; }
            set { P_AttachDBFilename = value; }
        }

        /// <summary>
        /// Read and written under the key "extended properties"; ToString uses it only when
        /// AttachDBFilename is null or empty.
        /// </summary>
        private string P_extendedproperties;
        public string extendedproperties
        {
            get { return P_extendedproperties; }
            set { P_extendedproperties = value; }
        }

        /// <summary>
        /// Last choice of the file group, written only when both AttachDBFilename and
        /// extendedproperties are unset.
        /// </summary>
        private string P_InitialFileName;
        public string InitialFileName
        {
            get { return P_InitialFileName; }
            set { P_InitialFileName = value; }
        }

        /// <summary>
        /// Zero means unset. When both timeouts are non-zero, only this one is written, as "Connect
        /// Timeout=n;".
        /// </summary>
        private int P_ConnectTimeout;
        public int ConnectTimeout
        {
            get { return P_ConnectTimeout; }
            set { P_ConnectTimeout = value; }
        }

        /// <summary>
        /// Written only when ConnectTimeout is zero; Parse fills it from the key "Connection
        /// Timeout".
        /// </summary>
        private int P_ConnectionTimeout;
        public int ConnectionTimeout
        {
            get { return P_ConnectionTimeout; }
            set { P_ConnectionTimeout = value; }
        }

        /// <summary>
        /// Has no synonym among the properties, so ToString writes it whenever it is non-empty.
        /// </summary>
        private string P_CurrentLanguage;
        public string CurrentLanguage
        {
            get { return P_CurrentLanguage; }
            set { P_CurrentLanguage = value; }
        }

        /// <summary>
        /// First of five synonyms for the server. ToString checks DataSource, Server, Address, Addr
        /// and NetworkAddress in that order and writes only the first non-empty one, so with
        /// DataSource "a" and Server "b" only "Data Source=a;" appears.
        /// </summary>
        private string P_DataSource;
        public string DataSource
        {
            get { return P_DataSource; }
            set { P_DataSource = value; }
        }

        /// <summary>
        /// Second of the server synonyms; written only when DataSource is unset.
        /// </summary>
        private string P_Server;
        public string Server
        {
            get { return P_Server; }
            set { P_Server = value; }
        }

        /// <summary>
        /// Third of the server synonyms, written only when DataSource and Server are both unset.
        /// </summary>
        private string P_Address;
        public string Address
        {
            get { return P_Address; }
            set { P_Address = value; }
        }

        /// <summary>
        /// Fourth of the server synonyms; Parse fills it from the key "Addr", which is matched
        /// separately from "Address".
        /// </summary>
        private string P_Addr;
        public string Addr
        {
            get { return P_Addr; }
            set { P_Addr = value; }
        }

        /// <summary>
        /// Last of the server synonyms, written only when the other four are all null or empty.
        /// </summary>
        private string P_NetworkAddress;
        public string NetworkAddress
        {
            get { return P_NetworkAddress; }
            set { P_NetworkAddress = value; }
        }

        /// <summary>
        /// None by default, which leaves Encrypt out of the output.
        /// </summary>
        private EncryptArguments P_Encrypt;
        public EncryptArguments Encrypt
        {
            get { return P_Encrypt; }
            set { P_Encrypt = value; }
        }

        /// <summary>
        /// Preferred over Database: if both are set, only "Initial Catalog=...;" is written.
        /// </summary>
        private string P_InitialCatalog;
        public string InitialCatalog
        {
            get { return P_InitialCatalog; }
            set { P_InitialCatalog = value; }
        }

        /// <summary>
        /// Written only when InitialCatalog is null or empty.
        /// </summary>
        private string P_Database;
        public string Database
        {
            get { return P_Database; }
            set { P_Database = value; }
        }

        /// <summary>
        /// Preferred over Trusted_Connection; when this is anything but None, Trusted_Connection is
        /// not written.
        /// </summary>
        private IntegratedSecurityArguments P_IntegratedSecurity;
        public IntegratedSecurityArguments IntegratedSecurity
        {
            get { return P_IntegratedSecurity; }
            set { P_IntegratedSecurity = value; }
        }

        /// <summary>
        /// Uses the same enum as IntegratedSecurity and is written only when IntegratedSecurity is
        /// None or an undefined value.
        /// </summary>
        private IntegratedSecurityArguments P_Trusted_Connection;
        public IntegratedSecurityArguments Trusted_Connection
        {
            get { return P_Trusted_Connection; }
            set { P_Trusted_Connection = value; }
        }

        /// <summary>
        /// Preferred over Net; if both are set, only "Network Library=...;" is written.
        /// </summary>
        private string P_NetworkLibrary;
        public string NetworkLibrary
        {
            get { return P_NetworkLibrary; }
            set { P_NetworkLibrary = value; }
        }

        /// <summary>
        /// Filled from the key "NET" after upper-casing, so "Net" and "net" both match but "Network
        /// Library" does not.
        /// </summary>
        private string P_Net;
        public string Net
        {
            get { return P_Net; }
            set { P_Net = value; }
        }

        /// <summary>
        /// Held as a long and parsed with Int64.Parse; zero means unset and is never written.
        /// </summary>
        private long P_PacketSize;
        public long PacketSize
        {
            get { return P_PacketSize; }
            set { P_PacketSize = value; }
        }

        /// <summary>
        /// Preferred over Pwd when both hold values.
        /// </summary>
        private string P_Password;
        public string Password
        {
            get { return P_Password; }
            set { P_Password = value; }
        }

        /// <summary>
        /// Written only when Password is null or empty.
        /// </summary>
        private string P_Pwd;
        public string Pwd
        {
            get { return P_Pwd; }
            set { P_Pwd = value; }
        }

        /// <summary>
        /// None by default, so Persist Security Info is omitted until Parse or a caller sets it.
        /// </summary>
        private PersistSecurityInfoArguments P_PersistSecurityInfo;
        public PersistSecurityInfoArguments PersistSecurityInfo
        {
            get { return P_PersistSecurityInfo; }
            set { P_PersistSecurityInfo = value; }
        }

        /// <summary>
        /// Preferred over Uid; if both are set, only "User ID=...;" appears in the output.
        /// </summary>
        private string P_UserID;
        public string UserID
        {
            get { return P_UserID; }
            set { P_UserID = value; }
        }

        /// <summary>
        /// Written only when UserID is null or empty.
        /// </summary>
        private string P_Uid;
        public string Uid
        {
            get { return P_Uid; }
            set { P_Uid = value; }
        }

        /// <summary>
        /// Has no synonym and is written whenever it is non-empty.
        /// </summary>
        private string P_WorkstationID;
        public string WorkstationID
        {
            get { return P_WorkstationID; }
            set { P_WorkstationID = value; }
        }

        /// <summary>
        /// Zero means unset, so a parsed "Connection Lifetime=0" is kept in the property but not
        /// written back by ToString.
        /// </summary>
        private int P_ConnectionLifetime;
        public int ConnectionLifetime
        {
            get { return P_ConnectionLifetime; }
            set { P_ConnectionLifetime = value; }
        }

        /// <summary>
        /// None by default; written as "Connection Reset=...;" for any other member.
        /// </summary>
        private ConnectionResetArguments P_ConnectionReset;
        public ConnectionResetArguments ConnectionReset
        {
            get { return P_ConnectionReset; }
            set { P_ConnectionReset = value; }
        }

        /// <summary>
        /// None by default; written as "Enlist=...;" for any other member.
        /// </summary>
        private EnlistArguments P_Enlist;
        public EnlistArguments Enlist
        {
            get { return P_Enlist; }
            set { P_Enlist = value; }
        }

        /// <summary>
        /// Zero means unset; the two pool sizes are written independently of each other.
        /// </summary>
        private int P_MaxPoolSize;
        public int MaxPoolSize
        {
            get { return P_MaxPoolSize; }
            set { P_MaxPoolSize = value; }
        }

        /// <summary>
        /// Zero means unset, so an explicit "Min Pool Size=0" read by Parse is not written back.
        /// </summary>
        private int P_MinPoolSize;
        public int MinPoolSize
        {
            get { return P_MinPoolSize; }
            set { P_MinPoolSize = value; }
        }

        /// <summary>
        /// None by default; this is the last keyword ToString writes.
        /// </summary>
        private PoolingArguments P_Pooling;
        public PoolingArguments Pooling
        {
            get { return P_Pooling; }
            set { P_Pooling = value; }
        }

        /// <summary>
        /// Declare puts every setting at its unset value, so a new instance's ToString returns an
        /// empty string until something is set.
        /// </summary>
        public ConnectionInfo()
        {
            Declare();
        }

        /// <summary>
        /// Releases nothing; it only tells the garbage collector not to run the finalizer for this
        /// instance.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Calls Dispose, whose only effect is GC.SuppressFinalize on this instance.
        /// </summary>
        ~ConnectionInfo()
        {
            Dispose();
        }

        #region global method
        /// <summary>
        /// Appends one "Key=value;" pair per setting group in a fixed order and skips unset
        /// settings, so a non-empty result always ends with ';'. For example, DataSource "srv",
        /// Server "x", InitialCatalog "db" and IntegratedSecurity True give "Data
        /// Source=srv;Initial Catalog=db;Integrated Security=true;". Any exception makes the method
        /// return an empty string.
        /// </summary>
        public override string ToString()
        {
            try
            {
                System.Text.StringBuilder SB = new System.Text.StringBuilder();

                // These locals hide the properties of the same name, so below this point this.
                // reads a property and the bare name refers to the text built from it.
                string ApplicationName = string.Empty;
                string AttachDBFilename = string.Empty;
                string extendedproperties = string.Empty;
                string InitialFileName = string.Empty;
                string ConnectTimeout = string.Empty;
                string ConnectionTimeout = string.Empty;
                string CurrentLanguage = string.Empty;
                string DataSource = string.Empty;
                string Server = string.Empty;
                string Address = string.Empty;
                string Addr = string.Empty;
                string NetworkAddress = string.Empty;
                string Encrypt = string.Empty;
                string InitialCatalog = string.Empty;
                string Database = string.Empty;
                string IntegratedSecurity = string.Empty;
                string Trusted_Connection = string.Empty;
                string NetworkLibrary = string.Empty;
                string Net = string.Empty;
                string PacketSize = string.Empty;
                string Password = string.Empty;
                string Pwd = string.Empty;
                string PersistSecurityInfo = string.Empty;
                string UserID = string.Empty;
                string Uid = string.Empty;
                string WorkstationID = string.Empty;
                string ConnectionLifetime = string.Empty;
                string ConnectionReset = string.Empty;
                string Enlist = string.Empty;
                string MaxPoolSize = string.Empty;
                string MinPoolSize = string.Empty;
                string Pooling = string.Empty;

                // String settings count as unset when null or empty. Values are copied verbatim
                // with no quoting, so a value containing ';' is split apart if the result is
                // parsed again.
                ApplicationName = this.ApplicationName == string.Empty || this.ApplicationName == null ? string.Empty : "Application Name=" + this.ApplicationName + ";";
                SB.Append(ApplicationName);

                AttachDBFilename = this.AttachDBFilename == string.Empty || this.AttachDBFilename == null ? string.Empty : "AttachDBFilename=" + this.AttachDBFilename + ";";
                extendedproperties = this.extendedproperties == string.Empty || this.extendedproperties == null ? string.Empty : "extended properties=" + this.extendedproperties + ";";
                InitialFileName = this.InitialFileName == string.Empty || this.InitialFileName == null ? string.Empty : "Initial File Name=" + this.InitialFileName + ";";
                // Only one of the three file keywords is appended, in the order AttachDBFilename,
                // extended properties, Initial File Name.
                if (AttachDBFilename != string.Empty)
                    SB.Append(AttachDBFilename);
                else if (extendedproperties != string.Empty)
                    SB.Append(extendedproperties);
                else if (InitialFileName != string.Empty)
                    SB.Append(InitialFileName);

                // Numeric settings are omitted only at zero; a negative value is still written, so
                // -5 gives "Connect Timeout=-5;".
                ConnectTimeout = this.ConnectTimeout == 0 ? string.Empty : "Connect Timeout=" + this.ConnectTimeout.ToString() + ";";
                ConnectionTimeout = this.ConnectionTimeout == 0 ? string.Empty : "Connection Timeout=" + this.ConnectionTimeout.ToString() + ";";
                if (ConnectTimeout != string.Empty)
                    SB.Append(ConnectTimeout);
                else if (ConnectionTimeout != string.Empty)
                    SB.Append(ConnectionTimeout);

                CurrentLanguage = this.CurrentLanguage == string.Empty || this.CurrentLanguage == null ? string.Empty : "Current Language=" + this.CurrentLanguage + ";";
                SB.Append(CurrentLanguage);

                DataSource = this.DataSource == string.Empty || this.DataSource == null ? string.Empty : "Data Source=" + this.DataSource + ";";
                Server = this.Server == string.Empty || this.Server == null ? string.Empty : "Server=" + this.Server + ";";
                Address = this.Address == string.Empty || this.Address == null ? string.Empty : "Address=" + this.Address + ";";
                Addr = this.Addr == string.Empty || this.Addr == null ? string.Empty : "Addr=" + this.Addr + ";";
                NetworkAddress = this.NetworkAddress == string.Empty || this.NetworkAddress == null ? string.Empty : "Network Address=" + this.NetworkAddress + ";";
                // The if/else chain applies the server synonym precedence; later synonyms are
                // built but discarded when an earlier one is set.
                if (DataSource != string.Empty)
                    SB.Append(DataSource);
                else if (Server != string.Empty)
                    SB.Append(Server);
                else if (Address != string.Empty)
                    SB.Append(Address);
                else if (Addr != string.Empty)
                    SB.Append(Addr);
                else if (NetworkAddress != string.Empty)
                    SB.Append(NetworkAddress);

                // Both None and an enum value outside the declared members produce no text.
                Encrypt = string.Empty;
                switch (this.Encrypt)
                {
                    case EncryptArguments.None:
                        Encrypt = string.Empty;
                        break;
                    case EncryptArguments.True:
                        Encrypt = "Encrypt=true;";
                        break;
                    case EncryptArguments.False:
                        Encrypt = "Encrypt=false;";
                        break;
                    case EncryptArguments.Yes:
                        Encrypt = "Encrypt=yes;";
                        break;
                    case EncryptArguments.No:
                        Encrypt = "Encrypt=no;";
                        break;
                    default:
                        Encrypt = string.Empty;
                        break;
                }
                SB.Append(Encrypt);

                // InitialCatalog and Database are both built first, then at most one is appended;
                // Database "d" alone gives "Database=d;".
                InitialCatalog = this.InitialCatalog == string.Empty || this.InitialCatalog == null ? string.Empty : "Initial Catalog=" + this.InitialCatalog + ";";
                Database = this.Database == string.Empty || this.Database == null ? string.Empty : "Database=" + this.Database + ";";
                if (InitialCatalog != string.Empty)
                    SB.Append(InitialCatalog);
                else if (Database != string.Empty)
                    SB.Append(Database);

                // Each enum switch maps a member to fixed lowercase text, so a value parsed from
                // "TRUE" is written back as "true".
                IntegratedSecurity = string.Empty;
                switch (this.IntegratedSecurity)
                {
                    case IntegratedSecurityArguments.None:
                        IntegratedSecurity = string.Empty;
                        break;
                    case IntegratedSecurityArguments.True:
                        IntegratedSecurity = "Integrated Security=true;";
                        break;
                    case IntegratedSecurityArguments.False:
                        IntegratedSecurity = "Integrated Security=false;";
                        break;
                    case IntegratedSecurityArguments.Yes:
                        IntegratedSecurity = "Integrated Security=yes;";
                        break;
                    case IntegratedSecurityArguments.No:
                        IntegratedSecurity = "Integrated Security=no;";
                        break;
                    case IntegratedSecurityArguments.SSPI:
                        IntegratedSecurity = "Integrated Security=sspi;";
                        break;
                    default:
                        IntegratedSecurity = string.Empty;
                        break;
                }

                // Trusted_Connection text is built even when it will not be used; the choice
                // between the two is made after both switches.
                Trusted_Connection = string.Empty;
                switch (this.Trusted_Connection)
                {
                    case IntegratedSecurityArguments.None:
                        Trusted_Connection = string.Empty;
                        break;
                    case IntegratedSecurityArguments.True:
                        Trusted_Connection = "Trusted_Connection=true;";
                        break;
                    case IntegratedSecurityArguments.False:
                        Trusted_Connection = "Trusted_Connection=false;";
                        break;
                    case IntegratedSecurityArguments.Yes:
                        Trusted_Connection = "Trusted_Connection=yes;";
                        break;
                    case IntegratedSecurityArguments.No:
                        Trusted_Connection = "Trusted_Connection=no;";
                        break;
                    case IntegratedSecurityArguments.SSPI:
                        Trusted_Connection = "Trusted_Connection=sspi;";
                        break;
                    default:
                        Trusted_Connection = string.Empty;
                        break;
                }
                // An IntegratedSecurity of None leaves room for Trusted_Connection; None with
                // Trusted_Connection SSPI gives "Trusted_Connection=sspi;".
                if (IntegratedSecurity != string.Empty)
                    SB.Append(IntegratedSecurity);
                else if (Trusted_Connection != string.Empty)
                    SB.Append(Trusted_Connection);

                // Network Library wins over Net in the same way the other synonym pairs are
                // resolved.
                NetworkLibrary = this.NetworkLibrary == string.Empty || this.NetworkLibrary == null ? string.Empty : "Network Library=" + this.NetworkLibrary + ";";
                Net = this.Net == string.Empty || this.Net == null ? string.Empty : "Net=" + this.Net + ";";
                if (NetworkLibrary != string.Empty)
                    SB.Append(NetworkLibrary);
                else if (Net != string.Empty)
                    SB.Append(Net);

                // Packet size follows the same zero-means-unset rule as the integer settings.
                PacketSize = this.PacketSize == 0 ? string.Empty : "Packet Size=" + this.PacketSize.ToString() + ";";
                SB.Append(PacketSize);

                // Password text is written in plain form when set, with Password preferred over
                // Pwd.
                Password = this.Password == string.Empty || this.Password == null ? string.Empty : "Password=" + this.Password + ";";
                Pwd = this.Pwd == string.Empty || this.Pwd == null ? string.Empty : "Pwd=" + this.Pwd + ";";
                if (Password != string.Empty)
                    SB.Append(Password);
                else if (Pwd != string.Empty)
                    SB.Append(Pwd);

                // Persist Security Info has no synonym and is appended straight after the password
                // pair.
                PersistSecurityInfo = string.Empty;
                switch (this.PersistSecurityInfo)
                {
                    case PersistSecurityInfoArguments.None:
                        PersistSecurityInfo = string.Empty;
                        break;
                    case PersistSecurityInfoArguments.True:
                        PersistSecurityInfo = "Persist Security Info=true;";
                        break;
                    case PersistSecurityInfoArguments.False:
                        PersistSecurityInfo = "Persist Security Info=false;";
                        break;
                    case PersistSecurityInfoArguments.Yes:
                        PersistSecurityInfo = "Persist Security Info=yes;";
                        break;
                    case PersistSecurityInfoArguments.No:
                        PersistSecurityInfo = "Persist Security Info=no;";
                        break;
                    default:
                        PersistSecurityInfo = string.Empty;
                        break;
                }
                SB.Append(PersistSecurityInfo);

                // Like the other synonym pairs, Uid is appended only when UserID produced no text.
                UserID = this.UserID == string.Empty || this.UserID == null ? string.Empty : "User ID=" + this.UserID + ";";
                Uid = this.Uid == string.Empty || this.Uid == null ? string.Empty : "Uid=" + this.Uid + ";";
                if (UserID != string.Empty)
                    SB.Append(UserID);
                else if (Uid != string.Empty)
                    SB.Append(Uid);

                // Workstation ID and Connection Lifetime follow, each written on its own when set.
                WorkstationID = this.WorkstationID == string.Empty || this.WorkstationID == null ? string.Empty : "Workstation ID=" + this.WorkstationID + ";";
                SB.Append(WorkstationID);

                ConnectionLifetime = this.ConnectionLifetime == 0 ? string.Empty : "Connection Lifetime=" + this.ConnectionLifetime.ToString() + ";";
                SB.Append(ConnectionLifetime);

                // Connection Reset, Enlist and Pooling reuse the same None-omits switch pattern as
                // Encrypt.
                ConnectionReset = string.Empty;
                switch (this.ConnectionReset)
                {
                    case ConnectionResetArguments.None:
                        ConnectionReset = string.Empty;
                        break;
                    case ConnectionResetArguments.True:
                        ConnectionReset = "Connection Reset=true;";
                        break;
                    case ConnectionResetArguments.False:
                        ConnectionReset = "Connection Reset=false;";
                        break;
                    case ConnectionResetArguments.Yes:
                        ConnectionReset = "Connection Reset=yes;";
                        break;
                    case ConnectionResetArguments.No:
                        ConnectionReset = "Connection Reset=no;";
                        break;
                    default:
                        ConnectionReset = string.Empty;
                        break;
                }
                SB.Append(ConnectionReset);

                Enlist = string.Empty;
                switch (this.Enlist)
                {
                    case EnlistArguments.None:
                        Enlist = string.Empty;
                        break;
                    case EnlistArguments.True:
                        Enlist = "Enlist=true;";
                        break;
                    case EnlistArguments.False:
                        Enlist = "Enlist=false;";
                        break;
                    case EnlistArguments.Yes:
                        Enlist = "Enlist=yes;";
                        break;
                    case EnlistArguments.No:
                        Enlist = "Enlist=no;";
                        break;
                    default:
                        Enlist = string.Empty;
                        break;
                }
                SB.Append(Enlist);

                // Max and Min Pool Size are appended in that order, each only when non-zero.
                MaxPoolSize = this.MaxPoolSize == 0 ? string.Empty : "Max Pool Size=" + this.MaxPoolSize.ToString() + ";";
                SB.Append(MaxPoolSize);

                MinPoolSize = this.MinPoolSize == 0 ? string.Empty : "Min Pool Size=" + this.MinPoolSize.ToString() + ";";
                SB.Append(MinPoolSize);

                Pooling = string.Empty;
                switch (this.Pooling)
                {
                    case PoolingArguments.None:
                        Pooling = string.Empty;
                        break;
                    case PoolingArguments.True:
                        Pooling = "Pooling=true;";
                        break;
                    case PoolingArguments.False:
                        Pooling = "Pooling=false;";
                        break;
                    case PoolingArguments.Yes:
                        Pooling = "Pooling=yes;";
                        break;
                    case PoolingArguments.No:
                        Pooling = "Pooling=no;";
                        break;
                    default:
                        Pooling = string.Empty;
                        break;
                }
                SB.Append(Pooling);

                // Returns an empty string when every setting is unset.
                return SB.ToString();
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Splits the text on ';' into pieces and each piece on '=' into a key and a value, then
        /// assigns the property whose keyword matches the trimmed, upper-cased key. Properties not
        /// named keep their current values, and unknown keys are ignored. A failing numeric
        /// conversion silently ends parsing at that piece, so settings from earlier pieces remain
        /// assigned and later ones are never read.
        /// </summary>
        public void Parse(string src)
        {
            try
            {
                // Null or empty input leaves every property unchanged.
                if (src != null && src != string.Empty)
                {
                    // A doubled '=' is hidden behind a placeholder so the '=' split leaves it
                    // inside the value: "Pwd=a==b" becomes "Pwd=a#Equal#b", splits into "Pwd" and
                    // "a#Equal#b", and the value is restored to "a==b". Text that already contains
                    // "#Equal#" is also turned into "==".
                    src = src.Replace("==", "#Equal#");
                    // An empty piece, such as the one after a trailing ';', fails the two-part
                    // check and is skipped.
                    string[] contentArray = src.Split(';');
                    string[] tmpArray;
                    foreach (string tmpContent in contentArray)
                    {
                        // Exactly one '=' is needed: a piece like "Pwd=a=b" splits into three
                        // parts and is dropped entirely.
                        tmpArray = tmpContent.Split('=');
                        if (tmpArray.Length == 2)
                        {
                            // The placeholder is swapped back in both parts, so a key containing
                            // "==" keeps it too and then matches no case.
                            tmpArray[0] = tmpArray[0].Replace("#Equal#", "==");
                            tmpArray[1] = tmpArray[1].Replace("#Equal#", "==");
                            // Empty keys or values are skipped, so "Server=;" leaves Server as it
                            // was instead of clearing it.
                            if (tmpArray[0].Length > 0 && tmpArray[1].Length > 0)
                            {
                                // Only the key is normalised; the value keeps its spaces and case,
                                // so "Data Source = srv" sets DataSource to " srv".
                                string key = tmpArray[0].ToUpper().Trim();
                                // A key repeated in the input overwrites the earlier value, so the
                                // last occurrence wins.
                                switch (key)
                                {
                                    case "APPLICATION NAME":
                                        this.ApplicationName = tmpArray[1];
                                        break;
                                    case "ATTACHDBFILENAME":
                                        this.AttachDBFilename = tmpArray[1];
                                        break;
                                    case "EXTENDED PROPERTIES":
                                        this.extendedproperties = tmpArray[1];
                                        break;
                                    case "INITIAL FILE NAME":
                                        this.InitialFileName = tmpArray[1];
                                        break;
                                    case "CONNECT TIMEOUT":
                                        // Int32.Parse throws on non-numeric or overflowing text,
                                        // and the outer catch ends the whole parse at this piece.
                                        this.ConnectTimeout = System.Int32.Parse(tmpArray[1]);
                                        break;
                                    case "CONNECTION TIMEOUT":
                                        // Connection Timeout is parsed separately from Connect
                                        // Timeout, so input naming both fills both properties, yet
                                        // ToString writes only Connect Timeout.
                                        this.ConnectionTimeout = System.Int32.Parse(tmpArray[1]);
                                        break;
                                    case "CURRENT LANGUAGE":
                                        this.CurrentLanguage = tmpArray[1];
                                        break;
                                    case "DATA SOURCE":
                                        // DataSource and its synonyms are stored without affecting
                                        // each other; a later ToString decides which one appears.
                                        this.DataSource = tmpArray[1];
                                        break;
                                    case "SERVER":
                                        this.Server = tmpArray[1];
                                        break;
                                    case "ADDRESS":
                                        this.Address = tmpArray[1];
                                        break;
                                    case "ADDR":
                                        this.Addr = tmpArray[1];
                                        break;
                                    case "NETWORK ADDRESS":
                                        this.NetworkAddress = tmpArray[1];
                                        break;
                                    // The value is trimmed and upper-cased before matching; any
                                    // word other than TRUE, FALSE, YES or NO sets None, which
                                    // ToString then omits.
                                    case "ENCRYPT":
                                        // The key variable is reused to hold the normalised value
                                        // for the nested switch; the outer case has already been
                                        // chosen, so this does not change which branch runs.
                                        key = tmpArray[1].ToUpper().Trim();
                                        switch (key)
                                        {
                                            case "TRUE":
                                                this.Encrypt = EncryptArguments.True;
                                                break;
                                            case "FALSE":
                                                this.Encrypt = EncryptArguments.False;
                                                break;
                                            case "YES":
                                                this.Encrypt = EncryptArguments.Yes;
                                                break;
                                            case "NO":
                                                this.Encrypt = EncryptArguments.No;
                                                break;
                                            default:
                                                this.Encrypt = EncryptArguments.None;
                                                break;
                                        }
                                        break;
                                    case "INITIAL CATALOG":
                                        this.InitialCatalog = tmpArray[1];
                                        break;
                                    // DATABASE matches only that exact keyword; a value set here
                                    // is written back only when InitialCatalog is empty.
                                    case "DATABASE":
                                        this.Database = tmpArray[1];
                                        break;
                                    case "INTEGRATED SECURITY":
                                        key = tmpArray[1].ToUpper().Trim();
                                        switch (key)
                                        {
                                            case "TRUE":
                                                this.IntegratedSecurity = IntegratedSecurityArguments.True;
                                                break;
                                            case "FALSE":
                                                this.IntegratedSecurity = IntegratedSecurityArguments.False;
                                                break;
                                            case "YES":
                                                this.IntegratedSecurity = IntegratedSecurityArguments.Yes;
                                                break;
                                            case "NO":
                                                this.IntegratedSecurity = IntegratedSecurityArguments.No;
                                                break;
                                            // SSPI is accepted only for the two security keys;
                                            // other keys map it to None.
                                            case "SSPI":
                                                this.IntegratedSecurity = IntegratedSecurityArguments.SSPI;
                                                break;
                                            default:
                                                this.IntegratedSecurity = IntegratedSecurityArguments.None;
                                                break;
                                        }
                                        break;
                                    // Matched with its underscore; "Trusted Connection" with a
                                    // space falls through and is ignored.
                                    case "TRUSTED_CONNECTION":
                                        key = tmpArray[1].ToUpper().Trim();
                                        switch (key)
                                        {
                                            case "TRUE":
                                                this.Trusted_Connection = IntegratedSecurityArguments.True;
                                                break;
                                            case "FALSE":
                                                this.Trusted_Connection = IntegratedSecurityArguments.False;
                                                break;
                                            case "YES":
                                                this.Trusted_Connection = IntegratedSecurityArguments.Yes;
                                                break;
                                            case "NO":
                                                this.Trusted_Connection = IntegratedSecurityArguments.No;
                                                break;
                                            case "SSPI":
                                                this.Trusted_Connection = IntegratedSecurityArguments.SSPI;
                                                break;
                                            default:
                                                this.Trusted_Connection = IntegratedSecurityArguments.None;
                                                break;
                                        }
                                        break;
                                    case "NETWORK LIBRARY":
                                        this.NetworkLibrary = tmpArray[1];
                                        break;
                                    case "NET":
                                        this.Net = tmpArray[1];
                                        break;
                                    case "PACKET SIZE":
                                        // PacketSize uses Int64.Parse, so values beyond the Int32
                                        // range are accepted here.
                                        this.PacketSize = System.Int64.Parse(tmpArray[1]);
                                        break;
                                    case "PASSWORD":
                                        // Password and Pwd are stored as given, including any
                                        // spaces around the value.
                                        this.Password = tmpArray[1];
                                        break;
                                    case "PWD":
                                        this.Pwd = tmpArray[1];
                                        break;
                                    case "PERSIST SECURITY INFO":
                                        key = tmpArray[1].ToUpper().Trim();
                                        switch (key)
                                        {
                                            case "TRUE":
                                                this.PersistSecurityInfo = PersistSecurityInfoArguments.True;
                                                break;
                                            case "FALSE":
                                                this.PersistSecurityInfo = PersistSecurityInfoArguments.False;
                                                break;
                                            case "YES":
                                                this.PersistSecurityInfo = PersistSecurityInfoArguments.Yes;
                                                break;
                                            case "NO":
                                                this.PersistSecurityInfo = PersistSecurityInfoArguments.No;
                                                break;
                                            default:
                                                this.PersistSecurityInfo = PersistSecurityInfoArguments.None;
                                                break;
                                        }
                                        break;
                                    case "USER ID":
                                        // When input names both User ID and Uid, both properties
                                        // are filled; ToString later keeps only User ID.
                                        this.UserID = tmpArray[1];
                                        break;
                                    case "UID":
                                        this.Uid = tmpArray[1];
                                        break;
                                    case "WORKSTATION ID":
                                        this.WorkstationID = tmpArray[1];
                                        break;
                                    case "CONNECTION LIFETIME":
                                        // A lifetime of "0" parses fine but afterwards looks the
                                        // same as unset.
                                        this.ConnectionLifetime = System.Int32.Parse(tmpArray[1]);
                                        break;
                                    case "CONNECTION RESET":
                                        key = tmpArray[1].ToUpper().Trim();
                                        switch (key)
                                        {
                                            case "TRUE":
                                                this.ConnectionReset = ConnectionResetArguments.True;
                                                break;
                                            case "FALSE":
                                                this.ConnectionReset = ConnectionResetArguments.False;
                                                break;
                                            case "YES":
                                                this.ConnectionReset = ConnectionResetArguments.Yes;
                                                break;
                                            case "NO":
                                                this.ConnectionReset = ConnectionResetArguments.No;
                                                break;
                                            default:
                                                this.ConnectionReset = ConnectionResetArguments.None;
                                                break;
                                        }
                                        break;
                                    case "ENLIST":
                                        key = tmpArray[1].ToUpper().Trim();
                                        switch (key)
                                        {
                                            case "TRUE":
                                                this.Enlist = EnlistArguments.True;
                                                break;
                                            case "FALSE":
                                                this.Enlist = EnlistArguments.False;
                                                break;
                                            case "YES":
                                                this.Enlist = EnlistArguments.Yes;
                                                break;
                                            case "NO":
                                                this.Enlist = EnlistArguments.No;
                                                break;
                                            default:
                                                this.Enlist = EnlistArguments.None;
                                                break;
                                        }
                                        break;
                                    // Pool sizes use Int32.Parse; a failure here also stops the
                                    // rest of the parse.
                                    case "MAX POOL SIZE":
                                        this.MaxPoolSize = System.Int32.Parse(tmpArray[1]);
                                        break;
                                    case "MIN POOL SIZE":
                                        this.MinPoolSize = System.Int32.Parse(tmpArray[1]);
                                        break;
                                    // Pooling is the last recognised key; keys not listed in this
                                    // switch fall out with no effect.
                                    case "POOLING":
                                        key = tmpArray[1].ToUpper().Trim();
                                        switch (key)
                                        {
                                            case "TRUE":
                                                this.Pooling = PoolingArguments.True;
                                                break;
                                            case "FALSE":
                                                this.Pooling = PoolingArguments.False;
                                                break;
                                            case "YES":
                                                this.Pooling = PoolingArguments.Yes;
                                                break;
                                            case "NO":
                                                this.Pooling = PoolingArguments.No;
                                                break;
                                            default:
                                                this.Pooling = PoolingArguments.None;
                                                break;
                                        }
                                        break;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {

            }
        }
        #endregion

        #region local method
        /// <summary>
        /// Sets each backing field directly to its unset value. It runs only from the constructor,
        /// so Parse on an existing instance merges into the previous values rather than starting
        /// fresh.
        /// </summary>
        private void Declare()
        {
            // Strings start as empty rather than null; ToString treats both the same, but callers
            // reading the properties see empty strings.
            P_ApplicationName = string.Empty;
            P_AttachDBFilename = string.Empty;
            P_extendedproperties = string.Empty;
            P_InitialFileName = string.Empty;
            P_ConnectTimeout = 0;
            P_ConnectionTimeout = 0;
            P_CurrentLanguage = string.Empty;
            P_DataSource = string.Empty;
            P_Server = string.Empty;
            P_Address = string.Empty;
            P_Addr = string.Empty;
            P_NetworkAddress = string.Empty;
            P_Encrypt = EncryptArguments.None;
            P_InitialCatalog = string.Empty;
            P_Database = string.Empty;
            P_IntegratedSecurity = IntegratedSecurityArguments.None;
            P_Trusted_Connection = IntegratedSecurityArguments.None;
            P_NetworkLibrary = string.Empty;
            P_Net = string.Empty;
            P_PacketSize = 0;
            P_Password = string.Empty;
            P_Pwd = string.Empty;
            P_PersistSecurityInfo = PersistSecurityInfoArguments.None;
            P_UserID = string.Empty;
            P_Uid = string.Empty;
            P_WorkstationID = string.Empty;
            P_ConnectionLifetime = 0;
            P_ConnectionReset = ConnectionResetArguments.None;
            P_Enlist = EnlistArguments.None;
            P_MaxPoolSize = 0;
            P_MinPoolSize = 0;
            P_Pooling = PoolingArguments.None;
        }
        #endregion
    }
}
