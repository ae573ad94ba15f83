using System.Collections.Generic;

namespace CREAMMailInterop.Models.MailRun
{
    /// <summary>
    /// One message of a bulk mail run and its recipients.
    /// </summary>
    internal class MessageDetail
    {
        /// <summary>
        /// The recipients list is stored by reference, so later changes to it show here.
        /// </summary>
        public MessageDetail(string body, List<string> recipients)
        {
            Body = body;
            Recipients = recipients;
        }

        public string Body { get; private set; }
        public List<string> Recipients { get; private set; }
    }
}
