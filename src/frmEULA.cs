using System;
using System.Windows.Forms;

namespace TalsaNo
{
    /// <summary>
    /// The licence agreement. frmMain shows it before anything else and ignores its result, so
    /// the form ends the process itself unless Accept was clicked.
    /// </summary>
    public partial class frmEULA : Form
    {
        bool accepted = false;

        public frmEULA()
        {
            InitializeComponent();
        }

        private void cmdAccept_Click(object sender, EventArgs e)
        {
            accepted = true;
            Close();
        }

        private void cmdDecline_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Decline, or closing the window any other way, ends the program.
        /// </summary>
        private void frmEULA_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (!accepted)
            {
                Environment.Exit(0);
            }
        }
    }
}
