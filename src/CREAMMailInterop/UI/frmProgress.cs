/*
 * Shows a small always-on-top window near the bottom-right corner that reports bulk message
 * sending progress through the IProgress calls. ShowWaitMessage puts up a marquee while sending is
 * prepared, StartProgress switches to a counted bar, each UpdateProgress moves it one step, and
 * EndProgress fills the bar and closes the form. StartProgress, UpdateProgress and EndProgress
 * marshal calls from other threads onto the UI thread with Invoke, and a flag stops the user from
 * closing the window while sending.
 */
using System;
using System.Windows.Forms;
using MailClient.UI;

namespace CREAMMailInterop.UI
{
    public partial class frmProgress : Form, IProgress
    {
        private string _completionMessage = "Done";
        private string _completionCaption = "Progress";
        /// <summary>
        /// True between StartProgress and EndProgress, and while it is set the closing handler
        /// refuses user closes.
        /// </summary>
        private bool _sending = false;

        public frmProgress(string completionMessage, string completionCaption)
        {
            InitializeComponent();
            StartPosition = FormStartPosition.Manual;
            Width = 271;
            Height = 105;
            // Places the window 20 pixels in from the bottom-right of the primary screen's working
            // area; with a working area bottom of 1040, Top is 1040 - 105 - 20 = 915.
            Top = Screen.PrimaryScreen.WorkingArea.Bottom - Height - 20;
            Left = Screen.PrimaryScreen.WorkingArea.Right - Width - 20;
            // Null arguments keep the defaults above.
            _completionMessage = completionMessage ?? _completionMessage;
            _completionCaption = completionCaption ?? _completionCaption;
        }

        public void StartProgress(int totalMessages, int batchSize)
        {
            if (InvokeRequired) { Invoke(new Action<int, int>(StartProgress), totalMessages, batchSize); return; }
            _sending = true;
            InitProgress(totalMessages);
            
            SetProgressCaption(String.Format("Sending Message 1 of {0}...", totalMessages));

            Show();
            Refresh();
        }

        private void InitProgress(int totalMessages)
        {
            if(progOverall.InvokeRequired)
                progOverall.Invoke(new Action<int>(InitProgress), totalMessages);
            else
            {
                // Counting starts from 0, so the bar reaches Maximum after one UpdateProgress per
                // message.
                progOverall.Maximum = totalMessages;
                progOverall.Style = ProgressBarStyle.Blocks;
                progOverall.Value = 0;
            }
        }

        private void SetProgressCaption(string caption)
        {
            if(lblProgress.InvokeRequired)
                lblProgress.Invoke(new Action<string>(SetProgressCaption), caption);
            else
                lblProgress.Text = caption;
        }

        public void EndProgress(string message)
        {
            if (InvokeRequired) { Invoke(new Action<string>(EndProgress), message); return; }
            SetProgressValue(progOverall.Maximum);
            SetProgressCaption(message);
            Text = _completionCaption;
            // Cleared before Close because a Close from code also reports CloseReason.UserClosing,
            // which the closing handler would otherwise cancel.
            _sending = false;

            Invoke(new Action(() => Close()));
        }

        private void SetProgressValue(int value)
        {
            if(progOverall.InvokeRequired)
                progOverall.Invoke(new Action<int>(SetProgressValue), value);
            else
                //By design, this method will update by 1 between batches for some reason,
                //so a lots of protection is required to ensure it does not overrun
                progOverall.Value = (value > progOverall.Maximum) ? progOverall.Maximum : value;
        }

        public void UpdateProgress(string progressCaption)
        {
            if (InvokeRequired) { Invoke(new Action<string>(UpdateProgress), progressCaption); return; }
            SuspendLayout();
            SetProgressCaption(progressCaption);
            // Each update advances one step, and SetProgressValue caps it, so with Maximum 100 a
            // value of 101 stays 100.
            SetProgressValue(progOverall.Value + 1);
            ResumeLayout();
            Refresh();
            progOverall.Refresh();
        }

        public void StartBatch()
        {
            // Not used. Exists to satisfy interface requirements
        }

        public void EndBatch()
        {
            // Not used. Exists to satisfy interface requirements
        }

        public void UpdateBatch()
        {
            // Not used. Exists to satisfy interface requirements
        }

        /// <summary>
        /// Only user closes during sending are cancelled; closes for other reasons, such as Windows
        /// shutting down, go through.
        /// </summary>
        private void frmProgress_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Prevent close until complete
            if (e.CloseReason == CloseReason.UserClosing && _sending)
                e.Cancel = true;
        }

        public void ShowWaitMessage()
        {
            SetProgressCaption("Preparing to send messages...");
            // StartProgress later resets the style to Blocks through InitProgress.
            SetProgressStyleToMarquee();
            Show();
            Refresh();
        }

        private void SetProgressStyleToMarquee()
        {
            if (progOverall.InvokeRequired)
                progOverall.Invoke(new Action(SetProgressStyleToMarquee));
            else
                progOverall.Style = ProgressBarStyle.Marquee;
        }
    }
}
