/*
 * Shows modal message boxes with one shared caption and an icon chosen from the message type,
 * wrapping each call in entry and exit tracing. Both public ShowMessage overloads go through the
 * private DisplayMessage. The exception overload first joins the exception's message onto the text
 * on a new line. Failures while building or showing the box are traced and rethrown to the caller,
 * and the exit trace is written on both the success and failure paths.
 */
#region using

using System;
using System.Windows.Forms;
using Agilent.MSAcquisition.MapFileGenerator.Properties;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

#endregion

namespace Agilent.MSAcquisition.MapFileGenerator
{
    /// <summary>
    /// Helper class to display message boxes
    /// </summary>
    public static class MessageDisplay
    {
        #region Static Methods

        /// <summary>
        /// Display Error message box
        /// </summary>
        ///<param name="msgType">Type of message to display</param>
        /// <param name="owner">Owner windows</param>
        /// <param name="message">message</param>
        ///<param name="exception">exception</param>
        public static void ShowMessage(IWin32Window owner, MessageType msgType, string message, Exception exception)
        {
            TraceMe.Entry((int) TraceFlags.TRC_MASK, "MessageDisplay::ShowMessage()");
            try
            {
                // The exception text goes on its own line below the caller's message, so "Load
                // failed" and "File not found" show as two lines. A null exception fails here with
                // NullReferenceException before any box appears, and the catch below traces and
                // rethrows it.
                DisplayMessage(owner, msgType, message + Environment.NewLine + exception.Message);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint((int) TraceFlags.TRC_MASK, "ShowMessage", ex.Message);
                // A bare throw keeps the original stack trace, so the caller sees where the
                // failure arose rather than this line.
                throw;
            }
            finally
            {
                TraceMe.Exit((int) TraceFlags.TRC_MASK, "MessageDisplay::ShowMessage()");
            }
        }

        /// <summary>
        /// Display Error message box
        /// </summary>
        ///<param name="msgType">Type of message to display</param>
        /// <param name="owner">Owner windows</param>
        /// <param name="message">message</param>
        public static void ShowMessage(IWin32Window owner, MessageType msgType, string message)
        {
            TraceMe.Entry((int) TraceFlags.TRC_MASK, "MessageDisplay::ShowMessage()");
            try
            {
                DisplayMessage(owner, msgType, message);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint((int) TraceFlags.TRC_MASK, "ShowMessage", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int) TraceFlags.TRC_MASK, "MessageDisplay::ShowMessage()");
            }
        }

        /// <summary>
        ///  Display message
        /// </summary>
        /// <param name="msgType">Type of message to display</param>
        /// <param name="message">Message</param>
        private static void DisplayMessage(IWin32Window owner, MessageType msgType, string message)
        {
            TraceMe.Entry(9, "MessageDisplay::DisplayMessage()");
            try
            {
                // Only Error, Information and Warning show a box. Any other MessageType value
                // matches no case, so the method returns without displaying anything. Every box
                // has just an OK button and the same resource caption, so the three cases differ
                // only in their icon.
                switch (msgType)
                {
                    case MessageType.Error:

                        // Passing owner makes the box modal to that window, and the call blocks
                        // until the user closes the box.
                        MessageBox.Show(owner, message,
                                        Resources.IDS_STR_MAPFILE_GENERATOR, MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                        break;
                    case MessageType.Information:
                        MessageBox.Show(owner, message,
                                        Resources.IDS_STR_MAPFILE_GENERATOR, MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                        break;
                    case MessageType.Warning:
                        MessageBox.Show(owner, message,
                                        Resources.IDS_STR_MAPFILE_GENERATOR, MessageBoxButtons.OK,
                                        MessageBoxIcon.Warning);
                        break;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(9, "DisplayMessage", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(9, "MessageDisplay::DisplayMessage()");
            }
        }

        #endregion
    }
}
