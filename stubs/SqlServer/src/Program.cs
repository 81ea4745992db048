// A stand-in for SQL Server written for this project (not SQL Server): it speaks enough TDS on a
// loopback port for Mono's System.Data.SqlClient and runs each SQL batch in SQLite.
//   mono SqlServerStandIn.exe <port> <sqlite database file>
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServerStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port;
            if (args.Length != 2 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: SqlServerStandIn <port> <sqlite database file>");
                return 1;
            }
            TcpListener listener = Listen(port, args[1]);
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:{0}, database {1}", port, args[1]);
            Thread.Sleep(Timeout.Infinite);
            listener.Stop();
            return 0;
        }

        // Starts listening on 127.0.0.1:port and serves each client on its own thread.
        public static TcpListener Listen(int port, string databaseFile)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Thread acceptor = new Thread(() => Accept(listener, databaseFile));
            acceptor.IsBackground = true;
            acceptor.Start();
            return listener;
        }

        private static void Accept(TcpListener listener, string databaseFile)
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                Thread session = new Thread(() => new TdsSession(client, databaseFile).Run());
                session.IsBackground = true;
                session.Start();
            }
        }
    }
}
