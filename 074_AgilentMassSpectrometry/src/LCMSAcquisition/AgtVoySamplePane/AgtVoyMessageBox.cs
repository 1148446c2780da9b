using System.Windows.Forms;
using System.Globalization;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySamplePane
{
    /// <summary>
    /// This class displays a message box with the title coming from the Resource.
    /// </summary>
    internal static class AgtVoyMessageBox
    {
        /// <summary>
        /// Shows an OK box with the resource title, laid out right-to-left when the parent calls
        /// for it.
        /// </summary>
        internal static DialogResult ShowMessage(IWin32Window parent, string message, MessageBoxIcon icon)
        {
            // set message box options to right-to-left if the parent window is RTL
            MessageBoxOptions options = GetMessageBoxOptions(parent);

            return MessageBox.Show(parent, message, Properties.Resources.IDS_STR_TITLE,
                                   MessageBoxButtons.OK, icon, MessageBoxDefaultButton.Button1, options);
        }

        internal static DialogResult ShowMessageWithCancel(IWin32Window parent, string message, MessageBoxIcon icon)
        {
            // set message box options to right-to-left if the parent window is RTL
            MessageBoxOptions options = GetMessageBoxOptions(parent);

            return MessageBox.Show(parent, message, Properties.Resources.IDS_STR_TITLE,
                       MessageBoxButtons.OKCancel, icon, MessageBoxDefaultButton.Button1, options);
        }

        internal static DialogResult ShowQuestion(IWin32Window parent, string message, MessageBoxButtons buttons)
        {
            // set message box options to right-to-left if the parent window is RTL
            MessageBoxOptions options = GetMessageBoxOptions(parent);

            return MessageBox.Show(parent, message, Properties.Resources.IDS_STR_TITLE,
                       buttons, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, options);
        }

        /// <summary>
        /// A Windows Forms parent decides right-to-left by its own setting; any other parent, or
        /// null, falls back to the current UI culture.
        /// </summary>
        private static MessageBoxOptions GetMessageBoxOptions(IWin32Window parent)
        {
            // Starts with no options set so that only the right-to-left flags can be added.
            MessageBoxOptions messageBoxOptions = (MessageBoxOptions)0;

            // Check if we're using a right-to-left UI right now.
            // Don't use SystemInformation; it's unreliable.

            bool needRightToLeft = false;

            // using SWF control?    
            Control control = parent as Control;
            if (control != null) // use it this way instead of (parent is Control) since SmartPart is not ControlContainer anymore
            {
                if (control.RightToLeft == RightToLeft.Yes)
                {
                    // control uses RTL
                    needRightToLeft = true;
                }
            }
            else
            {
                // using WPF or any other 
                needRightToLeft = CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft;
            }

            if (needRightToLeft)
            {
                // we must pass both flags to MessageBoxOptions cause weird hacks (see 
                // msdn :http://msdn2.microsoft.com/en-us/library/system.windows.forms.messageboxoptions.aspx )
                messageBoxOptions |= MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading;
            }

            return messageBoxOptions;
        }
    }
}
