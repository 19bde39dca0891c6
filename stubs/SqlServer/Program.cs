// Part of the stand-in for SQL Server (used because SQL Server can't be had here).
// Entry point: SqlServer.exe [port] [datadir]; one SQLite file per database under datadir.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServerStandIn
{
    static class Program
    {
        /// <summary>Set SQLSERVER_TRACE=1 to print every batch.</summary>
        public static readonly bool Trace = Environment.GetEnvironmentVariable("SQLSERVER_TRACE") == "1";

        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 14330;
            string dataDir = Path.GetFullPath(args.Length > 1 ? args[1] : "data");
            Directory.CreateDirectory(dataDir);
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("listening on 127.0.0.1:" + port);
            while (true)
            {
                var client = listener.AcceptTcpClient();
                client.NoDelay = true;
                new Thread(new Session(client, dataDir).Run) { IsBackground = true }.Start();
            }
        }
    }
}
