/*
 * Displays a study's text log in a read-only modal window. ShowLog sets the title from the study
 * path, reads the whole log into the text box and then shows the form. The resize handler keeps
 * the OK button centred, and a context-menu item toggles word wrap. Load errors are traced and
 * rethrown to the caller, while handler errors are traced and shown in a message box.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;

namespace Agilent.MSAcquisition.AgtStudyManager
{
    public partial class StudyLogViewer : Form
    {
        public StudyLogViewer()
        {
            TraceMe.Entry(TraceMe.TR_ERRORS, "StudyLogViewer::ShowLog");
            
            InitializeComponent();

            TraceMe.Exit(TraceMe.TR_ERRORS, "StudyLogViewer::ShowLog");
            
        }

        
        /// <summary>
        /// Opens the dialog itself, so the caller should not call ShowDialog again.
        /// </summary>
        internal void ShowLog(IWin32Window parent, string studyPath)
        {
            try
            {
                TraceMe.Entry(TraceMe.TR_ERRORS, "StudyLogViewer::ShowLog");

                this.Text = Utilities.FormatString(Properties.Resources.IDS_STUDY_LOG, studyPath);

                //Read from study log file
                string logFile = System.IO.Path.Combine(studyPath, "system\\StudyLog.txt");
                if (!System.IO.File.Exists(logFile))
                {
                    // A missing log aborts before the window opens; the catch below traces the
                    // exception and rethrows it.
                    throw new Exception(
                        Utilities.FormatString(Properties.Resources.IDS_STR_STUDY_LOG_NOT_EXIST, logFile));
                }

                //Populate text box
                txtLog.Text = System.IO.File.ReadAllText(logFile);
                
                //Deselect all, which was selected by opening the log file
                txtLog.Select(0, 0);

                // OK is both the accept and cancel button, so Enter, Esc or OK all close the
                // window.
                ShowDialog(parent);
            }

            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.TR_ERRORS, "StudyLogViewer::ShowLog", "Error: " + e.Message);
                
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_ERRORS, "StudyLogViewer::ShowLog");
            }
        }

        private void StudyLogViewer_Resize(object sender, EventArgs e)
        {
            try
            {
                TraceMe.Entry(TraceMe.TR_ERRORS, "StudyLogViewer::StudyLogViewer_Resize");

                //Horizontal centering of OK button
                btnOK.Location = new Point((this.Width / 2) - (btnOK.Width / 2), btnOK.Location.Y);
            }

            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TR_ERRORS, "StudyLogViewer::StudyLogViewer_Resize", "Error: " + ex.Message);
                
                // Shows the error instead of rethrowing, so the exception does not escape a UI
                // event.
                Utilities.ShowError(this, ex.Message);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_ERRORS, "StudyLogViewer::StudyLogViewer_Resize");
            }
        }

        private void wrapTextToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                TraceMe.Entry(TraceMe.TR_ERRORS, "StudyLogViewer::wrapTextToolStripMenuItem_Click");

                // The menu check mark is the only state kept. Turning wrapping off adds a
                // horizontal scroll bar because lines can run past the right edge; turning it on
                // needs only the vertical one.
                if (wrapTextToolStripMenuItem.Checked)
                {
                    wrapTextToolStripMenuItem.Checked = false;
                    txtLog.WordWrap = false;
                    txtLog.ScrollBars = ScrollBars.Both;
                }
                else
                {
                    wrapTextToolStripMenuItem.Checked = true;
                    txtLog.WordWrap = true;
                    txtLog.ScrollBars = ScrollBars.Vertical;
                }
            }

            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TR_ERRORS, "StudyLogViewer::wrapTextToolStripMenuItem_Click", "Error: " + ex.Message);
                
                Utilities.ShowError(this, ex.Message);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_ERRORS, "StudyLogViewer::wrapTextToolStripMenuItem_Click");
            }
        }
    }
}
