/*
 * Builds the select-all query for the settings table, formatting SettingsTableName into the
 * statement on every call.
 */
namespace CREAMMailInterop.DAO.Queries
{
    public class SettingsQueries
    {
        public static string SettingsTableName = "BulkMailSettings";
        private static string _getSettings = "SELECT * FROM [{0}]";

        public static string GetSettings()
        {
            return string.Format(_getSettings, SettingsTableName);
        }
    }
}
