/*
 * Tests the mail-run and settings repositories against RecordingDAO, which answers reads from the
 * Mock data layer and keeps whatever is passed to SaveData instead of writing it. Read tests check
 * the objects built from the mock rows. Write tests inspect the captured DataSet or DataTable.
 */
using System.Data;
using System.Linq;
using CREAMMailInterop.DAO.Queries;
using CREAMMailInterop.Repositories;
using MailClient.Clients;
using MailClient.Messaging.Messages;
using MailClient.Models.Settings;
using Xunit;

namespace CREAMMailInterop.UnitTest
{
    public class RepositoryTests
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so every test gets its own DAO and its
        /// Saved properties start empty.
        /// </summary>
        private readonly RecordingDAO _dao = new RecordingDAO();

        [Fact]
        public void GetMailRunReadsTheWholeRun()
        {
            var run = new MailRunRepository(_dao).GetMailRun(12345);

            Assert.Equal(12345, run.RunID);
            Assert.Equal("Test Mail Run", run.Subject);
            Assert.Equal(EMail.BodyFormats.HTML, run.BodyFormat);
            // Assert.Single both requires exactly one attachment and returns it for the suffix
            // check.
            Assert.EndsWith("monkey3.gif", Assert.Single(run.Attachments));
            Assert.EndsWith("monkey3.gif", run.Resources["monkey3"]);
            Assert.Equal(100, run.Messages.Count);
            Assert.All(run.Messages, message =>
            {
                Assert.Contains("cid:monkey3", message.Body);
                Assert.Equal("test.user@mail.example", Assert.Single(message.Recipients));
            });
        }

        [Fact]
        public void ClearRunDataDeletesEveryRowOfTheFiveTables()
        {
            new MailRunRepository(_dao).ClearRunData(12345);

            var tables = _dao.SavedDataSet.Tables.Cast<DataTable>().ToList();
            // Assert.Equal compares the sequences in order, so the DataSet must hold the five
            // tables in exactly this order.
            Assert.Equal(new[] { BulkMailRunQueries.BulkMailRunTableName, BulkMailRunQueries.AttachmentsTableName,
                BulkMailRunQueries.EmbeddedResourcesTableName, BulkMailRunQueries.MessagesTableName,
                BulkMailRunQueries.ToAddressesTableName }, tables.Select(table => table.TableName));
            var rows = tables.SelectMany(table => table.Rows.Cast<DataRow>()).ToList();
            // The count is the total row count of all five tables as read from the mock for run
            // 12345.
            Assert.Equal(103, rows.Count);
            // Deleted rows stay in each Rows collection with state Deleted until changes are
            // accepted, which is why they can still be counted and checked here.
            Assert.All(rows, row => Assert.Equal(DataRowState.Deleted, row.RowState));
        }

        [Fact]
        public void GetSettingsReadsTheMockSettings()
        {
            var settings = new SettingsRepository(_dao).GetSettings();

            Assert.Equal(1, settings.ID);
            Assert.Equal("test.user@mail.example", settings.FromAddress);
            Assert.Equal("Test User (Home)", settings.FromAddressDisplayName);
            Assert.Equal(ClientFactory.MailClients.PickUpDirectory, settings.DeliveryMethod);
            Assert.False(settings.EnableSSL);
            Assert.Equal(990, settings.Port);
            Assert.Equal("//exchange/", settings.Exchange);
        }

        [Fact]
        public void UpdateSettingsWritesEachFieldBack()
        {
            var settings = new Settings
            {
                ID = 1, FromAddress = "from@mail.example", FromAddressDisplayName = "From", BatchSize = 5,
                DeliveryMethod = ClientFactory.MailClients.Exchange, SMTPAccount = "smtp.mail.example",
                SMTPUserName = "user", SMTPPassword = "secret", EnableSSL = true, Exchange = "exchange.mail.example",
                Port = 587, PickUpDirectory = "pickup"
            };

            new SettingsRepository(_dao).UpdateSettings(settings);

            Assert.Equal(SettingsQueries.SettingsTableName, _dao.SavedTableName);
            var row = Assert.Single(_dao.SavedTable.Rows.Cast<DataRow>());
            Assert.Equal(1, row["ID"]);
            Assert.Equal("from@mail.example", row["FromAddress"]);
            Assert.Equal("From", row["FromAddressDisplayName"]);
            // The expected value is cast to short because the column holds Int16, and a boxed int
            // would not equal a boxed short.
            Assert.Equal((short)5, row["BatchSize"]);
            // The DeliveryMethod enum is stored as its name, not its number.
            Assert.Equal("Exchange", row["DeliveryMethod"]);
            Assert.Equal("smtp.mail.example", row["SMTPAccount"]);
            Assert.Equal("user", row["SMTPUserName"]);
            Assert.Equal("secret", row["SMTPPassword"]);
            // True is stored as the Int16 value -1, not 1.
            Assert.Equal((short)-1, row["EnableSSL"]);
            Assert.Equal("exchange.mail.example", row["Exchange"]);
            Assert.Equal((short)587, row["Port"]);
            Assert.Equal("pickup", row["PickUpDirectory"]);
        }
    }
}
