/*
 * A small topmost progress window that implements IProgress for a send running on another thread.
 * ShowWaitMessage shows a marquee before sending starts. StartProgress sets the bar's maximum to
 * the message count, each UpdateProgress advances it by one, and EndProgress fills it and starts a
 * timer whose first tick closes the form.
 */
namespace MailClient.UI
{
using System;
using System.Windows.Forms;

    public partial class frmProgress : Form, IProgress
    {
        private string _completionMessage = "Done";
        private string _completionCaption = "Progress";
        public frmProgress(string completionMessage, string completionCaption):base()
        {
            InitializeComponent();
            this.StartPosition = FormStartPosition.Manual;

            // Position the window in the bottom right corner of the primary screen
            this.Top = Screen.PrimaryScreen.WorkingArea.Bottom - this.Height - 20;
            this.Left = Screen.PrimaryScreen.WorkingArea.Right - this.Width - 20;

            this.Width = 274;
            this.Height = 73;

            // Null arguments keep the default texts.
            _completionMessage = completionMessage ?? _completionMessage;
            _completionCaption = completionCaption ?? _completionCaption;

        }

        /// <summary>
        /// Unlike the other methods this one does not marshal to the UI thread, so it must be
        /// called on the form's thread.
        /// </summary>
        public void ShowWaitMessage()
        {
            lblProgress.Text = "Preparing to send messages...";
            this.progOverall.Style = ProgressBarStyle.Marquee;
            this.Show();
            this.Refresh();
        }
        public void StartProgress(int totalMessages, int batchSize)
        {
            // Calls from the worker thread are re-run synchronously on the UI thread through
            // Invoke, which is why Send keeps pumping messages while it waits.
            if (this.InvokeRequired) { this.Invoke(new Action<int, int>(StartProgress), totalMessages, batchSize); return; }
            this.progOverall.Maximum = totalMessages;
            this.progOverall.Value = 0;
            this.lblProgress.Text = string.Format("Sending Message 1 of {0}...", totalMessages);
            this.Show();
            this.Refresh();
        }

        public void EndProgress(string message)
        {
            if (this.InvokeRequired) { this.Invoke(new Action<string>(EndProgress), message); return; }
            // Filling the bar here also covers messages left unreported when a failed send stopped
            // the loop.
            this.progOverall.Value = this.progOverall.Maximum;
            this.lblProgress.Text = message;
            this.Text = _completionCaption;
            this.timer1.Enabled = true;

        }

        public void UpdateProgress(string progressCaption)
        {
            if (this.InvokeRequired) { this.Invoke(new Action<string>(UpdateProgress), progressCaption); return; }
            this.SuspendLayout();
            this.lblProgress.Text = progressCaption;
            // Each call adds one, so with Maximum equal to a message count of N, N calls fill the
            // bar exactly.
            this.progOverall.Value += 1;
            this.ResumeLayout();
            this.Refresh();
        }

        /// <summary>
        /// Fires once the timer interval elapses after EndProgress enabled it, closing the window.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            this.Close();
        }

        #region IProgress Members


        public void StartBatch()
        {
        }

        public void EndBatch()
        {
        }

        public void UpdateBatch()
        {
        }

        #endregion
    }
}
