using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using DorsaVio.Functions;
using FenraTra.Functions;
using Xunit;

namespace MailClient.Tests
{
    /// <summary>
    /// SQL Server data access, on the SQL Server stand-in from stubs/ that the test starts
    /// on a free loopback port.
    /// </summary>
    public class DataProviderTests : IDisposable
    {
        private readonly Process _server;
        private readonly DataProvider _data;

        public DataProviderTests()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            string standIn = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SqlServerStandIn.exe");
            _server = Process.Start(new ProcessStartInfo("mono", "\"" + standIn + "\" " + port) { UseShellExecute = false, RedirectStandardOutput = true });
            _server.StandardOutput.ReadLine();
            _data = new DataProvider("Data Source=127.0.0.1," + port + ";User ID=sa;Password=stand-in;Pooling=false");
        }

        public void Dispose()
        {
            _server.Kill();
            _server.Dispose();
            foreach (string log in new[] { "_executeSQLStatement", "_executeSQLGOStatement", "getDataTable" })
            {
                File.Delete(Path.Combine(RunTime.__applicationLogFilePath, "DataProvider - " + log + ".txt"));
            }
        }

        [Fact]
        public void CreateInsertSelectCountAndTurn()
        {
            _data._executeSQLStatement("CREATE TABLE Contacts (ID int, Name nvarchar(100), Score float)");
            // The insert of two rows returns 2, the number of rows affected; 'Null' is plain text
            // in Name.
            Assert.Equal(2, _data._executeSQLStatement("INSERT INTO Contacts (ID, Name, Score) VALUES (1, 'Anna', 1.5), (2, 'Null', 2.25)"));
            // GO lines split the text into batches, matched here in upper and lower case.
            Assert.True(_data._executeSQLGOStatement("INSERT INTO Contacts (ID, Name) VALUES (3, 'Carla')\r\nGO\r\nINSERT INTO Contacts (ID, Name) VALUES (4, 'Anna-Lena')\r\ngo"));

            DataTable table = _data._getDataTable("SELECT ID, Name, Score FROM Contacts ORDER BY ID");
            Assert.Equal(4, table.Rows.Count);
            Assert.Equal("Anna", _data._getValueFromDataTable(table, 0, "Name"));
            Assert.Equal(2.25, table.Rows[1]["Score"]);
            Assert.Equal("", _data._getValueFromDataTable(table, 1, "name"));
            // Carla was inserted without Score, so its DBNull reads as an empty string, as does
            // the unknown column below.
            Assert.Equal("", _data._getValueFromDataTable(table, 2, "Score"));
            Assert.Equal("", _data._getValueFromDataTable(table, 0, "Missing"));
            Assert.Equal("Carla", _data._getValueFromDataTable("SELECT Name FROM Contacts WHERE ID = 3", 0, 0));

            DataTable joined = _data._getDataTable("SELECT a.ID, b.ID FROM Contacts a JOIN Contacts b ON b.ID = a.ID + 1 ORDER BY a.ID");
            Assert.Equal(3, joined.Rows.Count);
            Assert.Equal("2", joined.Rows[0][1].ToString());

            // Both Anna and Anna-Lena count, giving 2; with the extra condition ID > 1 only
            // Anna-Lena remains, giving 1.
            Assert.Equal(2, _data._getRowCount("Contacts", "Name", "Anna", null));
            Assert.Equal(1, _data._getRowCount("Contacts", "Name", "Anna", "ID > 1"));

            // Four records turn into 16 rows, with column names in column "." and values in "..";
            // the second row holds Name and Anna.
            DataTable turned = _data._turnDataTable(table, true);
            Assert.Equal(4 * 4, turned.Rows.Count);
            Assert.Equal("Name", turned.Rows[1]["."]);
            Assert.Equal("Anna", turned.Rows[1][".."]);
        }

        [Fact]
        public void FailingStatementGivesZeroAndIsLogged()
        {
            Assert.Equal(0, _data._executeSQLStatement("INSERT INTO Missing (ID) VALUES (1)"));
            Assert.Contains("INSERT INTO Missing (ID) VALUES (1)", File.ReadAllText(Path.Combine(RunTime.__applicationLogFilePath, "DataProvider - _executeSQLStatement.txt")));
            Assert.False(_data._executeSQLGOStatement("SELECT 1\nGO\nDROP TABLE Missing"));
            Assert.Null(_data._getDataTable("SELECT * FROM Missing"));
        }
    }
}
