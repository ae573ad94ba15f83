/*
 * Contract for reading query results into DataTables and saving changed tables back, disposable so
 * implementations can release connections.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace CREAMMailInterop.DAO
{
    public interface IDataAccess : IDisposable
    {
        DataTable GetData(string SQL, Dictionary<string, object> parameters);

        DataTable GetData(string SQL);

        void SaveData(DataSet dataSet);

        void SaveData(DataTable dataTable, string tableName);
    }
}
