/*
 * Modal lock screen whose Unlock button closes it with the OK result that LockApplication waits
 * for. On load it grows the form by the label's height and centres the button under the caller's
 * text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.MSAcquisition.Compliance
{
    partial class LockDialog : Form
    {
        /// <summary>
        /// The designer Y position, kept so Load can tell whether the button has already been
        /// shifted.
        /// </summary>
        private int btnUnlockDefaultYLocation;

        public LockDialog()
        {
            InitializeComponent();
            btnUnlockDefaultYLocation = btnUnlock.Location.Y;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            Close();
        }

        private void LockDialog_Load(object sender, EventArgs e)
        {
            Point btnLocation = btnUnlock.Location;
            // Example: a default Y of 24 and a 26-pixel label move the button to Y 50 and grow the
            // form by 26. If the button is already at 50, nothing changes.
            if (btnLocation.Y != btnUnlockDefaultYLocation + lblHeading.Size.Height)
            {
                btnUnlock.Location = new Point(this.Width / 2 - btnUnlock.Width / 2, btnUnlock.Location.Y + lblHeading.Size.Height);
                this.Height = this.Height + lblHeading.Size.Height;
            }
         }
    }

}
