/*
 * Runs SQL text against SQL Server with the connection string given to the constructor. Each
 * executing method opens its own SqlConnection, passes the text through _prepareSQLQuery, runs it
 * and closes the connection in finally, so no connection outlives a call. Query results are copied
 * into a DataTable by _convertDataReaderToDataTable. The remaining helpers read one cell as a
 * string, count matching rows, or turn a table into name/value rows. Errors are written through
 * ErrorHandling._writeToLogFile and turned into fallback returns such as 0, false, null or an
 * empty string.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows;
using DorsaVio.Functions;

namespace FenraTra.Functions
{
    public class DataProvider
    {
        /// <summary>
        /// Scratch slot for _getRowCount, which stores its query result here and sets it back to
        /// null before returning.
        /// </summary>
        public DataTable                    _dataTable;
        string                              ___sqlConnection;
        public string                       __sqlConnection { get => ___sqlConnection; set => ___sqlConnection = value; }



        //*********************************************************************************************
        //Inits
        //*********************************************************************************************
        public DataProvider(string sqlConnection)
        {
            // A null or blank connection string leaves __sqlConnection null.
            if (sqlConnection != null && sqlConnection.Trim() != "")
            {
                ___sqlConnection = sqlConnection;
            }
        }



        //*********************************************************************************************
        //Abrufen DATA
        //*********************************************************************************************
        public DataTable                    _convertDataReaderToDataTable(SqlDataReader reader, bool readOnly = true)
        {
            // Builds the columns from the reader's schema table, using each column's name and .NET
            // type, then copies every row by field position. A null reader gives an empty table,
            // and any exception gives null after logging. With readOnly, the default, the columns
            // refuse changes once rows are in the table.
            DataTable                       dataTable = new DataTable();

            try
            {
                if (reader != null)
                {
                    DataTable               schemaTable = reader.GetSchemaTable();

                    if (schemaTable != null)
                    {
                        for (int x = 0; x < schemaTable.Rows.Count; x++)
                        {
                            DataRow         dataRow = schemaTable.Rows[x];
                            string          columnName = dataRow["ColumnName"].ToString();

                            // A name that comes twice, e.g. from a join, gets the column's position
                            // appended, as the rows are filled by position
                            if (dataTable.Columns[columnName] != null)
                            {
                                // Two columns named Id at positions 0 and 3 become Id and Id3.
                                columnName += x.ToString();
                            }

                            if (dataTable.Columns[columnName] == null)
                            {
                                DataColumn  column = new DataColumn(columnName, (Type)dataRow["DataType"]);

                                column.ReadOnly = readOnly;
                                dataTable.Columns.Add(column);
                            }
                        }

                        while (reader.Read())
                        {
                            DataRow         dataRow = dataTable.NewRow();

                            for (int x = 0; x < reader.FieldCount; x++)
                            {
                                dataRow[x] = reader.GetValue(x);
                            }

                            dataTable.Rows.Add(dataRow);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                dataTable = null;

                ErrorHandling._writeToLogFile("DataProvider - _convertDataReaderToDataSet", ex.Message, null);
            }

            return dataTable;
        }


        public int                          _executeSQLStatement(string strSQLStatement)
        {
            // Returns the affected-row count from ExecuteNonQuery, -1 when the statement is null
            // or blank and nothing runs, and 0 after a logged exception, so 0 alone does not tell
            // success from failure.
            int                             value = -1;
            SqlConnection                   connection = null;

            try
            {
                if (strSQLStatement != null && strSQLStatement.Trim() != "")
                {
                    SqlCommand              command = new SqlCommand();


                    connection = new SqlConnection(__sqlConnection);
                    connection.Open();
                    command.Connection = connection;
                    command.CommandType = CommandType.Text;
                    command.CommandText = _prepareSQLQuery(strSQLStatement);
                    value = command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                ErrorHandling._writeToLogFile("DataProvider - _executeSQLStatement", strSQLStatement, ex);

                value = 0;
            }
            finally
            {
                if (connection != null)
                {
                    if (connection.State.ToString().ToLower() == "open")
                    {
                        connection.Close();
                    }
                }

                connection = null;
            }

            return value;
        }


        public bool                         _executeSQLGOStatement(string strSQLStatement)
        {
            // Runs a script of batches separated by lines that hold only GO, in any case, on one
            // connection. Each such line sends the lines gathered so far and empties the buffer,
            // and the appended GO makes the last batch run too, so "A\nGO\nB" runs "A\n" and then
            // "B\n". An exception stops the remaining batches, those already sent stay executed,
            // and false is returned.
            bool                            value = false;
            SqlConnection                   connection = null;

            string                          buffer = null;

            try
            {
                if (strSQLStatement != null && strSQLStatement.Trim() != "")
                {
                    SqlCommand              command = new SqlCommand();


                    connection = new SqlConnection(__sqlConnection);
                    connection.Open();
                    command.Connection = connection;
                    command.CommandType = CommandType.Text;

                    strSQLStatement += "\nGO";

                    // Splitting on both \n and \r with empty entries removed handles \r\n line
                    // ends without blank lines; a GO with an empty buffer, such as the second of
                    // two GO lines in a row, sends nothing.
                    foreach (string itemChunk in strSQLStatement.Split(new string[] { "\n", "\r" }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        if (itemChunk.ToUpperInvariant().Trim() == "GO" && !string.IsNullOrEmpty(buffer))
                        {
                            command.CommandText = _prepareSQLQuery(buffer);
                            command.ExecuteNonQuery();
                            buffer = string.Empty;
                        }
                        else if (itemChunk.ToUpperInvariant().Trim() != "GO")
                        {
                            buffer += itemChunk + "\n";
                        }
                    }

                    value = true;
                }
            }
            catch (Exception ex)
            {
                ErrorHandling._writeToLogFile("DataProvider - _executeSQLGOStatement", strSQLStatement, ex);

                value = false;
            }
            finally
            {
                if (connection != null)
                {
                    if (connection.State.ToString().ToLower() == "open")
                    {
                        connection.Close();
                    }
                }

                buffer = null;
                connection = null;
            }

            return value;
        }


        public DataTable                    _getDataTable(string strSQLStatement)
        {
            // Returns the whole result as a DataTable, or null for a blank statement or after a
            // logged error. The command timeout is set to the connection's timeout in seconds, and
            // the reader is read to the end inside the try, before finally closes the connection.
            SqlConnection                   connection = null;
            DataTable                       value = null;

            try
            {
                if (strSQLStatement != null && strSQLStatement.Trim() != "")
                {
                    connection = new SqlConnection(__sqlConnection);
                    connection.Open();

                    SqlCommand              command = new SqlCommand
                    {
                        Connection  = connection,
                        CommandType = CommandType.Text,
                        CommandTimeout = connection.ConnectionTimeout,
                        CommandText = _prepareSQLQuery(strSQLStatement)
                    };

                    value = _convertDataReaderToDataTable(command.ExecuteReader());
                }
            }
            catch (Exception ex)
            {
                ErrorHandling._writeToLogFile("DataProvider - getDataTable", strSQLStatement, ex);
            }
            finally
            {
                if (connection != null)
                {
                    if (connection.State.ToString().ToLower() == "open")
                    {
                        connection.Close();
                    }
                }

                connection = null;
            }

            return value;
        }

        string                              _prepareSQLQuery(string query)
        {
            // Plain replacement across the whole statement, string literals included: quoted Null,
            // NULL or null become bare nulls, and an empty slot or '' between two commas becomes
            // null, so "(1,,'x')" becomes "(1,null,'x')" and "(1,'',2)" becomes "(1,null,2)". A ''
            // next to a parenthesis, at the start or end of a list, is left as it is.
            query = query.Replace("'Null'"  , "NULL");
            query = query.Replace("'NULL'"  , "NULL");
            query = query.Replace("'null'"  , "null");

            query = query.Replace(",,"      , ",null,");
            query = query.Replace(", ,"     , ",null,");
            query = query.Replace(",'',"    , ",null,");
            query = query.Replace(", '',"   , ",null,");
            query = query.Replace(",'' ,"   , ",null,");
            query = query.Replace(", '' ,"  , ",null,");

            return query;
        }


        public string                       _getValueFromDataTable(DataTable dataTable, int row, string columnName)
        {
            // Reads one cell by row index and column name as a string. A null table, an empty
            // name, a missing column or DBNull give "" without logging. Other failures give ""
            // after logging, so "" stands both for an empty value and for a missing one.
            string                          value = "";

            try
            {
                columnName  = columnName.ToLower();

                if (dataTable == null || columnName == "")
                {
                    value = "";
                }
                else if (dataTable.Rows.Count <= 0 || dataTable.Rows.Count < row)
                {
                    value = "";
                }
                else if (dataTable.Rows[row].ItemArray.Length < 0 || dataTable.Columns.IndexOf(columnName) < 0)
                {
                    value = "";
                }
                else if (dataTable.Rows[row].ItemArray[dataTable.Columns.IndexOf(columnName)] == DBNull.Value)
                {
                    value = "";
                }
                else
                {
                    value = dataTable.Rows[row].ItemArray[dataTable.Columns.IndexOf(columnName)].ToString();
                }
            }
            catch (Exception ex)
            {
                ErrorHandling._writeToLogFile("DataProvider - getValueFromDataSet", "", ex);

                value = "";
            }

            return value;
        }


        public string                       _getValueFromDataTable(string strSQLStatement, int row, int column)
        {
            // Runs the query through _getDataTable and reads the cell by position. A negative row
            // or column, or a blank statement, gives "" without running anything; a null table
            // from a failed query throws here and also ends as a logged "".
            string                          value = "";
            DataTable                       dataTable;

            try
            {
                if (strSQLStatement != null && strSQLStatement.Trim() != "" && row > -1 && column > -1)
                {
                    dataTable = _getDataTable(_prepareSQLQuery(strSQLStatement));


                    if (dataTable.Rows.Count <= 0 || dataTable.Rows.Count < row)
                    {
                        value = "";
                    }
                    else if (dataTable.Rows[row].ItemArray.Length < 0)
                    {
                        value = "";
                    }
                    else if (dataTable.Rows[row].ItemArray[column] == DBNull.Value)
                    {
                        value = "";
                    }
                    else
                    {
                        value = dataTable.Rows[row].ItemArray[column].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHandling._writeToLogFile("DataProvider - getValueFromDataTable", strSQLStatement, ex);

                value = "";
            }

            return value;
        }


        public int                          _getRowCount(string tableName, string columnName, string value, string additionalWhere)
        {
            // Counts rows whose column, converted to varchar of the value's length, equals the
            // value with single quotes doubled: for the value ab'c the condition is
            // CONVERT(varchar(4), column) = 'ab''c'. The conversion cuts longer stored values to
            // that length, so a stored value starting with those four characters also counts.
            // tableName, columnName and additionalWhere go into the text unchanged. A failed
            // query, or a Counter cell that does not convert, gives 0.
            int                             rowCount = 0;
            string                          query = null;

            try
            {
                query = "SELECT COUNT(" + columnName + ") AS Counter"
                            + " FROM " + tableName
                            + " WHERE ("    + "CONVERT(varchar(" + value.Length.ToString() + "), " + columnName + ") = '" + value.Replace("'", "''") + "'" + ")";

                if (!string.IsNullOrEmpty(additionalWhere))
                {
                    query += " AND (" + additionalWhere + ")";
                }

                _dataTable = _getDataTable(query);

                if (_dataTable != null)
                {
                    rowCount = Convert.ToInt32(_getValueFromDataTable(_dataTable, 0, "Counter"));
                    _dataTable = null;
                }
            }
            catch (Exception ex)
            {
                rowCount = 0;

                ErrorHandling._writeToLogFile("DataProvider - _getRowCount", query, ex);
            }
            finally
            {
                query = null;
                _dataTable = null;
            }

            return rowCount;
        }


        public DataTable                    _turnDataTable(DataTable dataTable, bool addEmptyRowAfterEveryRow = false)
        {
            // Turns each source row into one output row per column, with the column name under "."
            // and the value as text under "..". Two rows of three columns give six rows, or eight
            // with addEmptyRowAfterEveryRow, which adds a blank row after each source row. On an
            // exception, such as a null table, the input table is returned instead.
            DataTable                       newTable;
            DataColumn                      dataColumn;
            DataRow                         dataRow;

            try
            {
                newTable = new DataTable();

                dataColumn = new DataColumn
                {
                    ColumnName = "."
                };
                newTable.Columns.Add(dataColumn);

                dataColumn = new DataColumn
                {
                    ColumnName = ".."
                };
                newTable.Columns.Add(dataColumn);

                for (int x = 0; x < dataTable.Rows.Count; x++)
                {
                    for (int f = 0; f < dataTable.Columns.Count; f++)
                    {
                        dataRow = newTable.NewRow();
                        dataRow[0] = dataTable.Columns[f].ColumnName;
                        dataRow[1] = dataTable.Rows[x].ItemArray[f].ToString();

                        newTable.Rows.Add(dataRow);
                    }

                    if (addEmptyRowAfterEveryRow == true)
                    {
                        newTable.Rows.Add(newTable.NewRow());
                    }
                }
            }
            catch
            {
                newTable = dataTable;
            }
            finally
            {
                dataColumn = null;
                dataRow = null;
            }

            return newTable;
        }
    }
}
