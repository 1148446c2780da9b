// Written from its use in CTallalorCompliance.ReAuthenticate: asks for the reason of a privileged
// command that needs a reason but no re-entered password.
using System;
using System.Windows.Forms;

namespace Agilent.MSAcquisition.Compliance
{
    /// <summary>
    /// Modal prompt for a reason. It has no control box, so it closes only through OK, once a
    /// non-empty reason is typed, or through Cancel or Escape.
    /// </summary>
    internal class ReasonDialog : Form
    {
        private TextBox txtReason;
        private Button btnOK;
        private Button btnCancel;

        public ReasonDialog()
        {
            txtReason = new TextBox { Multiline = true, Location = new System.Drawing.Point(10, 10), Size = new System.Drawing.Size(394, 53), TabIndex = 0 };
            btnOK = new Button { Text = "OK", Location = new System.Drawing.Point(197, 75), Size = new System.Drawing.Size(97, 31), TabIndex = 1 };
            // Cancel closes the dialog through its DialogResult alone. OK has none, so its click
            // handler decides whether the dialog closes.
            btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(307, 75), Size = new System.Drawing.Size(97, 31), TabIndex = 2 };
            btnOK.Click += new EventHandler(this.btnOK_Click);
            this.Controls.AddRange(new Control[] { txtReason, btnOK, btnCancel });
            // Enter runs the same emptiness check as clicking OK. Escape acts as Cancel.
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
            this.ClientSize = new System.Drawing.Size(416, 116);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.ControlBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Reason";
        }

        public string Reason
        {
            // Returns the raw text even after Cancel. A reason made only of spaces passes the
            // check in btnOK_Click.
            get { return txtReason.Text; }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // As in LoginDialog: a blank reason is refused and the dialog stays open.
            if (string.IsNullOrEmpty(txtReason.Text))
            {
                MessageBox.Show(this, Properties.Resources.IDS_REASON_NULL_OR_EMPTY, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Setting DialogResult on a modal form closes it, handing OK back to the caller.
            this.DialogResult = DialogResult.OK;
        }
    }
}
