/*
 * Wraps one SmtpClient, created in the base constructor, that each subclass configures in its own
 * constructor: PickUp writes messages into a folder, while SMTP and Exchange send over the network
 * to a host. SendMessage hands a message to that shared client and retries on SMTP errors. The
 * Credentials property keeps the stored value and the client's settings in step.
 */
using System;
using System.Net;
using System.Net.Mail;
using System.Windows.Forms;


namespace MailClient.Clients
{
    /// <summary>
    /// This is the base class for MailClient.  It provides most of the e-mail
    /// functionality like constructing message propertied, sending messages, etc.
    /// </summary>
    public abstract class BaseClient : IDisposable
    {
        protected SmtpClient _SMTPClient;
        protected NetworkCredential _credentials;

        //retry
        private int _retries = 0;


        public BaseClient()
            : base()
        {
            //create smtpclient
            _SMTPClient = new SmtpClient();
        }

        public bool SendMessage(MailMessage message)
        {
            bool result = false;
            try
            {
                //send mail.
                _SMTPClient.Send(message);
                _retries = 0;
                result = true;
            }
            catch (SmtpException ex)
            {
                // Each failure retries recursively, so one call makes at most 26 send attempts.
                // _retries is instance state, reset on success or final failure so the next call
                // starts from zero.
                if (_retries < 25)
                {
                    _retries++;
                    result = SendMessage(message);
                }
                else
                {
                    _retries = 0;
                    // Shows the inner exception's text when there is one, else the outer message;
                    // the method then returns false. Other exception types are not caught.
                    MessageBox.Show(ex.InnerException != null ? ex.InnerException.Message : ex.Message,
                        "Failed to send message");
                }
            }
            return result;
        }

        public NetworkCredential Credentials
        {
            get { return _credentials; }
            set
            {
                _credentials = value;
                _SMTPClient.Credentials = value;
                // Null switches the client back to default credentials; any non-null value turns
                // them off.
                _SMTPClient.UseDefaultCredentials = (value == null);
            }
        }

        public void Dispose()
        {
            // Only drops references, so the object must not be used after Dispose.
            _SMTPClient = null;
            _credentials = null;
        }
    }

    internal class PickUp : BaseClient
    {
        private string _pickUpDirectory;

        public PickUp(string pickUpDirectory)
            : base()
        {
            _SMTPClient.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
            // Goes through the property so PickupDirectoryLocation is set too.
            this.PickUpDirectory = pickUpDirectory;
        }

        /// <summary>
        /// Designated location for creation of message .EML files
        /// </summary>
        public string PickUpDirectory
        {
            get { return _pickUpDirectory; }
            set
            {
                _pickUpDirectory = value;
                _SMTPClient.PickupDirectoryLocation = _pickUpDirectory;
            }
        }
    }

    internal class SMTP : BaseClient
    {
        public SMTP(string account, string userName, string password, bool enableSSL)
            : base()
        {
            _SMTPClient.DeliveryMethod = SmtpDeliveryMethod.Network;
            _SMTPClient.Host = account;
            _SMTPClient.EnableSsl = enableSSL;
            // Uses the property, which also clears UseDefaultCredentials.
            this.Credentials = new NetworkCredential(userName, password);
        }
    }

    internal class Exchange : BaseClient
    {
        public Exchange(string host, int port)
            : base()
        {
            _SMTPClient.DeliveryMethod = SmtpDeliveryMethod.Network;
            _SMTPClient.Host = host;
            _SMTPClient.Port = port;
        }
    }
}
