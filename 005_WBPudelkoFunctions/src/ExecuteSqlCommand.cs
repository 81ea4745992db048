/*
 * Runs one SQL command described entirely by the parameters dictionary and returns its result as a
 * string, or null. Ask builds a SqlCommand from the CommandText, CommandTimeout and CommandType
 * entries and picks an execution style from the SqlCommandExecuteMethod entry. It then opens a new
 * connection from ConnectionString, runs the command and closes the connection. Failures choosing
 * the method, opening the connection or executing yield null; Start and Stop do nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Sysabex.Internal.WorkBox.WBWindowsService;
using System.Data.SqlClient;
using System.Data;
using System.Xml.Serialization;
using System.Xml;
using System.IO;
using Sysabex.WorkBox.Common;
using System.ComponentModel;

namespace WBPudelkoFunctions
{
    [DisplayName("Execute Sql Command")]
    [WBMailLogger(@"admin@company.example", Sysabex.WorkBox.Common.WBLogSource.WBPudelek, Sysabex.WorkBox.Common.WBLogLevel.Notice)]
    public class ExecuteSqlCommand : IWBPudelkoFunction
    {
        public void Start(Dictionary<object, object> parameters)
        {
        }

        public void Stop(Dictionary<object, object> parameters)
        {
        }

        public object Ask(Dictionary<object, object> parameters)
        {
            string result = null;

            SqlCommand Command = new SqlCommand();

            Command.CommandText = parameters["CommandText"].ToString();
            
            int timeout = 0;
            // A non-numeric value such as "abc" keeps the SqlCommand default timeout, while "60"
            // sets 60 seconds.
            if (int.TryParse(parameters["CommandTimeout"].ToString(), out timeout))
            {
                Command.CommandTimeout = timeout;
            }
            
            Command.CommandType = (CommandType)Enum.Parse(typeof(CommandType), parameters["CommandType"].ToString());

            SqlCommandExecuteMethod? method = null;

            // An unknown method name returns null before any connection is created.
            try
            {
                method = (SqlCommandExecuteMethod)Enum.Parse(typeof(SqlCommandExecuteMethod), parameters["SqlCommandExecuteMethod"].ToString());
            }
            catch
            {
                return result;
            }

            Command.Connection = new SqlConnection(parameters["ConnectionString"].ToString());

            // Open failures are ignored; the state check below then skips execution and null is
            // returned.
            try
            {
                Command.Connection.Open();
            }
            catch
            {
            }

            if (Command.Connection.State == System.Data.ConnectionState.Open)
            {
                try
                {
                    // method is always set once parsing succeeded; the fallback would be
                    // ExecuteNonQuery, the first enum member.
                    switch (method ?? default(SqlCommandExecuteMethod))
                    {
                        case SqlCommandExecuteMethod.ExecuteNonQuery:
                            {
                                // Gives the affected-row count as text, e.g. "3", or "-1" when the
                                // statement reports no count.
                                result = Command.ExecuteNonQuery().ToString();
                                break;
                            }
                        case SqlCommandExecuteMethod.ExecuteReader:
                            {
                                SqlDataAdapter adapter = new SqlDataAdapter(Command);
                                // The table is named because DataTable XML serialization rejects
                                // an unnamed table.
                                DataTable table = new DataTable("Table");

                                adapter.Fill(table);
                                XmlSerializer serializer = new XmlSerializer(typeof(DataTable));
                                StringWriter writer = new StringWriter();

                                serializer.Serialize(writer, table);
                                result = writer.ToString();
                                break;
                            }
                        case SqlCommandExecuteMethod.ExecuteScalar:
                            {
                                // A null scalar (no rows) makes ToString throw, leaving result
                                // null; DBNull gives an empty string.
                                result = Command.ExecuteScalar().ToString();
                                break;
                            }
                        case SqlCommandExecuteMethod.ExecuteXmlReader:
                            {
                                XmlReader reader = Command.ExecuteXmlReader();
                                StringBuilder builder = new StringBuilder();

                                // Read moves onto the first node; each ReadOuterXml consumes one
                                // top-level element, so several fragments are concatenated without
                                // a shared root.
                                reader.Read();    

                                while (reader.ReadState != System.Xml.ReadState.EndOfFile)
                                { 
                                    builder.Append(reader.ReadOuterXml());
                                }

                                result = builder.ToString();

                                break;
                            }
                    }
                }
                catch (Exception)
                {
                }

                // Runs after the catch, so an opened connection is closed even when execution
                // failed.
                Command.Connection.Close();
            }
            
            return result;
        }
    }
}
