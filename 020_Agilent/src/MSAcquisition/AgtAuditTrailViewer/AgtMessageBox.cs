using System;
using System.Windows.Forms;
using Agilent.MSAcquisition.AgtAuditTrailViewer.Properties;

namespace Agilent.MSAcquisition.AgtAuditTrailViewer
{
    /// <summary>
    /// The viewer's message box: a message or an error's message under the viewer's title.
    /// </summary>
    internal static class AgtMessageBox
    {
        internal static DialogResult Show(IWin32Window owner, string message, MessageBoxIcon icon)
        {
            return MessageBox.Show(owner, message, Resources.Audit_Trail_Viewer, MessageBoxButtons.OK, icon);
        }

        internal static DialogResult Show(IWin32Window owner, Exception ex, MessageBoxIcon icon)
        {
            return Show(owner, ex.Message, icon);
        }
    }
}
