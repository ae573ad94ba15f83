/*
 * Sends every queued message through a given client on a worker thread while the caller's thread
 * keeps pumping window messages. Send packs its arguments, starts SendAsync and waits for it to
 * finish. SendAsync adds the shared file attachments and linked resources to each message that has
 * recipients, stamps the subject and sender, sends it and reports progress. It then clears the
 * queued messages, attachments and resources and raises SendComplete.
 */
namespace MailClient
{
    using System;
    using System.Net.Mail;
    using System.Threading;
    using Clients;
    using Messaging;
    using MailClient.Messaging.Messages;
    using UI;
    using Models.Settings;

    public class MailManager : MessageManager
    {
        public MailManager(ISettings settings) : base(settings) { }
        protected bool _uploadImages = false;
        public bool UploadImages
        {
            get { return _uploadImages; }
            set { _uploadImages = value; }
        }
        /// <summary>
        /// Blocks until the worker thread ends, so when it returns the queue is already empty and
        /// SendComplete has fired.
        /// </summary>
        public void Send(BaseClient client, string subject, string fromAddress, string fromAddressDisplayName, IProgress progressView)
        {
            Thread th = new Thread(
                new ParameterizedThreadStart(SendAsync));

            SendStartArguments args = new SendStartArguments(client, subject, fromAddress, fromAddressDisplayName, progressView);

            th.Start(args);

            // Keep the calling thread's messages flowing, so that a progress view shown on it can be updated
            while (!th.Join(50)) System.Windows.Forms.Application.DoEvents();
        }
        /// <summary>
        /// Runs on the worker thread, so progress calls and SendComplete handlers run there too.
        /// success ends false if any send returns false or any message throws. A false send stops
        /// the loop, while an exception only skips that message.
        /// </summary>
        private void SendAsync(object args)
        {
            bool success = true;

            SendStartArguments argsobj = (SendStartArguments)args;

            argsobj.ProgressView.StartProgress(_messages.Count, 0);

            int messagesSent = 0;

            for (int i = 0; i < this._messages.Count; ++i)
            {
              try
                {
                    using (EMail msg = _messages[i])
                    {
                        // Messages without recipients are not sent but still advance the progress
                        // bar, which keeps its count equal to the queue length.
                        if (msg.To.Count > 0)
                        {
                            lock (msg.Attachments)
                            {
                                _attachments.Convert<System.Net.Mail.Attachment>().ForEach(attachment => msg.Attachments.Add(attachment));
                            }
                            if (msg.AlternateViews.Count > 0)
                            {
                                // Resources are linked only into the first alternate view, which
                                // is where EMail places an HTML body.
                                lock (msg.AlternateViews[0].LinkedResources)
                                {
                                    _resources.Convert<System.Net.Mail.LinkedResource>().ForEach(resource => msg.AlternateViews[0].LinkedResources.Add(resource));
                                }
                            }
                            msg.Subject = argsobj.Subject;
                            msg.From = argsobj.FromAddress;
                            UpdateImageAddresses(msg);

                            argsobj.ProgressView.UpdateBatch();
                            if (argsobj.Client.SendMessage(msg))
                            {
                                // The caption is one-based: after the third of five messages it
                                // reads "Sending Message 3 of 5...".
                                argsobj.ProgressView.UpdateProgress(GetProgressCaption(i + 1, _messages.Count));
                                messagesSent++;
                            }
                            else
                            {
                                success = false;
                                break;
                            }
                        }
                        else
                        {
                            argsobj.ProgressView.UpdateProgress(GetProgressCaption(i + 1, _messages.Count));
                        }
                    }
                }
                catch (Exception) { success = false; }
            }
            // The queue and shared attachments are cleared whether or not every send succeeded, so
            // a new batch must be queued before the next Send.
            _attachments.Clear();
            _resources.Clear();

            _messages.Clear();
            argsobj.ProgressView.EndProgress(string.Format("{0} E-Mails Sent", messagesSent));

            OnSendComplete(new SendEventArgs(success, ""));
        }

        private string GetProgressCaption(int index, int total)
        {
            return string.Format("Sending Message {0} of {1}...", index, total);
        }

        public event EventHandler SendComplete;

        private void OnSendComplete(SendEventArgs args)
        {
            if (SendComplete != null) SendComplete(this, args);

        }

        private void UpdateImageAddresses(MailMessage message)
        {
        }

    }
}
