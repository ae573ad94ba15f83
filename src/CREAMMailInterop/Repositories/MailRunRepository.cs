/*
 * Reads and deletes stored bulk mail runs through the data access object. GetMailRun issues one
 * query per run table and one recipient query per message, and builds the rows into a
 * MailRunDetails. ClearRunData loads every row for the run from the five tables into one DataSet,
 * marks them all deleted and passes the set to SaveData in a single call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CREAMMailInterop.DAO;
using CREAMMailInterop.DAO.Queries;
using System.Runtime.CompilerServices;
using CREAMMailInterop.Models.MailRun;

[assembly: InternalsVisibleTo("CREAMMailInterop.UnitTest")]
namespace CREAMMailInterop.Repositories
{
    class MailRunRepository : BaseRepository
    {
        internal MailRunRepository(IDataAccess dao)
            : base(dao)
        {
        }

        /// <summary>
        /// Rows[0] throws when no run row matches. BodyFormat is parsed with Enum.Parse, so its
        /// stored text must be a member name or number of EMail.BodyFormats.
        /// </summary>
        internal MailRunDetails GetMailRun(int runId)
        {
            DataTable retVal = _dao.GetData(BulkMailRunQueries.GetRunDetails(), GetRunIdParameters(runId));
            DataRow row = retVal.Rows[0];

            var runDetails = new MailRunDetails(runId, row["Username"].ToString(),
                row["Subject"].ToString(),(MailClient.Messaging.Messages.EMail.BodyFormats) 
                Enum.Parse(typeof(MailClient.Messaging.Messages.EMail.BodyFormats), row["BodyFormat"].ToString()));

            retVal = _dao.GetData(BulkMailRunQueries.GetAttachments(), GetRunIdParameters(runId));
            foreach (DataRow attRow in retVal.Rows)
            {
                // Field<string> returns null for a database null, so attachment and resource file
                // names can be null.
                runDetails.Attachments.Add(attRow.Field<string>("Filename"));
            }

            retVal = _dao.GetData(BulkMailRunQueries.GetEmbeddedResources(), GetRunIdParameters(runId));
            foreach (DataRow resRow in retVal.Rows)
            {
                // Dictionary.Add throws if a ResourceID repeats within a run.
                runDetails.Resources.Add(resRow.Field<string>("ResourceID"),
                    resRow.Field<string>("Filename"));
            }

            retVal = _dao.GetData(BulkMailRunQueries.GetMessages(), GetRunIdParameters(runDetails.RunID));

            foreach (DataRow msgRow in retVal.Rows)
            {
                var parameters = new Dictionary<string, object>();
                // The message ID is read as text and then parsed, so the column can be of any type
                // whose text is an integer.
                parameters.Add("@MessageID", int.Parse(msgRow["ID"].ToString()));
                DataTable addresses = _dao.GetData(BulkMailRunQueries.GetToAddresses(), parameters);
                
                var recipients = new List<string>();
                foreach (DataRow addRow in addresses.Rows)
                {
                    recipients.Add(addRow.Field<string>("ToAddress"));
                }

                // Recipients are not filtered here; empty and comma-containing addresses are
                // dropped later, when LoadMessages fills the mail manager.
                runDetails.Messages.Add(new MessageDetail(msgRow.Field<string>("Body"), recipients));
            }

            return runDetails;
        }

        private Dictionary<string, object> GetRunIdParameters(int runId)
        {
            return new Dictionary<string, object>() { { "@RunID", runId } };
        }

        private KeyValuePair<string, string> CreateResourceKeyValuePair(DataRow row)
        {
            return new KeyValuePair<string, string>(row.Field<string>("ResourceID"), row.Field<string>("Filename"));
        }

        public void ClearRunData(int runId)
        {

            DataTable runTable = _dao.GetData(BulkMailRunQueries.GetRunDetails(), GetRunIdParameters(runId));
            // Each table is named after its database table before it is added to the DataSet
            // passed to SaveData.
            runTable.TableName = BulkMailRunQueries.BulkMailRunTableName;

            DataTable attTable = _dao.GetData(BulkMailRunQueries.GetAttachments(), GetRunIdParameters(runId));
            attTable.TableName = BulkMailRunQueries.AttachmentsTableName;

            DataTable resTable = _dao.GetData(BulkMailRunQueries.GetEmbeddedResources(), GetRunIdParameters(runId));
            resTable.TableName = BulkMailRunQueries.EmbeddedResourcesTableName;

            DataTable msgTable = _dao.GetData(BulkMailRunQueries.GetMessages(), GetRunIdParameters(runId));
            msgTable.TableName = BulkMailRunQueries.MessagesTableName;

            // GetAllRecipients filters the address table by RunID, so it selects the recipients of
            // every message in the run.
            DataTable addTable = _dao.GetData(BulkMailRunQueries.GetAllRecipients(), GetRunIdParameters(runId));
            addTable.TableName = BulkMailRunQueries.ToAddressesTableName;

            DataSet updatedData = new DataSet();
            updatedData.Tables.Add(runTable);
            updatedData.Tables.Add(attTable);
            updatedData.Tables.Add(resTable);
            updatedData.Tables.Add(msgTable);
            updatedData.Tables.Add(addTable);

            // Rows are marked deleted only after all tables are added, and SaveData receives every
            // table in one call.
            MarkAllTableRowsDeleted(updatedData);

            _dao.SaveData(updatedData);
        }

        /// <summary>
        /// For rows in the Unchanged state, Delete only sets the state to Deleted, so the rows stay
        /// in their tables with their original values.
        /// </summary>
        private static void MarkAllTableRowsDeleted(DataSet ds)
        {
            foreach (DataTable dt in ds.Tables)
            {
                foreach (DataRow row in dt.Rows)
                    row.Delete();
            }
        }
    }
}
