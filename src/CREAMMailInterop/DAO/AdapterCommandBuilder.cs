/*
 * Generates INSERT, UPDATE and DELETE commands for an OleDbDataAdapter from the text of its
 * SelectCommand and the schema that command returns. CreateUpdateCommands builds a short-lived
 * instance. UpdateSchema reads the schema, ExtractInfo parses the column list and table name into
 * two field lists, the Get*Command methods turn those lists into SQL, and the Add*Parameters
 * methods add one parameter per column, typed from the schema. The generated commands reuse the
 * select command's connection and transaction, so that connection must be open for the schema
 * read. BuildSelectCommand produces a SELECT in the bracketed form that ExtractInfo parses.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Text;
using System.Windows.Forms;

namespace CREAMMailInterop.DAO
{
    /// <summary>
    /// An instance holds state for a single UpdateSchema call; Dispose nulls its lists, so it
    /// cannot be reused afterwards.
    /// </summary>
    internal class AdapterCommandBuilder : IDisposable
    {
        /// <summary>
        /// An empty table name does no harm when the select parses, because ExtractInfo replaces it
        /// with the name after FROM.
        /// </summary>
        public static void CreateUpdateCommands(OleDbDataAdapter adapter)
        {
            CreateUpdateCommands(adapter, string.Empty);
        }

        /// <summary>
        /// Replaces the adapter's InsertCommand, UpdateCommand and DeleteCommand; the builder is
        /// disposed as soon as they are set.
        /// </summary>
        public static void CreateUpdateCommands(OleDbDataAdapter adapter, string tablename)
        {
            using (AdapterCommandBuilder commandBuilder = new AdapterCommandBuilder(adapter, tablename))
            {
                commandBuilder.UpdateSchema();
            }//End Using Statement
        }

        private OleDbDataAdapter _dataAdapter;
        private string _tableName;
        /// <summary>
        /// Non-key columns in select order; they become the INSERT columns and the UPDATE SET list.
        /// </summary>
        private List<string> _fieldNames = new List<string>();
        /// <summary>
        /// Key columns in select order (only "ID" and "RunID"); they form the WHERE clauses of
        /// UPDATE and DELETE.
        /// </summary>
        private List<string> _keyFieldNames = new List<string>();

        public AdapterCommandBuilder(OleDbDataAdapter adapter, string tablename)
        {
            _dataAdapter = adapter;
            _tableName = tablename;
        }

        protected void UpdateSchema()
        {            
            DataTable schemaTable;

            // SchemaOnly returns column metadata without reading rows, so this works on an empty
            // table.
            using (OleDbDataReader reader = _dataAdapter.SelectCommand.ExecuteReader(CommandBehavior.SchemaOnly))
            {
                schemaTable = reader.GetSchemaTable();
            }//End Using Statement            
                        
            // Keying the schema rows by ColumnName lets the Add*Parameters methods find each
            // field's ProviderType and ColumnSize with Rows.Find.
            schemaTable.PrimaryKey = new DataColumn[] { schemaTable.Columns["ColumnName"] };
            // This must run before the Get*Command calls below, which read the field lists and
            // table name it fills.
            ExtractInfo(_dataAdapter.SelectCommand.CommandText);

            OleDbConnection connection = _dataAdapter.SelectCommand.Connection;
            OleDbTransaction transaction = _dataAdapter.SelectCommand.Transaction;

            // Insert command only for new records.
            _dataAdapter.InsertCommand = new OleDbCommand(GetInsertCommand(), connection, transaction);
            // Parameters are added in the same order as their names appear in the statement,
            // because OLE DB binds them by position.
            AddInsertParameters(_dataAdapter.InsertCommand, schemaTable);

            // This command will be used for UPDATE statements only.
            _dataAdapter.UpdateCommand = new OleDbCommand(GetUpdateCommand(), connection, transaction);
            // The SET parameters come first and the @Original_ key parameters last, matching the
            // text from GetUpdateCommand.
            AddUpdateParameters(_dataAdapter.UpdateCommand, schemaTable);

            // This command will be used for DELETE statements only.
            _dataAdapter.DeleteCommand = new OleDbCommand(GetDeleteCommand(), connection, transaction);
            AddDeleteParameters(_dataAdapter.DeleteCommand, schemaTable);
        }

        private void AddFieldName(string fieldName)
        {
            // The match is exact and case-sensitive, so a column written as "Id" or "RUNID" is
            // treated as an ordinary field.
            if (fieldName == "ID" ||
                fieldName == "RunID")
            {
                _keyFieldNames.Add(fieldName);
            }
            else
            {
                _fieldNames.Add(fieldName);
            }
        }

        /// <summary>
        /// Example: "SELECT [ID], [Subject] FROM [BulkMailRun]" loses its first 7 characters. The
        /// text before " FROM " splits on commas into "[ID]" and " [Subject]", which clean to "ID"
        /// (key) and "Subject" (field), and the table name becomes "BulkMailRun".
        /// </summary>
        private void ExtractInfo(string selectCommand)
        {
            try
            {
                _fieldNames.Clear();
                _keyFieldNames.Clear();

                // The check is case-sensitive and needs the trailing space; any other form only
                // shows a message box and leaves both lists empty.
                if (selectCommand.StartsWith("SELECT "))
                {
                    selectCommand = selectCommand.Substring(7);

                    string fieldList = selectCommand.Substring(0, selectCommand.IndexOf(" FROM "));
                    string[] fieldnames = fieldList.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

                    for (int x = 0; x < fieldnames.Length; x++)
                    {
                        AddFieldName(fieldnames[x].Replace("[", "").Replace("]", "").Trim());
                    }
                    
                    // Everything after the first " FROM ", with brackets removed, becomes the
                    // table name and overwrites the one given to the constructor.
                    _tableName = selectCommand.Substring(selectCommand.IndexOf(" FROM ") + 6).Replace("[", "").Replace("]", "");
                }
                else
                {
                    MessageBox.Show("Invalid/Un-Supported SQL Statement" + Environment.NewLine + selectCommand);
                }//End If/Else
            }
            catch
            {
                // An exception during parsing, such as Substring failing when IndexOf returns -1
                // because " FROM " is absent, is reported the same way; the lists keep whatever
                // was added before it.
                MessageBox.Show("Invalid/Un-Supported SQL Statement" + Environment.NewLine + selectCommand);
            }//End Try/Catch
        }

        private string GetInsertCommand()
        {
            StringBuilder builder = new StringBuilder("INSERT INTO [");
            builder.Append(_tableName).Append("] (");

            // Append Columns
            bool first = true;
            foreach (string fieldName in _fieldNames)
            {
                if (first)
                {
                    first = false;
                }
                else
                {
                    builder.Append(", ");
                }//End If/Else
                builder.Append("[").Append(fieldName).Append("]");
            }//End Foreach            
            builder.Append(") VALUES (");

            // Append Parameters
            first = true;
            foreach (string fieldName in _fieldNames)
            {
                if (first)
                {
                    first = false;
                }
                else
                {
                    builder.Append(", ");
                }//End If/Else
                builder.Append("@").Append(fieldName);
            }//End Foreach
            builder.Append(")");
            
            return builder.ToString();
        }

        private string GetUpdateCommand()
        {
            StringBuilder builder = new StringBuilder("UPDATE [" + _tableName + "] SET ");

            // Append Columns
            bool first = true;

            StringBuilder param_builder = new StringBuilder();
            foreach (string fieldName in _fieldNames)
            {
                if (first)
                {
                    first = false;
                }
                else
                {
                    param_builder.Append(", ");
                }//End If/Else

                param_builder.Append(ColumnParameterPair(fieldName));
            }//End Foreach

            // When every selected column is a key there is nothing to SET, so the command text is
            // empty.
            if (param_builder.ToString() == string.Empty) return string.Empty;

            builder.Append(param_builder.ToString()).Append(" WHERE ");
            // Append Parameters
            first = true;
            foreach (string fieldName in _keyFieldNames)
            {
                if (first)
                {
                    first = false;
                }
                else
                {
                    builder.Append(" AND ");
                }//End If/Else

                builder.Append(ColumnOriginalParameterPair(fieldName));
            }//End Foreach
            
            return builder.ToString();
        }

        private string GetDeleteCommand()
        {
            StringBuilder builder = new StringBuilder("DELETE * FROM [" + _tableName + "]");
            if (_keyFieldNames.Count != 0) builder.Append(" WHERE ");

            bool first = true;
            foreach (string entry in _keyFieldNames)
            {
                if (first)
                {
                    first = false;
                }
                else
                {
                    builder.Append(" AND ");
                }//End If/Else

                builder.Append(ColumnOriginalParameterPair(entry));
            }//End Foreach            

            return builder.ToString();
        }

        private string ColumnParameterPair(string columnName)
        {
            return "[" + columnName + "]=@" + columnName;
        }

        private string ColumnOriginalParameterPair(string columnName)
        {
            return "[" + columnName + "]=@Original_" + columnName;
        }

        private void AddInsertParameters(OleDbCommand command, DataTable schemaTable)
        {
            DataRow row;
            foreach (string entry in _fieldNames)
            {
                row = schemaTable.Rows.Find(entry);
                // The last argument is the source column, which the adapter uses to copy the row's
                // value into the parameter when it runs the command.
                command.Parameters.Add("@" + entry, (OleDbType)row["ProviderType"], (int)row["ColumnSize"], entry);
            }//End Foreach
        }

        private void AddUpdateParameters(OleDbCommand command, DataTable schemaTable)
        {
            DataRow row;
            
            foreach (string fieldName in _fieldNames)
            {
                row = schemaTable.Rows.Find(fieldName);
                command.Parameters.Add("@" + fieldName, 
                    (OleDbType)row["ProviderType"], 
                    (int)row["ColumnSize"], 
                    fieldName);
            }//End Foreach            
            
            // Key parameters are bound to the same source columns as the names without the
            // Original_ prefix.
            foreach (string fieldName in _keyFieldNames)
            {
                row = schemaTable.Rows.Find(fieldName);
                command.Parameters.Add("@Original_" + fieldName, 
                    (OleDbType)row["ProviderType"], 
                    (int)row["ColumnSize"], 
                    fieldName);
            }//End Foreach            
        }

        private void AddDeleteParameters(OleDbCommand command, DataTable schemaTable)
        {
            DataRow row;            
            foreach (string entry in _keyFieldNames)
            {
                row = schemaTable.Rows.Find(entry);
                command.Parameters.Add("@Original_" + entry, (OleDbType)row["ProviderType"], (int)row["ColumnSize"], entry);
            }//End Foreach            
        }

        /// <summary>
        /// Example: a table with columns ID and Subject and the name T gives "SELECT [ID],
        /// [Subject] FROM [T]"; a table with no columns gives "SELECT  FROM [T]".
        /// </summary>
        public static string BuildSelectCommand(DataTable dataTable, string tableName)
        {
            StringBuilder builder = new StringBuilder("SELECT ");
            bool first = true;

            foreach (DataColumn column in dataTable.Columns)
            {
                if (first)
                {
                    first = false;
                }
                else
                {
                    builder.Append(", ");
                }//End If/Else

                builder.Append("[").Append(column.ColumnName).Append("]");
            }//End Foreach

            builder.Append(" FROM [").Append(tableName).Append("]");
            
            return builder.ToString();
        }

        public void Dispose()
        {
            _fieldNames = null;
            _keyFieldNames = null;
        }
    }
}
