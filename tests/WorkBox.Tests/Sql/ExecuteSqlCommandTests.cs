/*
 * Sends the ExecuteSqlCommand function through the box service once for each execute method and
 * checks the answer. Ask builds the parameter dictionary and points it at the class fixture's
 * database unless a test passes another connection string. The class is in the "Box service"
 * collection, so its tests do not run at the same time as the other service tests.
 */
using System;
using System.Collections.Generic;
using WorkBox.Tests.Box;
using Xunit;

namespace WorkBox.Tests.Sql
{
    // WBPudelkoFunctions.ExecuteSqlCommand through the box service (WCF), against the stand-in.
    [Collection("Box service")]
    public class ExecuteSqlCommandTests : IClassFixture<SqlStandInFixture>
    {
        private readonly SqlStandInFixture sql;

        public ExecuteSqlCommandTests(SqlStandInFixture sql)
        {
            this.sql = sql;
        }

        private object Ask(string method, string commandText, string commandType = "Text", string connectionString = null)
        {
            return BoxServiceTests.Ask("WBPudelkoFunctions.ExecuteSqlCommand", new Dictionary<object, object>
            {
                { "CommandText", commandText },
                { "CommandTimeout", "30" },
                { "CommandType", commandType },
                { "SqlCommandExecuteMethod", method },
                { "ConnectionString", connectionString ?? sql.ConnectionString },
            });
        }

        [Fact]
        public void ExecuteNonQueryReturnsTheRowsInserted()
        {
            // Both statements run as one command, and the answer is the affected-row count as a
            // string: 3 for the three inserted rows.
            Assert.Equal("3", Ask("ExecuteNonQuery", "CREATE TABLE items (id INTEGER, name TEXT); INSERT INTO items VALUES (1, 'a'), (2, 'b'), (3, 'c')"));
        }

        [Fact]
        public void ExecuteScalarReturnsTheFirstValue()
        {
            // Only the first column of the first row comes back: 6 * 7 gives 42, and 'other' is
            // dropped.
            Assert.Equal("42", Ask("ExecuteScalar", "SELECT 6 * 7, 'other'"));
        }

        [Fact]
        public void ExecuteReaderReturnsTheDataTableXml()
        {
            string xml = (string)Ask("ExecuteReader", "SELECT 1 AS id, 'one' AS name UNION ALL SELECT 2, 'two'");
            Assert.Contains("<name>one</name>", xml);
            Assert.Contains("<id>2</id>", xml);
        }

        [Fact]
        public void ExecuteXmlReaderReturnsTheXmlOfTheRow()
        {
            // Table names differ between tests because one fixture, and so one database, is shared
            // by the whole class.
            Assert.Equal("1", Ask("ExecuteNonQuery", "CREATE TABLE docs (body XML); INSERT INTO docs VALUES ('<doc id=\"1\">text</doc>')"));
            Assert.Equal("<doc id=\"1\">text</doc>", Ask("ExecuteXmlReader", "SELECT body FROM docs"));
        }

        [Fact]
        public void UnknownExecuteMethodReturnsNull()
        {
            Assert.Null(Ask("ExecuteEverything", "SELECT 1"));
        }

        [Fact]
        public void ConnectionThatCannotOpenReturnsNull()
        {
            // Nothing listens on ClosedPort, so opening fails within the five-second connect
            // timeout, and the answer is null rather than a thrown error.
            Assert.Null(Ask("ExecuteScalar", "SELECT 1", "Text", SqlStandInFixture.ConnectionStringFor(SqlStandInFixture.ClosedPort())));
        }

        [Fact]
        public void StoredProcedureCallReturnsNull()
        {
            Assert.Null(Ask("ExecuteScalar", "sp_who", "StoredProcedure"));
        }
    }
}
