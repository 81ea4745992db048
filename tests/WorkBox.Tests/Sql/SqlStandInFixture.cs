using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace WorkBox.Tests.Sql
{
    // Starts the SQL Server stand-in (stubs/SqlServer) in-process on a free loopback port, over a
    // new SQLite database file.
    public sealed class SqlStandInFixture : IDisposable
    {
        private readonly TcpListener listener;
        private readonly string databaseFile = Path.GetTempFileName();

        public SqlStandInFixture()
        {
            listener = SqlServerStandIn.Program.Listen(0, databaseFile);
            ConnectionString = ConnectionStringFor(((IPEndPoint)listener.LocalEndpoint).Port);
        }

        public string ConnectionString { get; private set; }

        public static string ConnectionStringFor(int port)
        {
            return "Data Source=127.0.0.1," + port + ";Initial Catalog=box;User ID=sa;Password=box;Connect Timeout=5";
        }

        // A loopback port with nothing listening on it.
        public static int ClosedPort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public void Dispose()
        {
            listener.Stop();
            File.Delete(databaseFile);
        }
    }
}
