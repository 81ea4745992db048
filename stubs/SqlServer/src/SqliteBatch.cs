// A stand-in for SQL Server written for this project (not SQL Server): runs one SQL batch in
// SQLite and writes its answer: per result set COLMETADATA, ROWs and DONE, then a DONE with the
// rows the batch changed, or an ERROR with SQLite's message.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    public sealed class SqliteBatch
    {
        // The TDS column types answered: int, bigint, float, nvarchar(max), and xml for columns
        // declared XML (ExecuteXmlReader takes only an xml column).
        private enum ColumnType { Int, BigInt, Float, Text, Xml }

        private readonly SqliteConnection database;

        public SqliteBatch(SqliteConnection database)
        {
            this.database = database;
        }

        public void Run(string sql, TdsWriter answer)
        {
            TdsWriter results = new TdsWriter();
            try
            {
                long changesBefore = TotalChanges();
                using (SqliteCommand command = new SqliteCommand(sql, database))
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    do
                    {
                        if (reader.FieldCount > 0)
                        {
                            WriteResultSet(reader, results);
                        }
                    }
                    while (reader.NextResult());
                }
                results.Done(TdsWriter.DoneCount, 0, TotalChanges() - changesBefore);
                answer.Bytes(results.ToArray());
            }
            catch (Exception e)
            {
                answer.Bytes(results.ToArray());
                // Unlike SQL Server, which gives each error its own number, every failure here
                // answers error number 50000 with SQLite's message flattened to one line. Any
                // result sets written before the failure are sent first.
                answer.Error(50000, e.Message.Replace("\r", "").Replace('\n', ' '));
            }
        }

        private long TotalChanges()
        {
            using (SqliteCommand command = new SqliteCommand("SELECT total_changes()", database))
            {
                return (long)command.ExecuteScalar();
            }
        }

        // Reads the whole result set first, since the column types follow from its values.
        private static void WriteResultSet(SqliteDataReader reader, TdsWriter answer)
        {
            List<object[]> rows = new List<object[]>();
            while (reader.Read())
            {
                object[] row = new object[reader.FieldCount];
                for (int i = 0; i < row.Length; i++)
                {
                    row[i] = Value(reader, i);
                }
                rows.Add(row);
            }

            ColumnType[] types = new ColumnType[reader.FieldCount];
            answer.Byte(0x81);
            answer.UShort(types.Length);
            for (int i = 0; i < types.Length; i++)
            {
                // Unlike SQL Server, where a column's type comes from its declaration, here only a
                // column declared XML is fixed. Any other column takes the widest type its
                // non-null values need (Int < BigInt < Float < Text), so a column holding 5 and
                // 3000000000 answers bigint, and a column with no non-null value answers
                // nvarchar(max).
                types[i] = TypeOf(reader.GetDataTypeName(i), rows, i);
                answer.Int(0);
                answer.UShort(0x0001);
                answer.Bytes(TypeInfos[(int)types[i]]);
                answer.ByteString(reader.GetName(i));
            }

            foreach (object[] row in rows)
            {
                answer.Byte(0xD1);
                for (int i = 0; i < types.Length; i++)
                {
                    WriteValue(types[i], row[i], answer);
                }
            }
            answer.Done(TdsWriter.DoneMore | TdsWriter.DoneCount, TdsWriter.SelectCommand, rows.Count);
        }

        // Numbers as long or double, text and anything else as invariant text; null for NULL.
        private static object Value(SqliteDataReader reader, int i)
        {
            object value = reader.GetValue(i);
            if (value is DBNull)
            {
                return null;
            }
            if (value is float || value is double || value is decimal)
            {
                return reader.GetDouble(i);
            }
            if (value is long || value is int || value is short || value is byte || value is bool)
            {
                return Convert.ToInt64(value);
            }
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static ColumnType TypeOf(string declared, List<object[]> rows, int column)
        {
            if (string.Equals(declared, "XML", StringComparison.OrdinalIgnoreCase))
            {
                return ColumnType.Xml;
            }
            ColumnType? type = null;
            foreach (object[] row in rows)
            {
                object value = row[column];
                ColumnType next = value is long
                    ? ((long)value >= int.MinValue && (long)value <= int.MaxValue ? ColumnType.Int : ColumnType.BigInt)
                    : value is double ? ColumnType.Float : ColumnType.Text;
                if (value != null)
                {
                    type = type == null ? next : (ColumnType)Math.Max((int)type, (int)next);
                }
            }
            return type ?? ColumnType.Text;
        }

        // TYPE_INFO of each column type, in the order of ColumnType: INTN(4), INTN(8), FLTN(8),
        // NVARCHAR(max) with TdsWriter.Collation, XML without a schema.
        private static readonly byte[][] TypeInfos =
        {
            new byte[] { 0x26, 4 },
            new byte[] { 0x26, 8 },
            new byte[] { 0x6D, 8 },
            new byte[] { 0xE7, 0xFF, 0xFF, 0x09, 0x04, 0xD0, 0x00, 0x34 },
            new byte[] { 0xF1, 0 },
        };

        private static void WriteValue(ColumnType type, object value, TdsWriter answer)
        {
            if (type == ColumnType.Text || type == ColumnType.Xml)
            {
                answer.PlpText(value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture));
            }
            else if (value == null)
            {
                answer.Byte(0);
            }
            else if (type == ColumnType.Float)
            {
                answer.Byte(8);
                answer.Bytes(BitConverter.GetBytes(Convert.ToDouble(value)));
            }
            else
            {
                answer.Byte(type == ColumnType.Int ? 4 : 8);
                if (type == ColumnType.Int)
                {
                    answer.Int((int)(long)value);
                }
                else
                {
                    answer.Long((long)value);
                }
            }
        }
    }
}
