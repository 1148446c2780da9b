/*
 * A small modal dialog that lists the given devices in a drop-down and returns the one picked. It
 * is built entirely in code. On OK it stores the picked device's Key and closes, while Cancel
 * closes and leaves the result unset.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.ZalriVik
{
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Agilent.MassSpectrometry.LCMSAcquisition.ZalriVik.Properties;

    /// <summary>
    /// Asks which of the configured TCCs a column is assigned to; on OK, DeviceSerialNumber is the chosen TCC's serial number.
    /// </summary>
    public class DeviceSelectionUI : Form
    {
        private readonly ComboBox cmbDevices = new ComboBox();

        public DeviceSelectionUI(List<DeviceList> devices)
        {
            Text = Resources.Title_DeviceSelection;
            Name = "DeviceSelectionUI";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(320, 80);
            cmbDevices.Name = "cmbDevices";
            // DropDownList allows no typed text, so SelectedItem is always one of the list's
            // items, or null when the list is empty.
            cmbDevices.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbDevices.SetBounds(12, 12, 296, 21);
            // Items show their DisplayText property in the list.
            cmbDevices.DisplayMember = "DisplayText";
            cmbDevices.DataSource = devices;
            // OK has no DialogResult of its own, so the dialog stays open until the handler below
            // sets one; Cancel closes at once.
            Button ok = new Button { Name = "btnOk", Text = "OK" }, cancel = new Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel };
            ok.SetBounds(148, 45, 75, 23);
            cancel.SetBounds(233, 45, 75, 23);
            ok.Click += (sender, e) =>
            {
                DeviceList device = cmbDevices.SelectedItem as DeviceList;
                // An empty device list leaves no item selected, and the dialog shows a warning and
                // stays open.
                if (device == null)
                {
                    MessageBox.Show(this, Resources.Device_Not_Selected, Resources.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                DeviceSerialNumber = device.Key;
                // Setting DialogResult closes the modal dialog with OK.
                DialogResult = DialogResult.OK;
            };
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.AddRange(new Control[] { cmbDevices, ok, cancel });
        }

        /// <summary>The serial number of the TCC chosen (null until OK).</summary>
        public string DeviceSerialNumber { get; private set; }
    }
}
