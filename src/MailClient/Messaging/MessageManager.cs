/*
 * Holds the state a send works on: the queued messages, the file attachments and linked resources
 * shared by every message, and the settings it was created with. The lists start empty and can be
 * replaced through the properties. Dispose drops all three list references, after which the
 * properties return null.
 */
namespace MailClient.Messaging
{
    using System;
    using System.Collections.Generic;
    using MailClient.Models.Settings;
    using Attachments;
    using Messages;
    public class MessageManager:IDisposable
    {
        protected List<EMail> _messages;
        protected AttachmentList<FileAttachment> _attachments;
        protected AttachmentList<ResourceAttachment> _resources;
        protected ISettings _settings;

        public MessageManager(ISettings settings)
        {
            _settings = settings;
            _messages = new List<EMail>();
            _attachments = new AttachmentList<FileAttachment>();
            _resources = new AttachmentList<ResourceAttachment>();

        }
        public List<EMail> Messages
        {
            get { return _messages; }
            set { _messages = value; }
        }
        public AttachmentList<FileAttachment> Attachments
        {
            get { return _attachments; }
            set { _attachments = value; }
        }
        public AttachmentList<ResourceAttachment> Resources
        {
            get { return _resources; }
            set { _resources = value; }
        }

        /// <summary>
        /// Only releases references; the messages themselves are not disposed here.
        /// </summary>
        public void Dispose()
        {
            _messages = null;
            _attachments = null;
            _resources = null;
        }
    }
}
