/*
 * Holds the arguments MailManager.Send passes to its sending thread, and the event arguments it
 * raises once a send ends. The sender address is parsed once, here, into a MailAddress.
 */
namespace MailClient
{
    using System;
    using System.Net.Mail;
    using Clients;
    using UI;

    /// <summary>
    /// What MailManager.Send hands to its sending thread.
    /// </summary>
    public class SendStartArguments
    {
        public SendStartArguments(BaseClient client, string subject, string fromAddress, string fromAddressDisplayName, IProgress progressView)
        {
            Client = client;
            Subject = subject;
            FromAddress = new MailAddress(fromAddress, fromAddressDisplayName);
            ProgressView = progressView;
        }

        public BaseClient Client { get; private set; }
        public string Subject { get; private set; }
        public MailAddress FromAddress { get; private set; }
        public IProgress ProgressView { get; private set; }
    }

    /// <summary>
    /// Raised by MailManager when a send is complete.
    /// </summary>
    public class SendEventArgs : EventArgs
    {
        public SendEventArgs(bool success, string message)
        {
            Success = success;
            Message = message;
        }

        public bool Success { get; private set; }
        public string Message { get; private set; }
    }
}
