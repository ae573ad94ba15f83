namespace MailClient.UI
{
    partial class frmSettings
    {
        private void InitializeComponent()
        {
            this.tblSettings = new System.Windows.Forms.TableLayoutPanel();
            this.txtFromAddress = new System.Windows.Forms.TextBox();
            this.txtFromAddressDisplayName = new System.Windows.Forms.TextBox();
            this.numBatchSize = new System.Windows.Forms.NumericUpDown();
            this.cboDeliveryMethod = new System.Windows.Forms.ComboBox();
            this.txtSMTPAccount = new System.Windows.Forms.TextBox();
            this.txtSMTPUserName = new System.Windows.Forms.TextBox();
            this.txtSMTPPassword = new System.Windows.Forms.TextBox();
            this.chkEnableSSL = new System.Windows.Forms.CheckBox();
            this.txtExchange = new System.Windows.Forms.TextBox();
            this.numPort = new System.Windows.Forms.NumericUpDown();
            this.txtPickUpDirectory = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tblSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // tblSettings
            // 
            this.tblSettings.ColumnCount = 2;
            this.tblSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tblSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblSettings.Name = "tblSettings";
            this.tblSettings.Padding = new System.Windows.Forms.Padding(6);
            this.tblSettings.Controls.Add(new System.Windows.Forms.Label { Text = "From Address", AutoSize = true }, 0, 0);
            this.tblSettings.Controls.Add(this.txtFromAddress, 1, 0);
            this.tblSettings.Controls.Add(new System.Windows.Forms.Label { Text = "Display Name", AutoSize = true }, 0, 1);
            this.tblSettings.Controls.Add(this.txtFromAddressDisplayName, 1, 1);
            this.tblSettings.Controls.Add(new System.Windows.Forms.Label { Text = "Batch Size", AutoSize = true }, 0, 2);
            this.tblSettings.Controls.Add(this.numBatchSize, 1, 2);
            this.tblSettings.Controls.Add(new System.Windows.Forms.Label { Text = "Delivery Method", AutoSize = true }, 0, 3);
            this.tblSettings.Controls.Add(this.cboDeliveryMethod, 1, 3);
            this.tblSettings.Controls.Add(new System.Windows.Forms.Label { Text = "SMTP Account", AutoSize = true }, 0, 4);
            this.tblSettings.Controls.Add(this.txtSMTPAccount, 1, 4);
            this.tblSettings.Controls.Add(new System.Windows.Forms.Label { Text = "SMTP User Name", AutoSize = true }, 0, 5);
            this.tblSettings.Controls.Add(this.txtSMTPUserName, 1, 5);
            this.tblSettings.Controls.Add(new System.Windows.Forms.Label { Text = "SMTP Password", AutoSize = true }, 0, 6);
            this.tblSettings.Controls.Add(this.txtSMTPPassword, 1, 6);
            this.tblSettings.Controls.Add(this.chkEnableSSL, 1, 7);
            this.tblSettings.Controls.Add(new System.Windows.Forms.Label { Text = "Exchange Host", AutoSize = true }, 0, 8);
            this.tblSettings.Controls.Add(this.txtExchange, 1, 8);
            this.tblSettings.Controls.Add(new System.Windows.Forms.Label { Text = "Port", AutoSize = true }, 0, 9);
            this.tblSettings.Controls.Add(this.numPort, 1, 9);
            this.tblSettings.Controls.Add(new System.Windows.Forms.Label { Text = "Pick Up Directory", AutoSize = true }, 0, 10);
            this.tblSettings.Controls.Add(this.txtPickUpDirectory, 1, 10);
            this.tblSettings.Controls.Add(this.btnOK, 0, 11);
            this.tblSettings.Controls.Add(this.btnCancel, 1, 11);
            // 
            // editors
            // 
            this.txtFromAddress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtFromAddress.Name = "txtFromAddress";
            this.txtFromAddressDisplayName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtFromAddressDisplayName.Name = "txtFromAddressDisplayName";
            this.numBatchSize.Maximum = short.MaxValue;
            this.numBatchSize.Name = "numBatchSize";
            this.cboDeliveryMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDeliveryMethod.Name = "cboDeliveryMethod";
            this.txtSMTPAccount.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtSMTPAccount.Name = "txtSMTPAccount";
            this.txtSMTPUserName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtSMTPUserName.Name = "txtSMTPUserName";
            this.txtSMTPPassword.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtSMTPPassword.Name = "txtSMTPPassword";
            this.txtSMTPPassword.UseSystemPasswordChar = true;
            this.chkEnableSSL.AutoSize = true;
            this.chkEnableSSL.Name = "chkEnableSSL";
            this.chkEnableSSL.Text = "Enable SSL";
            this.txtExchange.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtExchange.Name = "txtExchange";
            this.numPort.Maximum = short.MaxValue;
            this.numPort.Name = "numPort";
            this.txtPickUpDirectory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtPickUpDirectory.Name = "txtPickUpDirectory";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Text = "Cancel";
            // 
            // frmSettings
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(420, 325);
            this.Controls.Add(this.tblSettings);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Mail Settings";
            this.tblSettings.ResumeLayout(false);
            this.tblSettings.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tblSettings;
        private System.Windows.Forms.TextBox txtFromAddress;
        private System.Windows.Forms.TextBox txtFromAddressDisplayName;
        private System.Windows.Forms.NumericUpDown numBatchSize;
        private System.Windows.Forms.ComboBox cboDeliveryMethod;
        private System.Windows.Forms.TextBox txtSMTPAccount;
        private System.Windows.Forms.TextBox txtSMTPUserName;
        private System.Windows.Forms.TextBox txtSMTPPassword;
        private System.Windows.Forms.CheckBox chkEnableSSL;
        private System.Windows.Forms.TextBox txtExchange;
        private System.Windows.Forms.NumericUpDown numPort;
        private System.Windows.Forms.TextBox txtPickUpDirectory;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
