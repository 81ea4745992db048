// A stand-in for SQL Server written for this project (not SQL Server): one client connection.
// It reads TDS messages (PRELOGIN, LOGIN7, SQL_BATCH, RPC, ATTENTION) and answers each one.
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    /// <summary>
    /// Unlike SQL Server, a session answers one message completely before reading the next, so an
    /// ATTENTION can cancel nothing and only gets a DONE with the attention bit.
    /// </summary>
    public sealed class TdsSession
    {
        private const int SqlBatch = 0x01, Rpc = 0x03, Attention = 0x06, Login7 = 0x10, PreLogin = 0x12;
        private const int HeaderSize = 8;

        private readonly TcpClient client;
        private readonly NetworkStream stream;
        private readonly string databaseFile;
        private SqliteConnection database;
        private int packetSize = 4096;

        public TdsSession(TcpClient client, string databaseFile)
        {
            this.client = client;
            this.stream = client.GetStream();
            this.databaseFile = databaseFile;
        }

        public void Run()
        {
            try
            {
                int type;
                byte[] message;
                while ((message = ReadMessage(out type)) != null)
                {
                    Send(Answer(type, message));
                }
            }
            catch (IOException)
            {
            }
            finally
            {
                if (database != null)
                {
                    database.Dispose();
                }
                client.Close();
            }
        }

        private TdsWriter Answer(int type, byte[] message)
        {
            TdsWriter answer = new TdsWriter();
            switch (type)
            {
                case PreLogin:
                    return PreLoginAnswer();
                case Login7:
                    Login(message, answer);
                    break;
                case SqlBatch:
                    new SqliteBatch(database).Run(Encoding.Unicode.GetString(message, SkipHeaders(message), message.Length - SkipHeaders(message)), answer);
                    break;
                case Rpc:
                    answer.Error(2812, "The SQL Server stand-in runs no stored procedures (RPC '" + RpcName(message) + "').");
                    break;
                case Attention:
                    answer.Done(TdsWriter.DoneAttention, 0, 0);
                    break;
                default:
                    answer.Error(50000, "The SQL Server stand-in does not take TDS message type " + type + ".");
                    break;
            }
            return answer;
        }

        // PRELOGIN answer: version, ENCRYPTION = NOT_SUP (so that the client starts no TLS),
        // no instance name, no MARS.
        private static TdsWriter PreLoginAnswer()
        {
            byte[][] options = { new byte[] { 11, 0, 0, 1, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[] { 0 } };
            int[] tokens = { 0, 1, 2, 4 };
            TdsWriter answer = new TdsWriter();
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                answer.Byte(tokens[i]);
                answer.Bytes(new[] { (byte)(offset >> 8), (byte)offset, (byte)0, (byte)options[i].Length });
                offset += options[i].Length;
            }
            answer.Byte(0xFF);
            foreach (byte[] option in options)
            {
                answer.Bytes(option);
            }
            return answer;
        }

        // LOGIN7: takes the packet size and database asked for; any user and password are let in.
        private void Login(byte[] message, TdsWriter answer)
        {
            packetSize = Math.Max(512, Math.Min(32767, BitConverter.ToInt32(message, 8)));
            string catalog = Encoding.Unicode.GetString(message, BitConverter.ToUInt16(message, 68), 2 * BitConverter.ToUInt16(message, 70));
            database = new SqliteConnection("Data Source=" + databaseFile);
            database.Open();
            // The catalog name is only echoed back in the ENVCHANGE; every database name, or none,
            // opens the same SQLite file given on the command line.
            answer.EnvChange(1, catalog.Length > 0 ? catalog : "master", "master");
            answer.CollationChange();
            answer.LoginAck();
            answer.EnvChange(4, packetSize.ToString(), "4096");
            answer.Done(0, 0, 0);
        }

        // TDS 7.2 and later put ALL_HEADERS (its total length first) before a batch or RPC.
        private static int SkipHeaders(byte[] message)
        {
            return BitConverter.ToInt32(message, 0);
        }

        private static string RpcName(byte[] message)
        {
            int at = SkipHeaders(message);
            int length = BitConverter.ToUInt16(message, at);
            return length == 0xFFFF ? "#" + BitConverter.ToUInt16(message, at + 2) : Encoding.Unicode.GetString(message, at + 2, 2 * length);
        }

        // Reads the packets of one message up to the one marked end-of-message; null at end of stream.
        private byte[] ReadMessage(out int type)
        {
            type = 0;
            MemoryStream message = new MemoryStream();
            byte[] header = new byte[HeaderSize];
            do
            {
                if (!ReadFully(header))
                {
                    return null;
                }
                type = header[0];
                byte[] payload = new byte[((header[2] << 8) | header[3]) - HeaderSize];
                if (!ReadFully(payload))
                {
                    return null;
                }
                message.Write(payload, 0, payload.Length);
            }
            while ((header[1] & 0x01) == 0);
            return message.ToArray();
        }

        private bool ReadFully(byte[] into)
        {
            int read = 0;
            while (read < into.Length)
            {
                int n = stream.Read(into, read, into.Length - read);
                if (n <= 0)
                {
                    return false;
                }
                read += n;
            }
            return true;
        }

        // Sends an answer as tabular-result packets (type 4) of at most the negotiated size.
        private void Send(TdsWriter answer)
        {
            byte[] data = answer.ToArray();
            int room = packetSize - HeaderSize;
            int packetId = 1;
            int offset = 0;
            do
            {
                int length = Math.Min(room, data.Length - offset);
                bool last = offset + length == data.Length;
                int total = length + HeaderSize;
                // Bytes 4 and 5 are the server process id, fixed at 51 for every session here,
                // whereas SQL Server gives each connection its own.
                byte[] header = { 0x04, (byte)(last ? 1 : 0), (byte)(total >> 8), (byte)total, 0, 51, (byte)packetId++, 0 };
                stream.Write(header, 0, header.Length);
                stream.Write(data, offset, length);
                offset += length;
            }
            while (offset < data.Length);
            stream.Flush();
        }
    }
}
