using System.Collections.Generic;
using MailClient.Messaging.Messages;

namespace CREAMMailInterop.Models.MailRun
{
    /// <summary>
    /// A bulk mail run as it is stored in the BulkMail tables.
    /// </summary>
    internal class MailRunDetails
    {
        /// <summary>
        /// The three collections start empty, never null, so a run with no attachments, resources
        /// or messages can still be enumerated.
        /// </summary>
        public MailRunDetails(int runId, string userName, string subject, EMail.BodyFormats bodyFormat)
        {
            RunID = runId;
            Subject = subject;
            BodyFormat = bodyFormat;
            Attachments = new List<string>();
            Resources = new Dictionary<string, string>();
            Messages = new List<MessageDetail>();
        }

        public int RunID { get; private set; }
        public string Subject { get; private set; }
        public EMail.BodyFormats BodyFormat { get; private set; }

        /// <summary>File names of the run's attachments</summary>
        public List<string> Attachments { get; private set; }

        /// <summary>Content ID to file name of the run's embedded resources</summary>
        public Dictionary<string, string> Resources { get; private set; }

        public List<MessageDetail> Messages { get; private set; }
    }
}
