using System;
using System.Collections.Generic;
using System.Net.Mail;
using System.Windows.Forms;

namespace MailClient.Messaging.Attachments
{
    /// <summary>
    /// Represents a list of attachments to be applied to a message.
    /// </summary>
    /// <typeparam name="AttachmentType">Attachment type that derives from BaseAttachment and has a default constructor.</typeparam> 
    public class AttachmentList<AttachmentType>
        where AttachmentType : BaseAttachment, new()
    {
        private List<AttachmentType> _items;

        #region Constructor

        /// <summary>
        /// Creates a new AttachmentList object.
        /// </summary>
        public AttachmentList()
        {
            _items = new List<AttachmentType>();
        }
        #endregion

        /// <summary>
        /// Appends an item to the current list of attachments.
        /// </summary>
        /// <param name="attachment">BaseAttachment type to append.</param>
        public void Add(AttachmentType attachment)
        {
            _items.Add(attachment);
        }

        /// <summary>
        /// Removes an item from the current list of attachments.
        /// </summary>
        /// <param name="attachmentToRemove">BaseAttachment type that represents the attachment to remove.</param>
        public void Remove(AttachmentType attachmentToRemove)
        {
            // Only the first equal item is removed; a missing item leaves the list unchanged.
            _items.Remove(attachmentToRemove);
        }

        /// <summary>
        /// Removes all attachments from the current list.
        /// </summary>
        public void Clear()
        {
            _items.Clear();
        }

        /// <summary>
        /// Converts the current list of attachments to its .NET framework equivalent
        /// </summary>
        /// <typeparam name="T">Requested object type to return as. This type must derive from the System.Net.Mail.AttachmentBase class.</typeparam>
        /// <returns><see cref="System.Net.Mail.Attachment"/> or <see cref="System.Net.Mail.LinkedResource"/></returns>
        public List<T> Convert<T>() where T : AttachmentBase
        {
            List<T> returnItems = new List<T>();

            // Each call builds new framework objects, in the same order as the list.
            foreach (AttachmentType item in _items)
            {
                // The cast throws if T does not match what NewConvertedItem built. For example, T
                // = Attachment on a ResourceAttachment list fails, because a LinkedResource comes
                // back. A null result passes the cast and then fails when ContentId is set.
                T tempItem = (T)this.NewConvertedItem(item.FileName);
                tempItem.ContentId = item.ContentID;
                returnItems.Add(tempItem);
            }

            return returnItems;
        }

        /// <summary>
        /// As the attachment list as a List(Of AttachmentType) object
        /// </summary>
        public List<AttachmentType> AsEnumerable()
        {
            // This returns the internal list itself, so changes made through it change this
            // AttachmentList.
            return _items;
        }

        #region Private methods

        /// <summary>
        /// Types are compared exactly, so a class derived from ResourceAttachment or FileAttachment
        /// falls to the message box and null.
        /// </summary>
        private AttachmentBase NewConvertedItem(string fileName)
        {
            if (typeof(AttachmentType) == typeof(ResourceAttachment))
                return new LinkedResource(fileName);
            else if (typeof(AttachmentType) == typeof(FileAttachment))
                return new System.Net.Mail.Attachment(fileName);
            else
            {
                MessageBox.Show("Invalid Attachment Type for Conversion");
                return null;
            }
        }
        #endregion
    }
}
