/*
 * Runs the jobs the front end calls through PublicInterface on the Mock data layer and checks the
 * .eml files that the Mock pick-up directory receives. Dialogs.Answer is registered before each
 * call that shows a modal dialog, so the dialog gets answered from Application.Idle while the call
 * blocks. A counter on SendComplete shows whether a send finished.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CREAMMailInterop.UI;
using MailClient.Clients;
using MailClient.UI;
using Xunit;

namespace CREAMMailInterop.UnitTest
{
    /// <summary>
    /// The jobs that the Access front end calls, through PublicInterface on the Mock data layer.
    /// The Mock settings deliver into the folder "test" of the working folder.
    /// </summary>
    public class PublicInterfaceTests : IDisposable
    {
        /// <summary>
        /// This path is relative to the working folder; the last test checks that it matches the
        /// Mock settings' PickUpDirectory.
        /// </summary>
        private readonly string _pickUpDirectory = Path.Combine(Environment.CurrentDirectory, "test");
        private readonly PublicInterface _mailInterop = new PublicInterface(string.Empty, DataAccessLayers.Mock);
        private int _sendCompleted;

        public PublicInterfaceTests()
        {
            // The folder is emptied for each test, because WrittenMessages counts every .eml file
            // in it.
            if (Directory.Exists(_pickUpDirectory)) Directory.Delete(_pickUpDirectory, true);
            Directory.CreateDirectory(_pickUpDirectory);
            _mailInterop.SendComplete += () => _sendCompleted++;
        }

        public void Dispose()
        {
            _mailInterop.Dispose();
        }

        private string[] WrittenMessages()
        {
            // Reads the full text of each message, so tests can search its headers and encoded
            // body.
            return Directory.GetFiles(_pickUpDirectory, "*.eml").Select(File.ReadAllText).ToArray();
        }

        [Fact]
        public void ClientReadyWithTheMockSettings()
        {
            Assert.True(_mailInterop.ClientReady);
        }

        [Fact]
        public void SendTestMessageSendsToTheAddressTyped()
        {
            // This must be set up before SendTestMessage, which shows the address dialog modally
            // and does not return until the dialog closes.
            Dialogs.Answer<frmTestMailAddress>(dialog =>
            {
                Dialogs.Type(dialog, "txtAddress", "someone@mail.example");
                // AcceptButton is the OK button, whose DialogResult closes the dialog with OK.
                dialog.AcceptButton.PerformClick();
            });

            _mailInterop.SendTestMessage();

            Assert.Contains("To: someone@mail.example", Assert.Single(WrittenMessages()));
            Assert.Equal(1, _sendCompleted);
        }

        /// <summary>
        /// Both an empty address and a malformed one lead to no file and no SendComplete.
        /// </summary>
        [Theory]
        [InlineData("")]
        [InlineData("not an address")]
        public void SendTestMessageSendsNothingWithoutAValidAddress(string address)
        {
            Dialogs.Answer<frmTestMailAddress>(dialog =>
            {
                Dialogs.Type(dialog, "txtAddress", address);
                dialog.AcceptButton.PerformClick();
            });

            _mailInterop.SendTestMessage();

            Assert.Empty(WrittenMessages());
            Assert.Equal(0, _sendCompleted);
        }

        [Fact]
        public void StartBulkMessagingSendsTheWholeRun()
        {
            // In the Mock data, run 12345 has 100 messages, all to the same address. Each has an
            // HTML body and an embedded gif that the body refers to by content ID.
            _mailInterop.StartBulkMessaging(12345, "Mail run complete", "Mail Run");

            var messages = WrittenMessages();
            Assert.Equal(100, messages.Length);
            Assert.All(messages, message =>
            {
                Assert.Contains("To: test.user@mail.example", message);
                Assert.Contains("From: \"Test User (Home)\" <test.user@mail.example>", message);
                Assert.Contains("Subject: Test Mail Run", message);
                Assert.Contains("Content-Type: text/html", message);
                // "SRC=3D" is the quoted-printable form of "SRC=" in the encoded HTML body.
                Assert.Contains("SRC=3D\"cid:monkey3\"", message);
                Assert.Contains("filename=monkey3.gif", message);
            });
            Assert.Equal(1, _sendCompleted);
            // The progress window shown during the run must be closed once the run ends.
            Assert.Empty(Application.OpenForms.OfType<CREAMMailInterop.UI.frmProgress>());
        }

        [Fact]
        public void ShowSettingsShowsTheMockSettings()
        {
            MailClient.Models.Settings.ISettings shown = null;
            // The settings are read while the dialog is still showing, so they reflect the values
            // loaded from the Mock data layer.
            Dialogs.Answer<frmSettings>(dialog =>
            {
                shown = dialog.GetSettings();
                dialog.AcceptButton.PerformClick();
            });

            _mailInterop.ShowSettings();

            Assert.Equal(1, shown.ID);
            Assert.Equal("test.user@mail.example", shown.FromAddress);
            Assert.Equal("Test User (Home)", shown.FromAddressDisplayName);
            Assert.Equal(ClientFactory.MailClients.PickUpDirectory, shown.DeliveryMethod);
            Assert.Equal("test.user", shown.SMTPUserName);
            Assert.Equal(990, shown.Port);
            // The Mock pick-up directory resolves to the same "test" folder that this class
            // empties and reads.
            Assert.Equal(_pickUpDirectory, shown.PickUpDirectory);
        }
    }
}
