// A stand-in for SQL Server written for this project (not SQL Server): writes the TDS tokens of
// its answers (little-endian, strings in UCS-2) into a buffer that TdsSession sends as packets.
using System;
using System.IO;
using System.Text;

namespace SqlServerStandIn
{
    public sealed class TdsWriter
    {
        public const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttention = 0x20;
        public const ushort SelectCommand = 0xC1;

        // SQL_Latin1_General_CP1_CI_AS, the collation of the session and of every text column.
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        private readonly MemoryStream buffer = new MemoryStream();

        public byte[] ToArray()
        {
            return buffer.ToArray();
        }

        public void Byte(int value)
        {
            buffer.WriteByte((byte)value);
        }

        public void Bytes(byte[] value)
        {
            buffer.Write(value, 0, value.Length);
        }

        public void UShort(int value)
        {
            Bytes(BitConverter.GetBytes((ushort)value));
        }

        public void Int(int value)
        {
            Bytes(BitConverter.GetBytes(value));
        }

        public void Long(long value)
        {
            Bytes(BitConverter.GetBytes(value));
        }

        // B_VARCHAR: a length in characters as one byte, then UCS-2.
        public void ByteString(string value)
        {
            Byte(value.Length);
            Bytes(Encoding.Unicode.GetBytes(value));
        }

        // US_VARCHAR: a length in characters as two bytes, then UCS-2.
        public void UShortString(string value)
        {
            UShort(value.Length);
            Bytes(Encoding.Unicode.GetBytes(value));
        }

        // A token whose body follows a two-byte length.
        public void Token(int type, Action<TdsWriter> body)
        {
            TdsWriter inner = new TdsWriter();
            body(inner);
            byte[] bytes = inner.ToArray();
            Byte(type);
            UShort(bytes.Length);
            Bytes(bytes);
        }

        public void EnvChange(int type, string newValue, string oldValue)
        {
            Token(0xE3, w => { w.Byte(type); w.ByteString(newValue); w.ByteString(oldValue); });
        }

        public void CollationChange()
        {
            Token(0xE3, w => { w.Byte(7); w.Byte(Collation.Length); w.Bytes(Collation); w.Byte(0); });
        }

        // LOGINACK for TDS 7.4 (SQL Server 2012), the version Mono's client asks for.
        public void LoginAck()
        {
            Token(0xAD, w =>
            {
                w.Byte(1);
                w.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
                w.ByteString("SQL Server stand-in");
                w.Bytes(new byte[] { 11, 0, 0, 1 });
            });
        }

        public void Error(int number, string message)
        {
            Token(0xAA, w =>
            {
                w.Int(number);
                w.Byte(1);
                w.Byte(16);
                w.UShortString(message);
                w.ByteString("SqlServerStandIn");
                w.ByteString("");
                w.Int(1);
            });
            Done(DoneError, 0, 0);
        }

        public void Done(int status, int command, long rowCount)
        {
            Byte(0xFD);
            UShort(status);
            UShort(command);
            Long(rowCount);
        }

        // PLP (partially length-prefixed) text, as nvarchar(max) and xml values are sent.
        public void PlpText(string value)
        {
            if (value == null)
            {
                Long(-1);
                return;
            }
            byte[] bytes = Encoding.Unicode.GetBytes(value);
            Long(bytes.Length);
            if (bytes.Length > 0)
            {
                Int(bytes.Length);
                Bytes(bytes);
            }
            Int(0);
        }
    }
}
