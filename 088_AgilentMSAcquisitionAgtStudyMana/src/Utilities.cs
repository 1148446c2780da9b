/*
 * Wraps MessageBox so every prompt uses the application name as caption and the first button as
 * default, with icon and buttons chosen per message kind. Each public Show method forwards to
 * ShowMessage. ShowMessage adds right-aligned, right-to-left reading options when IsRightToLeft
 * reports that the owner or the current UI culture reads right to left. FormatString fills a
 * single placeholder using the current culture.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.Security;

using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;

namespace Agilent.MSAcquisition.AgtStudyManager
{
    static class Utilities
    {
        public static DialogResult ShowError(IWin32Window owner, string errorMsg)
        {
            TraceMe.Entry(TraceMe.TR_ERRORS, "Utilities::ShowError");

            // Entry and Exit are both traced before the box opens, so the trace does not cover the
            // time it is on screen.
            TraceMe.Exit(TraceMe.TR_ERRORS, "Utilities::ShowError");

            return ShowMessage(owner, errorMsg, Properties.Resources.IDS_STR_APPNAME, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, 0);
        }

        /// <summary>
        /// Only the warning lets the caller choose the buttons; the other methods fix OK or Yes/No.
        /// </summary>
        public static DialogResult ShowWarning(IWin32Window owner, string warningMsg, MessageBoxButtons buttons)
        {
            TraceMe.Entry(TraceMe.TR_ERRORS, "Utilities::ShowWarning");

            TraceMe.Exit(TraceMe.TR_ERRORS, "Utilities::ShowWarning");

            return ShowMessage(owner, warningMsg, Properties.Resources.IDS_STR_APPNAME, buttons, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, 0);
        }

        public static DialogResult ShowInformation(IWin32Window owner, string infoMsg)
        {
            TraceMe.Entry(TraceMe.TR_ERRORS, "Utilities::ShowInformation");
            
            TraceMe.Exit(TraceMe.TR_ERRORS, "Utilities::ShowInformation");

            return ShowMessage(owner, infoMsg, Properties.Resources.IDS_STR_APPNAME, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, 0);
        }

        public static DialogResult ShowQuestion(IWin32Window owner, string qMsg)
        {
            TraceMe.Entry(TraceMe.TR_ERRORS, "Utilities::ShowQuestion");
            
            TraceMe.Exit(TraceMe.TR_ERRORS, "Utilities::ShowQuestion");

            // Returns Yes or No, with Yes as the default because Button1 is passed.
            return ShowMessage(owner, qMsg, Properties.Resources.IDS_STR_APPNAME, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, 0);
        }

        public static string FormatString(string format, string str1)
        {
            TraceMe.Entry(TraceMe.TR_ERRORS, "Utilities::FormatString");

            TraceMe.Exit(TraceMe.TR_ERRORS, "Utilities::FormatString");

            // Only {0} is filled, so a format using {1} or higher throws FormatException; for
            // example, "Log {0}" with "S1" gives "Log S1".
            return String.Format(CultureInfo.CurrentCulture, format, str1);            
        }

        static DialogResult ShowMessage(IWin32Window owner, string infoMsg, string caption,
            MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options)
        {
            TraceMe.Entry(TraceMe.TR_CALLBACKS, "Utilities::ShowMessage");

            // Set right-to-left for Hebrew and Arabic languages
            if (IsRightToLeft(owner)) { 
                // The flags are ORed onto the incoming options, which every public caller passes
                // as 0.
                options = options | MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading;
            }

            TraceMe.Exit(TraceMe.TR_CALLBACKS, "Utilities::ShowMessage");

            return MessageBox.Show(owner, infoMsg, caption, buttons, icon, defaultButton, options);
        }

        static bool IsRightToLeft(IWin32Window owner) { 
            TraceMe.Entry(TraceMe.TR_MAX, "Utilities::IsRightToLeft");

            // An owner that is not a Control, or a null owner, falls through to the culture check.
            Control control = owner as Control;
            if (control != null) { 
                // The control's setting takes precedence over the culture, so a left-to-right form
                // still gets left-aligned boxes under a right-to-left UI culture.
                return (control.RightToLeft == RightToLeft.Yes);
            }

            TraceMe.Exit(TraceMe.TR_MAX, "Utilities::IsRightToLeft");

            return CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft;
        }
    }
}
