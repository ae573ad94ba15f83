using System.Windows.Forms;

namespace CREAMMailInterop.UI
{
    /// <summary>
    /// Asks for the address that a test message is sent to.
    /// </summary>
    public partial class frmTestMailAddress : Form
    {
        /// <summary>
        /// Modal prompt. OK and Cancel set DialogResult, and Enter and Esc map to them.
        /// </summary>
        public frmTestMailAddress()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The address typed
        /// </summary>
        public string Address
        {
            // Returned exactly as typed: not trimmed and not checked as an address.
            get { return txtAddress.Text; }
        }
    }
}
