/*
 * Reads the single settings record into an ISettings object and writes edited settings back,
 * through the inherited _dao. Only the first row of the settings table is used. Reads map column
 * values to typed properties, and writes map them back in the matching stored forms.
 */
using System;
using System.Data;
using static MailClient.Clients.ClientFactory;
using MailClient.Models.Settings;
using CREAMMailInterop.DAO;
using CREAMMailInterop.DAO.Queries;

namespace CREAMMailInterop.Repositories
{
    class SettingsRepository : BaseRepository
    {
        internal SettingsRepository(IDataAccess dao)
            : base(dao)
        {
        }

        public ISettings GetSettings()
        {
            var settingsTable = _dao.GetData(SettingsQueries.GetSettings());
            // An empty table yields a default Settings object rather than failing.
            return (settingsTable.Rows.Count > 0) ? CreateSettings(settingsTable.Rows[0]) : new Settings();
        }

        /// <summary>
        /// A missing BatchSize or Port becomes 0. DeliveryMethod is parsed by name and throws if
        /// the text is not a MailClients member, and any nonzero EnableSSL counts as true.
        /// </summary>
        private ISettings CreateSettings(DataRow row)
        {
            return new Settings
            {
                ID = row.Field<int>("ID"),
                FromAddress = row.Field<string>("FromAddress"),
                FromAddressDisplayName = row.Field<string>("FromAddressDisplayName"),
                BatchSize = row.Field<short?>("BatchSize") ?? 0,
                DeliveryMethod = (MailClients)Enum.Parse(typeof(MailClients), row.Field<string>("DeliveryMethod")),
                SMTPAccount = row.Field<string>("SMTPAccount"),
                SMTPUserName = row.Field<string>("SMTPUserName"),
                SMTPPassword = row.Field<string>("SMTPPassword"),
                EnableSSL = (row.Field<short>("EnableSSL") == 0) ? false : true,
                Exchange = row.Field<string>("Exchange"),
                Port = row.Field<short?>("Port") ?? 0,
                PickUpDirectory = row.Field<string>("PickUpDirectory")
            };
        }

        public void UpdateSettings(ISettings updatedSettings)
        {
            // The table is re-read so the save updates the stored row, and TableName is set
            // because SaveData uses it as the target table.
            var settingsTable = _dao.GetData(SettingsQueries.GetSettings());
            settingsTable.TableName = SettingsQueries.SettingsTableName;
            // With no stored row, a new one is added and saved as an insert; otherwise row 0 is
            // edited in place.
            if (settingsTable.Rows.Count == 0)
            {
                var newRow = settingsTable.NewRow();
                UpdateSettingsData(newRow, updatedSettings);
                settingsTable.Rows.Add(newRow);
            }
            else
            {
                UpdateSettingsData(settingsTable.Rows[0], updatedSettings);
            }
            _dao.SaveData(settingsTable, settingsTable.TableName);
        }

        private void UpdateSettingsData(DataRow row, ISettings updatedSettings)
        {
            row.SetField("ID", updatedSettings.ID);
            row.SetField("FromAddress", updatedSettings.FromAddress);
            row.SetField("FromAddressDisplayName", updatedSettings.FromAddressDisplayName);
            row.SetField("BatchSize", updatedSettings.BatchSize);
            // Stored as the member name so that Enum.Parse in CreateSettings can read it back.
            row.SetField("DeliveryMethod", updatedSettings.DeliveryMethod.ToString());
            row.SetField("SMTPAccount", updatedSettings.SMTPAccount);
            row.SetField("SMTPUserName", updatedSettings.SMTPUserName);
            row.SetField("SMTPPassword", updatedSettings.SMTPPassword);
            // True is stored as -1, and CreateSettings reads any nonzero value back as true.
            row.SetField("EnableSSL", (updatedSettings.EnableSSL) ? -1 : 0);
            row.SetField("Exchange", updatedSettings.Exchange);
            row.SetField("Port", updatedSettings.Port);
            row.SetField("PickUpDirectory", updatedSettings.PickUpDirectory);
        }
    }
}
