// Starts the SQL Server stand-in (see TdsServer.cs): mono SqlServerStandIn.exe <port>
using System;
using System.Threading;

namespace SqlServerStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port;
            if (args.Length != 1 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: SqlServerStandIn.exe <port>");
                return 2;
            }
            using (var server = new TdsServer(port))
            {
                Console.WriteLine("SQL Server stand-in listening on 127.0.0.1,{0}", server.Port);
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
