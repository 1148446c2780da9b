/*
 * A small modal dialog for entering valve positions as a comma-separated list. Shown copies Tag
 * into the text box, so the caller sets Tag before ShowDialog. OK checks the text and writes it
 * back to Tag. It is built entirely in code.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.ZalriVik
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using Agilent.MassSpectrometry.LCMSAcquisition.ZalriVik.Properties;

    /// <summary>
    /// Asks the valve positions at which a column's injections are counted: Tag holds them on entry (a comma list) and, after
    /// OK, the positions typed; Cancel leaves Tag as it was.
    /// </summary>
    public class PositionUI : Form
    {
        private readonly TextBox txtPosition = new TextBox();

        public PositionUI()
        {
            Text = Resources.Title_Valve_Position;
            Name = "ValvePositionUI";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(260, 80);
            txtPosition.Name = "txtPosition";
            txtPosition.SetBounds(12, 12, 236, 20);
            Button ok = new Button { Name = "btnOk", Text = "OK" }, cancel = new Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel };
            ok.SetBounds(92, 45, 75, 23);
            cancel.SetBounds(173, 45, 75, 23);
            ok.Click += (sender, e) =>
            {
                string positions = txtPosition.Text.Trim();
                int position;
                // Every comma piece must parse as a non-negative integer, unless the box is empty:
                // 1, 2 passes, while 1,,2 and -1 fail. Empty text is accepted.
                if (positions.Split(',').Any(p => !int.TryParse(p.Trim(), out position) || position < 0) && positions.Length > 0)
                {
                    MessageBox.Show(this, Resources.Invalid_Valve_Position, Resources.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Stores the typed text trimmed at its ends only, so 1, 2 keeps its inner space.
                Tag = positions;
                DialogResult = DialogResult.OK;
            };
            // A null Tag shows as an empty box, since Convert.ToString returns an empty string for
            // null.
            Shown += (sender, e) => txtPosition.Text = Convert.ToString(Tag);
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.AddRange(new Control[] { txtPosition, ok, cancel });
        }
    }
}
