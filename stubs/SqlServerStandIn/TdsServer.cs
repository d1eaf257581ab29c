// Stand-in for SQL Server, which can't be had here: it listens on 127.0.0.1 and speaks the TDS
// protocol (7.4, without encryption) as far as Mono's SqlClient needs for the statements that
// AlraLio.Utility's DBMasterDataSource sends, and does their work on this machine's files:
// xp_fileexist, xp_dirtree, sp_configure with RECONFIGURE, and xp_cmdshell's del. Any other
// statement is answered with an error that names it. It accepts any login.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace SqlServerStandIn
{
    public class TdsServer : IDisposable
    {
        private const byte PacketBatch = 0x01;
        private const byte PacketReply = 0x04;
        private const byte PacketAttention = 0x06;
        private const byte PacketLogin = 0x10;
        private const byte PacketPreLogin = 0x12;
        private const int PacketSize = 4096;
        private const string Literal = @"'((?:[^']|'')*)'";

        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        private readonly TcpListener _listener;
        /// <summary>
        /// Server configuration: option name to its configured and running value.
        /// </summary>
        private readonly Dictionary<string, int[]> _configuration = new Dictionary<string, int[]>(StringComparer.OrdinalIgnoreCase)
        {
            { "show advanced options", new[] { 0, 0 } },
            { "xp_cmdshell", new[] { 0, 0 } },
        };

        /// <summary>
        /// Listens on 127.0.0.1 at the port, or at a free one when the port is 0.
        /// </summary>
        public TdsServer(int port)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)_listener.LocalEndpoint).Port; }
        }

        /// <summary>
        /// The running value of a configuration option.
        /// </summary>
        public int RunValue(string option)
        {
            lock (_configuration)
            {
                return _configuration[option][1];
            }
        }

        public void Dispose()
        {
            _listener.Stop();
        }

        private void Accept()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = _listener.AcceptTcpClient();
                }
                catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    return;
                }
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    byte type;
                    byte status;
                    byte[] message;
                    while ((message = ReadMessage(stream, out type, out status)) != null)
                    {
                        switch (type)
                        {
                            case PacketPreLogin:
                                Send(stream, PreLoginReply());
                                break;
                            case PacketLogin:
                                Send(stream, LoginReply());
                                break;
                            case PacketBatch:
                                var reply = new TokenWriter();
                                // Status bits 0x08 and 0x10 ask for a connection reset. This stub
                                // acknowledges it with ENVCHANGE type 18 but resets no session
                                // state, unlike SQL Server, which resets the session before it
                                // runs the batch.
                                if ((status & 0x18) != 0)
                                {
                                    reply.EnvChange(18, new byte[0], new byte[0]);
                                }
                                Execute(BatchText(message), reply);
                                Send(stream, reply);
                                break;
                            case PacketAttention:
                                Send(stream, new TokenWriter().Done(0x20, 0));
                                break;
                            default:
                                return;
                        }
                    }
                }
                catch (IOException)
                {
                }
            }
        }

        /// <summary>
        /// Reads one message, which may span packets; null when the client has gone.
        /// </summary>
        private static byte[] ReadMessage(Stream stream, out byte type, out byte status)
        {
            var message = new MemoryStream();
            type = 0;
            status = 0;
            byte[] header = new byte[8];
            do
            {
                if (!ReadFully(stream, header, 8))
                {
                    return null;
                }
                type = header[0];
                status = header[1];
                int length = (header[2] << 8) | header[3];
                byte[] body = new byte[length - 8];
                if (!ReadFully(stream, body, body.Length))
                {
                    return null;
                }
                message.Write(body, 0, body.Length);
            }
            while ((header[1] & 0x01) == 0);
            return message.ToArray();
        }

        private static bool ReadFully(Stream stream, byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n == 0)
                {
                    return false;
                }
                read += n;
            }
            return true;
        }

        private static void Send(Stream stream, TokenWriter reply)
        {
            byte[] data = reply.ToArray();
            int offset = 0;
            byte packetId = 1;
            do
            {
                int size = Math.Min(PacketSize - 8, data.Length - offset);
                bool last = offset + size == data.Length;
                byte[] packet = new byte[size + 8];
                packet[0] = PacketReply;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)(packet.Length >> 8);
                packet[3] = (byte)packet.Length;
                packet[6] = packetId++;
                Buffer.BlockCopy(data, offset, packet, 8, size);
                stream.Write(packet, 0, packet.Length);
                offset += size;
            }
            while (offset < data.Length);
            stream.Flush();
        }

        /// <summary>
        /// Version 11.0, encryption not supported, no MARS.
        /// </summary>
        private static TokenWriter PreLoginReply()
        {
            byte[][] options = { new byte[] { 11, 0, 0, 0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0x00 }, new byte[0], new byte[] { 0x00 } };
            var reply = new TokenWriter();
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                reply.Byte((byte)i).UInt16BigEndian(offset).UInt16BigEndian(options[i].Length);
                offset += options[i].Length;
            }
            reply.Byte(0xFF);
            foreach (byte[] option in options)
            {
                reply.Bytes(option);
            }
            return reply;
        }

        private static TokenWriter LoginReply()
        {
            var reply = new TokenWriter();
            reply.EnvChange(1, Encoding.Unicode.GetBytes("master"), Encoding.Unicode.GetBytes("master"), true);
            reply.EnvChange(7, Collation, new byte[0]);
            // The packet size is always 4096, whatever the login packet asked for, whereas SQL
            // Server grants the size the client requests within its limits.
            reply.EnvChange(4, Encoding.Unicode.GetBytes(PacketSize.ToString()), Encoding.Unicode.GetBytes(PacketSize.ToString()), true);
            var ack = new TokenWriter().Byte(1).Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 }).BVarChar("SQL Server stand-in").Bytes(new byte[] { 11, 0, 0, 0 });
            reply.Byte(0xAD).UInt16(ack.Length).Bytes(ack.ToArray());
            return reply.Done(0, 0);
        }

        /// <summary>
        /// The SQL text of a batch, after its headers.
        /// </summary>
        private static string BatchText(byte[] message)
        {
            int headers = BitConverter.ToInt32(message, 0);
            return Encoding.Unicode.GetString(message, headers, message.Length - headers);
        }

        private static string Unquote(string literal)
        {
            return literal.Replace("''", "'");
        }

        /// <summary>
        /// A path as the client wrote it, with '\' turned into this machine's separator.
        /// </summary>
        private static string LocalPath(string path)
        {
            return Path.DirectorySeparatorChar == '/' ? path.Replace('\\', '/') : path;
        }

        private void Execute(string sql, TokenWriter reply)
        {
            // The whole batch is matched as one statement. A batch that holds several statements,
            // such as sp_configure followed by RECONFIGURE, therefore falls to the final error
            // branch, whereas SQL Server runs each statement in turn.
            string statement = sql.Trim().TrimEnd(';').Trim();
            Match match;
            if ((match = Regex.Match(statement, @"^exec\s+master\.\.xp_fileexist\s+" + Literal + "$", RegexOptions.IgnoreCase)).Success)
            {
                string path = LocalPath(Unquote(match.Groups[1].Value));
                string parent = Path.GetDirectoryName(path.TrimEnd('/', '\\'));
                reply.Columns(new[] { "File Exists", "File is a Directory", "Parent Directory Exists" }, 0x30)
                    .Row(File.Exists(path) ? 1 : 0, Directory.Exists(path) ? 1 : 0, parent != null && Directory.Exists(parent) ? 1 : 0)
                    .Done(0x10, 1);
            }
            else if ((match = Regex.Match(statement, @"^exec\s+master\.\.xp_dirtree\s+" + Literal + @"(?:\s*,\s*(\d+))?(?:\s*,\s*(\d+))?$", RegexOptions.IgnoreCase)).Success)
            {
                int depth = match.Groups[2].Success ? int.Parse(match.Groups[2].Value) : 0;
                bool withFiles = match.Groups[3].Success && match.Groups[3].Value != "0";
                // The file column is always sent, unlike SQL Server's xp_dirtree, which returns it
                // only when the third argument is nonzero.
                reply.DirTreeColumns();
                int rows = DirTree(LocalPath(Unquote(match.Groups[1].Value)), 1, depth, withFiles, reply);
                reply.Done(0x10, rows);
            }
            else if ((match = Regex.Match(statement, @"^exec\s+sp_configure\s+" + Literal + @"\s*,\s*(\d+)$", RegexOptions.IgnoreCase)).Success)
            {
                Configure(Unquote(match.Groups[1].Value), int.Parse(match.Groups[2].Value), reply);
            }
            else if (Regex.IsMatch(statement, @"^reconfigure(\s+with\s+override)?$", RegexOptions.IgnoreCase))
            {
                lock (_configuration)
                {
                    // With or without WITH OVERRIDE, every configured value becomes the running
                    // one, without the value checks that SQL Server makes when OVERRIDE is absent.
                    foreach (int[] value in _configuration.Values)
                    {
                        value[1] = value[0];
                    }
                }
                reply.Done(0, 0);
            }
            else if ((match = Regex.Match(statement, @"^exec\s+master\.\.xp_cmdshell\s+" + Literal + "$", RegexOptions.IgnoreCase)).Success)
            {
                CommandShell(Unquote(match.Groups[1].Value), reply);
            }
            else
            {
                reply.Error(2812, 16, string.Format("The SQL Server stand-in can't run the statement '{0}'.", statement)).Done(0x02, 0);
            }
        }

        private static int DirTree(string directory, int level, int depth, bool withFiles, TokenWriter reply)
        {
            int rows = 0;
            if (!Directory.Exists(directory))
            {
                return rows;
            }
            foreach (string subdirectory in Directory.GetDirectories(directory).OrderBy(d => d))
            {
                reply.DirTreeRow(Path.GetFileName(subdirectory), level, 0);
                rows++;
                if (depth == 0 || level < depth)
                {
                    rows += DirTree(subdirectory, level + 1, depth, withFiles, reply);
                }
            }
            if (withFiles)
            {
                foreach (string file in Directory.GetFiles(directory).OrderBy(f => f))
                {
                    reply.DirTreeRow(Path.GetFileName(file), level, 1);
                    rows++;
                }
            }
            return rows;
        }

        /// <summary>
        /// Changes an option's configured value; an advanced option only while advanced options
        /// are shown. RECONFIGURE puts the configured values into effect.
        /// </summary>
        private void Configure(string option, int value, TokenWriter reply)
        {
            lock (_configuration)
            {
                int[] values;
                // Only the two exact option names in _configuration are known. SQL Server's
                // sp_configure has many more options and also accepts a unique part of an option's
                // name.
                bool visible = _configuration.TryGetValue(option, out values)
                    && (option.Equals("show advanced options", StringComparison.OrdinalIgnoreCase) || _configuration["show advanced options"][1] == 1);
                if (!visible)
                {
                    reply.Error(15123, 16, string.Format("The configuration option '{0}' does not exist, or it may be an advanced option.", option)).Done(0x02, 0);
                    return;
                }
                values[0] = value;
            }
            // SQL Server also sends an informational message naming the old and new value and
            // asking for RECONFIGURE; this stub sends only the DONE token.
            reply.Done(0, 0);
        }

        /// <summary>
        /// Runs del "path" while xp_cmdshell is on; its output is one nvarchar column.
        /// </summary>
        private void CommandShell(string command, TokenWriter reply)
        {
            if (RunValue("xp_cmdshell") != 1)
            {
                reply.Error(15281, 16, "SQL Server blocked access to procedure 'sys.xp_cmdshell' of component 'xp_cmdshell' because this component is turned off as part of the security configuration for this server.").Done(0x02, 0);
                return;
            }
            // Only a del of one double-quoted path is carried out, whereas SQL Server hands any
            // command string to the Windows command shell.
            Match match = Regex.Match(command, "^del\\s+\"([^\"]*)\"$", RegexOptions.IgnoreCase);
            if (!match.Success)
            {
                reply.Error(2812, 16, string.Format("The SQL Server stand-in can't run the command '{0}'.", command)).Done(0x02, 0);
                return;
            }
            string path = LocalPath(match.Groups[1].Value);
            string output = null;
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            else
            {
                output = "Could Not Find " + match.Groups[1].Value;
            }
            // Only one row is sent. SQL Server's xp_cmdshell ends its output with a further NULL
            // row, so a missing file gives two rows there and a successful delete gives a single
            // NULL row.
            reply.Columns(new[] { "output" }, 0xE7).Row(output).Done(0x10, 1);
        }

        /// <summary>
        /// Builds the tokens of a reply in TDS byte order.
        /// </summary>
        private class TokenWriter
        {
            private readonly MemoryStream _data = new MemoryStream();
            private byte _columnType;
            private int _columnCount;

            public int Length
            {
                get { return (int)_data.Length; }
            }

            public byte[] ToArray()
            {
                return _data.ToArray();
            }

            public TokenWriter Byte(byte value)
            {
                _data.WriteByte(value);
                return this;
            }

            public TokenWriter Bytes(byte[] value)
            {
                _data.Write(value, 0, value.Length);
                return this;
            }

            public TokenWriter UInt16(int value)
            {
                return Byte((byte)value).Byte((byte)(value >> 8));
            }

            public TokenWriter UInt16BigEndian(int value)
            {
                return Byte((byte)(value >> 8)).Byte((byte)value);
            }

            public TokenWriter Int32(int value)
            {
                return Bytes(BitConverter.GetBytes(value));
            }

            public TokenWriter BVarChar(string value)
            {
                return Byte((byte)value.Length).Bytes(Encoding.Unicode.GetBytes(value));
            }

            public TokenWriter UsVarChar(string value)
            {
                return UInt16(value.Length).Bytes(Encoding.Unicode.GetBytes(value));
            }

            /// <summary>
            /// An environment change; text values carry their length in characters.
            /// </summary>
            public TokenWriter EnvChange(byte type, byte[] newValue, byte[] oldValue, bool text = false)
            {
                int divisor = text ? 2 : 1;
                return Byte(0xE3).UInt16(3 + newValue.Length + oldValue.Length).Byte(type)
                    .Byte((byte)(newValue.Length / divisor)).Bytes(newValue).Byte((byte)(oldValue.Length / divisor)).Bytes(oldValue);
            }

            /// <summary>
            /// Column metadata for columns of one type: tinyint (0x30), int (0x38) or nvarchar
            /// (0xE7).
            /// </summary>
            public TokenWriter Columns(string[] names, byte type)
            {
                Byte(0x81).UInt16(names.Length);
                foreach (string name in names)
                {
                    Column(name, type);
                }
                _columnType = type;
                _columnCount = names.Length;
                return this;
            }

            private void Column(string name, byte type)
            {
                Int32(0).UInt16(type == 0xE7 ? 0x0001 : 0x0000).Byte(type);
                if (type == 0xE7)
                {
                    UInt16(8000).Bytes(Collation);
                }
                BVarChar(name);
            }

            public TokenWriter DirTreeColumns()
            {
                Byte(0x81).UInt16(3);
                Column("subdirectory", 0xE7);
                Column("depth", 0x38);
                Column("file", 0x38);
                return this;
            }

            public TokenWriter DirTreeRow(string name, int depth, int file)
            {
                Byte(0xD1);
                NVarChar(name);
                return Int32(depth).Int32(file);
            }

            public TokenWriter Row(params object[] values)
            {
                Byte(0xD1);
                for (int i = 0; i < _columnCount; i++)
                {
                    if (_columnType == 0xE7)
                    {
                        NVarChar((string)values[i]);
                    }
                    else if (_columnType == 0x30)
                    {
                        Byte((byte)(int)values[i]);
                    }
                    else
                    {
                        Int32((int)values[i]);
                    }
                }
                return this;
            }

            private void NVarChar(string value)
            {
                if (value == null)
                {
                    UInt16(0xFFFF);
                    return;
                }
                byte[] bytes = Encoding.Unicode.GetBytes(value);
                UInt16(bytes.Length).Bytes(bytes);
            }

            public TokenWriter Error(int number, byte severity, string message)
            {
                var error = new TokenWriter().Int32(number).Byte(1).Byte(severity).UsVarChar(message).BVarChar("SQL Server stand-in").BVarChar("").Int32(1);
                return Byte(0xAA).UInt16(error.Length).Bytes(error.ToArray());
            }

            public TokenWriter Done(int status, long rowCount)
            {
                return Byte(0xFD).UInt16(status).UInt16(0).Bytes(BitConverter.GetBytes(rowCount));
            }
        }
    }
}
