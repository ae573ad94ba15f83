/*
 * Stands in for a database by returning hand-built DataTables for the known settings and bulk mail
 * run queries, and doing nothing on save or dispose. GetData registers each known query string
 * with a freshly built table, passes the incoming SQL to Switch, and uses an empty table as the
 * default. The mock rows are linked: run ID 12345 appears in every run-related table, message ID 1
 * ties the recipient row to the messages, and resource ID monkey3 matches the cid reference in
 * each message body.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CREAMMailInterop.Common;
using CREAMMailInterop.DAO.Queries;

namespace CREAMMailInterop.DAO
{
    class MockDAO : IDataAccess
    {
        public MockDAO(string connectionString)
        {
        }

        /// <summary>
        /// The parameters are ignored, so the result depends only on the SQL string. All six tables
        /// are built on every call, whatever query was asked for.
        /// </summary>
        public DataTable GetData(string SQL, Dictionary<string, object> parameters)
        {
            using(var switcher = new VariableCase<string, DataTable>())
            {
                // SQL that matches no registered case gets this empty table, which has no columns.
                switcher.SetDefault(new DataTable());
                switcher.AddCase(SettingsQueries.GetSettings(), GetMockSettingsData());
                switcher.AddCase(BulkMailRunQueries.GetRunDetails(), GetMockBulkMailRunData());
                switcher.AddCase(BulkMailRunQueries.GetAttachments(), GetMockAttachmentsData());
                switcher.AddCase(BulkMailRunQueries.GetEmbeddedResources(), GetMockResourcesData());
                switcher.AddCase(BulkMailRunQueries.GetMessages(), GetMockMessagesData());
                switcher.AddCase(BulkMailRunQueries.GetToAddresses(), GetMockToAddressesData());
                // Hand the table back as a data adapter's Fill leaves it
                var mockDataTable = switcher.Switch(SQL);
                // Rows go from Added to Unchanged, so a caller that edits a returned row and then
                // saves it sees a Modified row, not an insert.
                mockDataTable.AcceptChanges();
                return mockDataTable;
            }
        }

        public DataTable GetData(string SQL)
        {
            return GetData(SQL, new Dictionary<string, object>());
        }

        #region Settings Test Data

        /// <summary>
        /// Values are shaped for SettingsRepository.CreateSettings: DeliveryMethod must be a
        /// MailClients member name for Enum.Parse, EnableSSL 0 reads as false, and BatchSize 0 and
        /// Port 990 fit the short columns.
        /// </summary>
        private DataTable GetMockSettingsData()
        {
            var mockDataTable = CreateMockSettingsDataTable();

            var mockRow = mockDataTable.NewRow();
            mockRow["ID"] = 1;
            mockRow["FromAddress"] = "test.user@mail.example";
            mockRow["FromAddressDisplayName"] = "Test User (Home)";
            mockRow["BatchSize"] = 0;
            mockRow["DeliveryMethod"] = "PickUpDirectory";
            mockRow["SMTPAccount"] = "mail.btinternet.com";
            mockRow["SMTPUserName"] = "test.user";
            mockRow["SMTPPassword"] = "<password>";
            mockRow["EnableSSL"] = 0;
            mockRow["Exchange"] = "//exchange/";
            mockRow["Port"] = 990;
            // Resolved against the current directory at the time of the call, so the path changes
            // if the process's working directory changes.
            mockRow["PickUpDirectory"] = System.IO.Path.Combine(System.Environment.CurrentDirectory, "test");
            mockDataTable.Rows.Add(mockRow);

            return mockDataTable;
        }

        /// <summary>
        /// Column types must match the Field&lt;T&gt; reads in SettingsRepository.CreateSettings,
        /// where ID is read as int and BatchSize, EnableSSL and Port as short; Field&lt;T&gt;
        /// throws InvalidCastException if a stored value's type differs.
        /// </summary>
        private DataTable CreateMockSettingsDataTable()
        {
            return new DataTable(SettingsQueries.SettingsTableName)
                       {
                           Columns =
                               {
                                   {"ID", typeof (int)},
                                   {"FromAddress", typeof (string)},
                                   {"FromAddressDisplayName", typeof (string)},
                                   {"BatchSize", typeof (short)},
                                   {"DeliveryMethod", typeof (string)},
                                   {"SMTPAccount", typeof (string)},
                                   {"SMTPUserName", typeof (string)},
                                   {"SMTPPassword", typeof (string)},
                                   {"EnableSSL", typeof (short)},
                                   {"Exchange", typeof (string)},
                                   {"Port", typeof (short)},
                                   {"PickUpDirectory", typeof (string)}
                               }
                       };
        }

        #endregion

        #region Bulk Mail Run Test Data

        private DataTable CreateMockBulkMailRunDataTable()
        {
            return new DataTable(BulkMailRunQueries.BulkMailRunTableName)
            {
                Columns =
                               {
                                   {"RunID", typeof (long)},
                                   {"UserName", typeof (string)},
                                   {"Subject", typeof (string)},
                                   {"BodyFormat", typeof (string)}
                               }
            };
        }

        /// <summary>
        /// A single run row, where BodyFormat holds the enum member name as text, here HTML.
        /// </summary>
        private DataTable GetMockBulkMailRunData()
        {
            var mockDataTable = CreateMockBulkMailRunDataTable();

            var mockRow = mockDataTable.NewRow();
            mockRow["RunID"] = 12345;
            mockRow["UserName"] = "System";
            mockRow["Subject"] = "Test Mail Run";
            mockRow["BodyFormat"] = MailClient.Messaging.Messages.EMail.BodyFormats.HTML.ToString();
            mockDataTable.Rows.Add(mockRow);

            return mockDataTable;
        }

        private DataTable CreateMockAttachmentsDataTable()
        {
            return new DataTable(BulkMailRunQueries.AttachmentsTableName)
            {
                Columns =
                               {
                                   {"ID", typeof (short)},
                                   {"RunID", typeof (short)},
                                   {"Filename", typeof (string)}
                               }
            };
        }

        private DataTable GetMockAttachmentsData()
        {
            var mockDataTable = CreateMockAttachmentsDataTable();

            var mockRow = mockDataTable.NewRow();
            mockRow["ID"] = 1;
            // 12345 fits the short RunID column, whose largest value is 32767, and the row
            // converts the int on assignment.
            mockRow["RunID"] = 12345;
            // The attachment and the embedded resource both point at the same file in the current
            // directory.
            mockRow["Filename"] = System.IO.Path.Combine(System.Environment.CurrentDirectory, "monkey3.gif");
            mockDataTable.Rows.Add(mockRow);

            return mockDataTable;
        }

        private DataTable CreateMockResourcesDataTable()
        {
            return new DataTable(BulkMailRunQueries.EmbeddedResourcesTableName)
            {
                Columns =
                               {
                                   {"ID", typeof (short)},
                                   {"RunID", typeof (short)},
                                   {"ResourceID", typeof (string)},
                                   {"Filename", typeof (string)}
                               }
            };
        }

        private DataTable GetMockResourcesData()
        {
            var mockDataTable = CreateMockResourcesDataTable();

            var mockRow = mockDataTable.NewRow();
            mockRow["ID"] = 1;
            mockRow["RunID"] = 12345;
            // Must equal the cid:monkey3 reference in the mock message body, which links the image
            // to this resource.
            mockRow["ResourceID"] = "monkey3";
            mockRow["Filename"] = System.IO.Path.Combine(System.Environment.CurrentDirectory, "monkey3.gif");
            mockDataTable.Rows.Add(mockRow);

            return mockDataTable;
        }

        /// <summary>
        /// Message rows carry only ID, RunID and Body, and recipients are kept in the separate
        /// to-addresses table keyed by MessageID.
        /// </summary>
        private DataTable CreateMockMessagesDataTable()
        {
            return new DataTable(BulkMailRunQueries.MessagesTableName)
            {
                Columns =
                               {
                                   {"ID", typeof (short)},
                                   {"RunID", typeof (short)},
                                   {"Body", typeof (string)}
                               }
            };
        }

        /// <summary>
        /// Builds 100 rows with identical values, so a run has many messages to work through. They
        /// all share ID 1, which the single recipient row's MessageID points to.
        /// </summary>
        private DataTable GetMockMessagesData()
        {
            var mockDataTable = CreateMockMessagesDataTable();

            for (int i = 0; i < 100; i++)
            {
                var mockRow = mockDataTable.NewRow();
                mockRow["ID"] = 1;
                mockRow["RunID"] = 12345;
                mockRow["Body"] =
                    @"<HTML><BODY><A HREF=""http://www.vendor.example"" TARGET=""_blank""><IMG BORDER=""0"" SRC=""cid:monkey3"" ALIGN=""centre"" ALT=""Monkey Magic""></BR>It's a Monkey :)</A></BODY></HTML>";
                mockDataTable.Rows.Add(mockRow);
            }
            return mockDataTable;
        }

        private DataTable CreateMockToAddressesDataTable()
        {
            return new DataTable(BulkMailRunQueries.ToAddressesTableName)
            {
                Columns =
                               {
                                   {"ID", typeof (short)},
                                   {"MessageID", typeof (short)},
                                   {"ToAddress", typeof (string)}
                               }
            };
        }

        /// <summary>
        /// One recipient, linked to the messages through MessageID 1.
        /// </summary>
        private DataTable GetMockToAddressesData()
        {
            var mockDataTable = CreateMockToAddressesDataTable();

            var mockRow = mockDataTable.NewRow();
            mockRow["ID"] = 1;
            mockRow["MessageID"] = 1;
            mockRow["ToAddress"] = "test.user@mail.example";
            mockDataTable.Rows.Add(mockRow);

            return mockDataTable;
        }

        #endregion

        public void SaveData(DataSet dataSet)
        {
            // Not required by Mock
        }

        public void SaveData(DataTable dataTable, string tableName)
        {
            // Not required by Mock
        }

        public void Dispose()
        {
            // Not required by Mock            
        }
    }
}
