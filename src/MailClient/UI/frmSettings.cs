/*
 * Loads an ISettings into the designer's editors and builds a new Settings from them on request.
 * The delivery methods list is filled first so that the stored method can be selected. The ID has
 * no editor, so it is kept in a field and copied back unchanged.
 */
namespace MailClient.UI
{
using System;
using System.Windows.Forms;
using Clients;
using Models.Settings;

    /// <summary>
    /// Shows the mail settings to edit.
    /// </summary>
    public partial class frmSettings : Form
    {
        private int _id;

        public frmSettings(ISettings settings)
        {
            InitializeComponent();
            // The combo box must hold every enum value before SelectedItem is set below. Otherwise
            // the stored method would match no item and nothing would be selected.
            foreach (ClientFactory.MailClients method in Enum.GetValues(typeof(ClientFactory.MailClients)))
                this.cboDeliveryMethod.Items.Add(method);

            // No control shows the ID, so GetSettings takes it from here, and an edit never
            // changes which settings record it refers to.
            _id = settings.ID;
            this.txtFromAddress.Text = settings.FromAddress;
            this.txtFromAddressDisplayName.Text = settings.FromAddressDisplayName;
            // NumericUpDown rejects values outside 0..short.MaxValue with
            // ArgumentOutOfRangeException, so a negative BatchSize or Port stops the form from
            // opening.
            this.numBatchSize.Value = settings.BatchSize;
            this.cboDeliveryMethod.SelectedItem = settings.DeliveryMethod;
            this.txtSMTPAccount.Text = settings.SMTPAccount;
            this.txtSMTPUserName.Text = settings.SMTPUserName;
            this.txtSMTPPassword.Text = settings.SMTPPassword;
            this.chkEnableSSL.Checked = settings.EnableSSL;
            this.txtExchange.Text = settings.Exchange;
            this.numPort.Value = settings.Port;
            this.txtPickUpDirectory.Text = settings.PickUpDirectory;
        }

        /// <summary>
        /// The settings as edited
        /// </summary>
        public ISettings GetSettings()
        {
            // Each call returns a new Settings. The decimal-to-short casts stay in range because
            // the editors are capped at short.MaxValue. The DropDownList style keeps the user from
            // clearing the method, so the cast gets a value whenever the constructor's method was
            // a listed member.
            return new Settings
            {
                ID = _id,
                FromAddress = this.txtFromAddress.Text,
                FromAddressDisplayName = this.txtFromAddressDisplayName.Text,
                BatchSize = (short)this.numBatchSize.Value,
                DeliveryMethod = (ClientFactory.MailClients)this.cboDeliveryMethod.SelectedItem,
                SMTPAccount = this.txtSMTPAccount.Text,
                SMTPUserName = this.txtSMTPUserName.Text,
                SMTPPassword = this.txtSMTPPassword.Text,
                EnableSSL = this.chkEnableSSL.Checked,
                Exchange = this.txtExchange.Text,
                Port = (short)this.numPort.Value,
                PickUpDirectory = this.txtPickUpDirectory.Text
            };
        }
    }
}
