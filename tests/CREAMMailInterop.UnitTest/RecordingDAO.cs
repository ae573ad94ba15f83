using System.Collections.Generic;
using System.Data;
using CREAMMailInterop.DAO;
using Xunit;

// WinForms under Mono: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CREAMMailInterop.UnitTest
{
    /// <summary>
    /// Reads through the Mock data layer and records what is handed to SaveData.
    /// </summary>
    class RecordingDAO : IDataAccess
    {
        /// <summary>
        /// Reads go to the Mock data. Saves are only captured, so the Mock data never changes
        /// between tests.
        /// </summary>
        private readonly IDataAccess _mock = DAOFactory.GetDAO(DataAccessLayers.Mock, string.Empty);

        public DataSet SavedDataSet { get; private set; }
        public DataTable SavedTable { get; private set; }
        public string SavedTableName { get; private set; }

        public DataTable GetData(string SQL, Dictionary<string, object> parameters)
        {
            return _mock.GetData(SQL, parameters);
        }

        public DataTable GetData(string SQL)
        {
            return _mock.GetData(SQL);
        }

        public void SaveData(DataSet dataSet)
        {
            // Only the last data set saved is kept.
            SavedDataSet = dataSet;
        }

        public void SaveData(DataTable dataTable, string tableName)
        {
            // Only the last table and name saved are kept.
            SavedTable = dataTable;
            SavedTableName = tableName;
        }

        public void Dispose()
        {
        }
    }
}
