/*
 * Entry point for a host application; its SendComplete event is exposed to COM clients through
 * IMailInteropEvents. SetConnection, or the constructor that takes a connection, creates the data
 * access object that every other member passes to a repository, so it must come first. Mail
 * settings are reread from the database on each call. StartBulkMessaging loads a stored run, fills
 * a MailManager with the run's attachments, embedded resources and messages, and sends them
 * through a client built from the settings. The manager's SendComplete is forwarded as this
 * class's SendComplete, and unhandled exceptions are shown in an error message box.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using CREAMMailInterop.UI;
using CREAMMailInterop.Interfaces;
using System.Threading;
using System.Linq;

using CREAMMailInterop.Common;
using CREAMMailInterop.DAO;
using CREAMMailInterop.Repositories;
using CREAMMailInterop.Models.MailRun;
using MailClient;
using MailClient.Messaging.Attachments;
using MailClient.Clients;
using MailClient.Messaging.Messages;
using MailClient.Models.Settings;

namespace CREAMMailInterop
{
    [System.Runtime.InteropServices.ComSourceInterfaces(typeof(IMailInteropEvents))]
    public class PublicInterface : IMailInterop, IDisposable
    {
        public delegate void SendCompleteHandler();

        private string _connectionString;
        private IDataAccess _dao;

        /// <summary>
        /// Leaves the data access unset; SetConnection must be called before any settings or run
        /// method is used.
        /// </summary>
        public PublicInterface()
        {
            SetupExceptionCatcher();
        }

        public PublicInterface(string connectionString, DataAccessLayers method)
        {
            SetConnection(connectionString, method);
            SetupExceptionCatcher();
        }

        public static PublicInterface Instance()
        {
            return new PublicInterface();
        }

        /// <summary>
        /// DAOFactory chooses the data access implementation from the method value and gives it the
        /// connection string.
        /// </summary>
        public void SetConnection(string connectionString, DataAccessLayers method)
        {
            _connectionString = connectionString;
            _dao = DAOFactory.GetDAO(method, _connectionString);
        }        

        #region Application Exception Handler

        /// <summary>
        /// Registers static handlers on the WinForms thread exception event and the app domain's
        /// unhandled exception event; each constructor call adds them again.
        /// </summary>
        private static void SetupExceptionCatcher()
        {
            Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
        }

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            ShowUnhandledExceptionMessage(e.Exception);
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Exception error = (Exception)e.ExceptionObject;
            ShowUnhandledExceptionMessage(error);
        }

        /// <summary>
        /// The text is a fixed heading, a blank line, then the exception's message and source.
        /// </summary>
        private static void ShowUnhandledExceptionMessage(Exception ex)
        {
            System.Text.StringBuilder sb = new StringBuilder("Unable to generate CREAM E-Mail messages");
            sb.Append(Environment.NewLine);
            sb.Append(Environment.NewLine);
            sb.AppendLine(ex.Message);
            sb.AppendLine(ex.Source);

            MessageBox.Show(sb.ToString(), "Unable to generate CREAM E-Mail messages", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        }
        #endregion

        /// <summary>
        /// The form is filled with the stored settings, and only an OK result writes its values
        /// back.
        /// </summary>
        public void ShowSettings()
        {
            ISettings mailSettings = new SettingsRepository(_dao).GetSettings();
            using (MailClient.UI.frmSettings frmSettings = new MailClient.UI.frmSettings(mailSettings))
            {
                if (frmSettings.ShowDialog() == DialogResult.OK)
                    new SettingsRepository(_dao).UpdateSettings(frmSettings.GetSettings());
            }
        }

        /// <summary>
        /// Settings with an ID of 0 count as not set up.
        /// </summary>
        public bool ClientReady
        {
            get
            {
                ISettings mailSettings = new SettingsRepository(_dao).GetSettings();
                if (mailSettings.ID == 0)
                    return false;

                return true;
            }
        }        
        
        public void SendTestMessage()
        {
            if (!ClientReady)
            {
                MessageBox.Show(@"Unable to send test message. 
                                  Please setup Mail Client before continuing"
                    , "Mail Client Setup", 
                    MessageBoxButtons.OK, MessageBoxIcon.Information);

                return;
            }

            // Stays empty when the dialog is cancelled, which skips the sending block below.
            string testMailAddress = "";

            using (frmTestMailAddress addressFrm = new frmTestMailAddress())
            {
                if (addressFrm.ShowDialog() == DialogResult.OK) 
                    testMailAddress = addressFrm.Address;
            }

            //Do not send test messages to invalid addresses, or a blank one
            if (testMailAddress != string.Empty
                && EMail.ValidEMailAddress(testMailAddress))
            {
                ISettings mailSettings = new SettingsRepository(_dao).GetSettings();
                BaseClient client = GetClient(mailSettings);                   
                // A null client from GetClient means no message is built.
                if (client == null) return;

                MailManager manager = new MailManager(mailSettings);
                // The test send raises SendComplete just as a bulk run does.
                manager.SendComplete += new EventHandler(OnBulkMessagingComplete);
                //Add a single message to the manager
                EMail mail = new EMail(EMail.BodyFormats.HTML, "This is a test message please ignore.");
                mail.To.Add(new System.Net.Mail.MailAddress(testMailAddress));
                manager.Messages.Add(mail);

                //Send the message
                frmProgress form = new frmProgress("Test Message Sent", null);
                manager.Send(client,
                    "Test Message",
                    mailSettings.FromAddress,
                    mailSettings.FromAddressDisplayName,
                    form);
            }//End If invalid address
        }        

        /// <summary>
        /// mainRecordId is used as the RunID in every bulk mail table. The wait form is shown first
        /// and closed before each normal return: when settings are missing, when there is no
        /// client, or just before sending.
        /// </summary>
        public void StartBulkMessaging(int mainRecordId, string completionMessage, string completionCaption)
        {
            frmProgress pleaseWaitForm = new frmProgress(string.Empty, string.Empty);            
            pleaseWaitForm.ShowWaitMessage();            

            ISettings mailSettings = new SettingsRepository(_dao).GetSettings();            
            if (mailSettings != null && mailSettings.ID != 0)
            {   
                // GetMailRun throws when no run row exists for the ID.
                MailRunDetails run = new MailRunRepository(_dao).GetMailRun(mainRecordId);
                BaseClient client = GetClient(mailSettings);                   
                if (client == null) { pleaseWaitForm.Close(); return; }
                                
                // The manager is disposed once Send returns.
                using (MailManager manager = new MailManager(mailSettings))
                {     
                    manager.SendComplete += new EventHandler(OnBulkMessagingComplete);
                    
                    LoadAttachments(manager, run.Attachments);
                    LoadResources(manager, run.Resources);
                    LoadMessages(run.BodyFormat, manager, run.Messages);

                    pleaseWaitForm.Close();

                    manager.Send(client, run.Subject, 
                            mailSettings.FromAddress, 
                            mailSettings.FromAddressDisplayName,
                        new frmProgress(completionMessage, completionCaption));                    
                }
            }            
            else pleaseWaitForm.Close();
        }

        /// <summary>
        /// Creates the delivery client described by the settings.
        /// </summary>
        private BaseClient GetClient(ISettings settings)
        {
            // Callers treat a null result as meaning there is no usable client, and stop.
            return ClientFactory.CreateClientObject(settings.DeliveryMethod, 
                settings.Exchange, 
                settings.Port, 
                settings.SMTPAccount, 
                settings.SMTPUserName, 
                settings.SMTPPassword, 
                settings.EnableSSL,
                settings.PickUpDirectory);
        }

        /// <summary>
        /// Each file name becomes one FileAttachment on the manager.
        /// </summary>
        private void LoadAttachments(MailManager manager, List<string> attachments)
        {            
            attachments.ForEach(delegate(string fileName)
                {
                    manager.Attachments.Add(new FileAttachment(fileName));
                });            
        }

        /// <summary>
        /// Each key is passed as the resource ID and each value as its file name.
        /// </summary>
        private void LoadResources(MailManager manager, Dictionary<string, string> resources)
        {            
            foreach (KeyValuePair<string, string> entry in resources)
            {
                manager.Resources.Add(new ResourceAttachment(entry.Key,entry.Value));
            }            
        }

        /// <summary>
        /// Example: recipients "one", "" and "two,three" leave only "one". A message left with no
        /// recipients, one whose EMail constructor throws, or one with an empty To list is skipped
        /// without notice.
        /// </summary>
        private void LoadMessages(EMail.BodyFormats bodyFormat, MailManager manager, List<MessageDetail> messages)
        {
            IEnumerable<string> validRecipients;
            EMail email;
            foreach (MessageDetail msgData in messages)
            {
                //Filter out any bad addresses, or multiple addresses
                validRecipients = from recipient in msgData.Recipients
                                  where !string.IsNullOrEmpty(recipient)
                                  && !recipient.Contains(",")
                                  select recipient;

                if (validRecipients.Any())
                {
                    try
                    {
                        email = new EMail(bodyFormat, msgData.Body, validRecipients.ToList());
                        if (email.To.Count > 0)
                            manager.Messages.Add(email);
                    }
                    catch (Exception)
                    {
                        //Skip 
                    }  
                }//End If
            }

        }

        //Dispatch event
        public event SendCompleteHandler SendComplete;

        /// <summary>
        /// Copying the delegate to a local before the null check means that an unsubscribe between
        /// the check and the call cannot leave a null to invoke.
        /// </summary>
        private void OnBulkMessagingComplete(object sender, EventArgs e)
        {
            SendCompleteHandler eh = this.SendComplete;
            if (eh != null) eh();
        }

        /// <summary>
        /// Deletes every stored row for the run across all five bulk mail tables.
        /// </summary>
        public void ClearRunData(int mainRecordId)
        {
            new MailRunRepository(_dao).ClearRunData(mainRecordId);
        }
        #region IDisposable Members

        /// <summary>
        /// Disposes the data access object that SetConnection created.
        /// </summary>
        public void Dispose()
        {
            _dao.Dispose();
        }

        #endregion
    }
}
