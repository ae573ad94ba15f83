/*
 * Drives MailManager.Send with clients built by ClientFactory and checks what each client
 * delivers: SMTP and Exchange to a local SmtpServer, the pick-up directory client to a temporary
 * folder. xUnit builds a new instance for each test, so every test starts with an empty manager,
 * its own folder and an empty list of completion events. Each test fills Messages and Attachments,
 * sends, and then asserts on the delivered text, the progress calls and the single SendComplete.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MailClient;
using MailClient.Clients;
using MailClient.Messaging.Attachments;
using MailClient.Messaging.Messages;
using MailClient.Models.Settings;
using MailClient.UI;
using Xunit;

namespace CREAMMailInterop.UnitTest
{
    /// <summary>
    /// MailClient's delivery clients, made by ClientFactory and driven by MailManager.Send, as PublicInterface joins them.
    /// </summary>
    public class MailClientTests : IDisposable
    {
        /// <summary>
        /// A folder unique to this instance, so tests never see each other's .eml files.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        /// <summary>
        /// Default Settings are enough, because each test passes its client and sender directly to
        /// Send.
        /// </summary>
        private readonly MailManager _manager = new MailManager(new Settings());
        /// <summary>
        /// Tests use Assert.Single on this list, so each send must raise SendComplete exactly once.
        /// </summary>
        private readonly List<SendEventArgs> _sendCompleted = new List<SendEventArgs>();

        public MailClientTests()
        {
            Directory.CreateDirectory(_folder);
            // The cast expects SendComplete to carry a SendEventArgs; any other argument type
            // would throw inside this handler.
            _manager.SendComplete += (sender, e) => _sendCompleted.Add((SendEventArgs)e);
        }

        public void Dispose()
        {
            // The recursive delete also removes the .eml files and attachments written during the
            // test.
            Directory.Delete(_folder, true);
        }

        private EMail Message(string recipient)
        {
            return new EMail(EMail.BodyFormats.PLAIN, "Hello " + recipient, new List<string> { recipient });
        }

        private void Send(BaseClient client, IProgress progressView)
        {
            // Every send uses the same subject and sender, so assertions can match "Subject:
            // Monthly statement" and the quoted display name in the From header.
            _manager.Send(client, "Monthly statement", "sender@mail.example", "Sender Name", progressView);
        }

        [Fact]
        public void SmtpClientDeliversEachMessageToItsRecipient()
        {
            // The attachment file must exist before the send; each delivered message is then
            // expected to name it.
            string attachment = Path.Combine(_folder, "statement.txt");
            File.WriteAllText(attachment, "statement");
            _manager.Attachments.Add(new FileAttachment(attachment));
            _manager.Messages.Add(Message("first@mail.example"));
            _manager.Messages.Add(Message("second@mail.example"));

            using (var server = new SmtpServer(25))
            {
                // The arguments after the delivery method line up with Settings' Exchange, Port,
                // SMTPAccount, SMTPUserName, SMTPPassword, EnableSSL and PickUpDirectory. Here the
                // host goes in the SMTPAccount position.
                Send(ClientFactory.CreateClientObject(ClientFactory.MailClients.SMTP, null, 0,
                    "127.0.0.1", "user", "secret", false, null), new RecordingProgress());

                // The messages are read right after Send returns, so the test relies on delivery
                // being finished by then.
                var messages = server.Messages();
                Assert.Equal(2, messages.Length);
                Assert.Single(messages, message => message.Contains("To: first@mail.example"));
                Assert.Single(messages, message => message.Contains("To: second@mail.example"));
                Assert.All(messages, message =>
                {
                    Assert.Contains("From: \"Sender Name\" <sender@mail.example>", message);
                    Assert.Contains("Subject: Monthly statement", message);
                    Assert.Contains("filename=statement.txt", message);
                });
            }
            Assert.True(Assert.Single(_sendCompleted).Success);
        }

        [Fact]
        public void ExchangeClientDeliversToItsHostAndPort()
        {
            _manager.Messages.Add(Message("someone@mail.example"));

            using (var server = new SmtpServer(2525))
            {
                // The host and port go in the Exchange and Port positions; port 2525 shows the
                // client uses the port it was given.
                Send(ClientFactory.CreateClientObject(ClientFactory.MailClients.Exchange, "127.0.0.1", 2525,
                    null, null, null, false, null), new RecordingProgress());

                Assert.Contains("To: someone@mail.example", Assert.Single(server.Messages()));
            }
        }

        [Fact]
        public void SendDrivesTheProgressViewAndSkipsAMessageWithoutRecipient()
        {
            _manager.Messages.Add(Message("first@mail.example"));
            // This EMail has no recipient list, so Send counts it in the total but does not
            // deliver it.
            _manager.Messages.Add(new EMail(EMail.BodyFormats.PLAIN, "Nobody to send this to"));
            _manager.Messages.Add(Message("third@mail.example"));
            var progress = new RecordingProgress();

            Send(ClientFactory.CreateClientObject(ClientFactory.MailClients.PickUpDirectory, null, 0,
                null, null, null, false, _folder), progress);

            // Trace: StartProgress gets all 3 messages, a caption shows for each position 1 to 3
            // including the skipped one, and EndProgress reports only the 2 sent.
            Assert.Equal(new[] { "StartProgress 3", "Sending Message 1 of 3...", "Sending Message 2 of 3...",
                "Sending Message 3 of 3...", "EndProgress 2 E-Mails Sent" }, progress.Calls);
            Assert.Equal(2, Directory.GetFiles(_folder, "*.eml").Length);
            Assert.True(Assert.Single(_sendCompleted).Success);
        }

        [Fact]
        public void ProgressFormTakesASendToItsEnd()
        {
            _manager.Messages.Add(Message("first@mail.example"));
            _manager.Messages.Add(Message("second@mail.example"));
            _manager.Messages.Add(Message("third@mail.example"));

            // The second constructor argument becomes the window title, as the assertion on
            // form.Text shows.
            using (var form = new frmProgress("Done", "Mail"))
            {
                Send(ClientFactory.CreateClientObject(ClientFactory.MailClients.PickUpDirectory, null, 0,
                    null, null, null, false, _folder), form);

                // Once Send returns, the label holds the message passed to EndProgress.
                Assert.Equal("3 E-Mails Sent", form.Controls.Find("lblProgress", true).Single().Text);
                Assert.Equal("Mail", form.Text);
            }
            Assert.Equal(3, Directory.GetFiles(_folder, "*.eml").Length);
            Assert.True(Assert.Single(_sendCompleted).Success);
        }

        [Fact]
        public void SendReportsAFailureWhenAMessageCannotBePrepared()
        {
            // The attachment file is never created. Preparing the message fails, no file is
            // written, and the single SendComplete reports Success false.
            _manager.Attachments.Add(new FileAttachment(Path.Combine(_folder, "missing.txt")));
            _manager.Messages.Add(Message("first@mail.example"));

            Send(ClientFactory.CreateClientObject(ClientFactory.MailClients.PickUpDirectory, null, 0,
                null, null, null, false, _folder), new RecordingProgress());

            Assert.Empty(Directory.GetFiles(_folder, "*.eml"));
            Assert.False(Assert.Single(_sendCompleted).Success);
        }

        /// <summary>
        /// Runs once with each of the two frmProgress classes, both of which take the same
        /// constructor arguments.
        /// </summary>
        [Theory]
        [InlineData(typeof(frmProgress))]
        [InlineData(typeof(CREAMMailInterop.UI.frmProgress))]
        public void SendReachesAProgressWindowAlreadyShownOnTheCallingThread(Type formType)
        {
            _manager.Messages.Add(Message("first@mail.example"));
            Exception error = null;
            // The caller is an STA thread that creates and shows the form itself, like a UI thread
            // calling Send. As a background thread, a hung caller cannot keep the test process
            // alive.
            var caller = new Thread(() =>
            {
                try
                {
                    using (var form = (Form)Activator.CreateInstance(formType, "Done", "Mail"))
                    {
                        ((IProgress)form).ShowWaitMessage();
                        Send(ClientFactory.CreateClientObject(ClientFactory.MailClients.PickUpDirectory, null, 0,
                            null, null, null, false, _folder), (IProgress)form);
                        Assert.Equal("Mail", form.Text);
                    }
                }
                catch (Exception ex) { error = ex; }
            }) { IsBackground = true };
            caller.SetApartmentState(ApartmentState.STA);
            // With this static flag on, touching a control from a thread other than its creator
            // throws, so Send must marshal updates onto the caller's thread. The finally block
            // resets it so other tests are not affected.
            Control.CheckForIllegalCrossThreadCalls = true;
            try
            {
                caller.Start();
                // A join that times out means Send blocked, for example while waiting on a form
                // whose thread is inside Send.
                Assert.True(caller.Join(TimeSpan.FromSeconds(30)), "Send never returned");
            }
            finally { Control.CheckForIllegalCrossThreadCalls = false; }
            // Exceptions on the caller thread would otherwise be lost, so they are captured and
            // checked here.
            Assert.Null(error);
            Assert.Single(Directory.GetFiles(_folder, "*.eml"));
            Assert.True(Assert.Single(_sendCompleted).Success);
        }

        [Fact]
        public void EMailLeavesOutARecipientThatIsNotAnAddress()
        {
            var mail = new EMail(EMail.BodyFormats.HTML, "<p>Hello</p>",
                new List<string> { "someone@mail.example", "not an address" });

            // Of the two recipients, only the well-formed address reaches To; "not an address" is
            // dropped without an error.
            Assert.Equal("someone@mail.example", Assert.Single(mail.To).Address);
        }

        /// <summary>
        /// Records what MailManager tells its progress view.
        /// </summary>
        class RecordingProgress : IProgress
        {
            /// <summary>
            /// Records each StartProgress (total only), UpdateProgress caption and EndProgress
            /// message in call order. The batch and wait methods record nothing.
            /// </summary>
            public readonly List<string> Calls = new List<string>();

            public void StartProgress(int totalMessages, int batchSize) { Calls.Add("StartProgress " + totalMessages); }
            public void EndProgress(string message) { Calls.Add("EndProgress " + message); }
            public void UpdateProgress(string progressCaption) { Calls.Add(progressCaption); }
            public void StartBatch() { }
            public void EndBatch() { }
            public void UpdateBatch() { }
            public void ShowWaitMessage() { }
        }
    }
}
