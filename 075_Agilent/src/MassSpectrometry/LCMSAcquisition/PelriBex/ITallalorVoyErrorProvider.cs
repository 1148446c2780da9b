/*
 * Declares a per-control error marker for Windows Forms: set, read and clear a message by
 * notification type, list controls under a parent that have errors, and place the icons; the
 * scheme can only be set.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Agilent.MassSpectrometry.LCMSAcquisition.PelriBex
{
    public interface ITallalorVoyErrorProvider
    {
        ErrorSchemeType ErrorScheme { set; }
        void ClearIcons(Control control);
        string GetError(NotificationType notificationType, Control control);
        List<Control> GetControlsWithError(Control parentControl);
        void SetErrorIcon(NotificationType notificationType, Control control, string messageStr);
        void SetIconAlignment(Control control, ErrorIconAlignment value);
        void SetIconPadding(Control control, int padding);
    }
}
