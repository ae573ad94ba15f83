/*
 * Builds parameterised SELECT statements for the bulk mail tables by formatting a table name into
 * one of two templates. MailRunRepository also uses the table name fields to name the tables it
 * loads.
 */
namespace CREAMMailInterop.DAO.Queries
{
    internal class BulkMailRunQueries
    {
        public static string BulkMailRunTableName = "BulkMailRun";
        public static string MessagesTableName = "BulkMailMessages";
        public static string AttachmentsTableName = "BulkMailAttachments";
        public static string EmbeddedResourcesTableName = "BulkMailEmbeddedResources";
        public static string ToAddressesTableName = "BulkMailToAddresses";

        private static string _getRunIDBasedRecords = "SELECT * FROM [{0}] WHERE [RunID] = @RunID";
        private static string _getMessageToAddresses = "SELECT * FROM [{0}] WHERE [MessageID] = @MessageID";

        public static string GetAllRecipients()
        {
            return string.Format(_getRunIDBasedRecords, ToAddressesTableName);
        }

        public static string GetRunDetails()
        {
            return string.Format(_getRunIDBasedRecords, BulkMailRunTableName);
        }

        public static string GetMessages()
        {
            return string.Format(_getRunIDBasedRecords, MessagesTableName);
        }

        public static string GetAttachments()
        {
            return string.Format(_getRunIDBasedRecords, AttachmentsTableName);
        }

        public static string GetEmbeddedResources()
        {
            return string.Format(_getRunIDBasedRecords, EmbeddedResourcesTableName);
        }
        
        public static string GetToAddresses()
        {
            return string.Format(_getMessageToAddresses, ToAddressesTableName);
        }
    }
}
