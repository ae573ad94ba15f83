/*
 * Runs SQL against an OLE DB data source and writes DataTables back through data adapters, over
 * one connection kept for the object's lifetime. CheckConnection opens that connection lazily
 * before each read or save, and Dispose closes it, so every call must come before Dispose.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

namespace CREAMMailInterop.DAO
{
    class AccessDAO : IDataAccess
    {
        private OleDbConnection _connection;

        public AccessDAO(string connectionString)
        {
            _connection = new OleDbConnection(connectionString);
        }

        /// <summary>
        /// Opens only when the connection is not already open, so repeated calls reuse the same
        /// connection.
        /// </summary>
        private void CheckConnection()
        {
            if(_connection.State != ConnectionState.Open)
                _connection.Open();
        }

        public DataTable GetData(string SQL, Dictionary<string, object> parameters)
        {
            CheckConnection();
            var command = new OleDbCommand(SQL, _connection);
            // OLE DB binds parameters by position, so values must come out of the dictionary in
            // the same order as their placeholders in the SQL.
            foreach (var parameter in parameters)
            {
                command.Parameters.AddWithValue(parameter.Key, parameter.Value);
            }
            var adapter = new OleDbDataAdapter(command);
            var dataTable = new DataTable();
            adapter.Fill(dataTable);
            return dataTable;
        }

        public DataTable GetData(string SQL)
        {
            return GetData(SQL, new Dictionary<string, object>());
        }

        public void SaveData(DataSet dataSet)
        {
            foreach(DataTable dataTable in dataSet.Tables)
            {
                // Unnamed tables are skipped because the name is used as the target table.
                if(dataTable.TableName != string.Empty)
                    SaveData(dataTable, dataTable.TableName);
            }
        }

        public void SaveData(DataTable dataTable, string tableName)
        {
            CheckConnection();
            var adapter = new OleDbDataAdapter(AdapterCommandBuilder.BuildSelectCommand(dataTable, tableName), _connection);
            AdapterCommandBuilder.CreateUpdateCommands(adapter, tableName);
            // Update applies each row according to its RowState, and unchanged rows produce no
            // command.
            adapter.Update(dataTable);
        }

        public void Dispose()
        {
            _connection.Close();
            _connection.Dispose();
        }
    }
}
