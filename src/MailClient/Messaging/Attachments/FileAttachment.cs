/*
 * A file attachment that gets a fresh GUID string as its content ID when created, optionally
 * recording the file name.
 */
namespace MailClient.Messaging.Attachments
{
    using System.Net.Mail;
    public class FileAttachment : BaseAttachment
    {
        public FileAttachment()
        {
            _contentID = System.Guid.NewGuid().ToString();
        }
        public FileAttachment(string filename)
        {
            _contentID = System.Guid.NewGuid().ToString();
            _fileName = filename;
        }
    }
}
