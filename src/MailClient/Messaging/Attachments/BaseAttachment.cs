namespace MailClient.Messaging.Attachments
{
    /// <summary>
    /// Base class of the attachments (files and embedded resources) appended to an email.
    /// </summary>
    public abstract class BaseAttachment
    {
        /// <summary>
        /// Set by derived classes; exposed read-only here. The content ID links an embedded
        /// resource to a reference in the HTML body.
        /// </summary>
        protected string _contentID;
        protected string _fileName;

        /// <summary>
        /// The content ID of this attachment.
        /// </summary>
        public string ContentID
        {
            get { return _contentID; }
        }

        /// <summary>
        /// The complete path to the file this attachment represents.
        /// </summary>
        public string FileName
        {
            get { return _fileName; }
        }
    }
}
