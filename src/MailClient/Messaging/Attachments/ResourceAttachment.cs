using System;
using System.Net.Mail;

namespace MailClient.Messaging.Attachments
{
    /// <summary>
    /// Represents a LinkedResource (embedded item) object to be appended to an email.
    /// </summary>
    public class ResourceAttachment : BaseAttachment
    {
        /// <summary>
        /// Creates a new ResourceAttachment object.
        /// </summary>
        /// <remarks>
        /// This new object receives a new GUID as its ContentID and the filename is left undefined.
        /// </remarks>
        public ResourceAttachment()
        {
            // A new GUID gives each default-built resource its own ContentID, so two of them never
            // share one.
            _contentID = System.Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Creates a new ResourceAttachment object.
        /// </summary>
        /// <param name="contentID">The content ID to assign this attachment.</param>
        public ResourceAttachment(string contentID)
        {
            // The content ID is stored as given, without a check for null, empty or duplicate
            // values.
            _contentID = contentID;
        }

        /// <summary>
        /// Creates a new ResourceAttachment object.
        /// </summary>
        /// <param name="contentID">The content ID to assign this attachment.</param>
        /// <param name="filename">The complete path to the file this attachment represents.</param>
        public ResourceAttachment(string contentID, string filename)
        {
            _contentID = contentID;
            _fileName = filename;
        }
    }
}
