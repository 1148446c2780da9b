/*
 * Shows a modal prompt asking whether a study should be resumed, restarted or cancelled, and
 * reports the choice as a DialogResult. The constructor picks texts, visible buttons and layout
 * from the start type and the restart-only flag. The three button handlers record Yes for resume,
 * No for restart or Cancel, and then close the form. ShowResumeConfirmBox builds the form, shows
 * it modally and returns the recorded value. That value lives in a static field, so it is shared
 * by every instance and reflects the most recent dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using TelriVio;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;

namespace Agilent.MSAcquisition.AgtStudyManager
{
    public partial class ResubmitConfirmBox : Form
    {
        /// <summary>
        /// Static so that the static ShowResumeConfirmBox can read it after the form has closed.
        /// </summary>
        private static DialogResult m_dlgResult;

        public ResubmitConfirmBox(EnumStudyStartType enumStudyStartType, bool isRestartOnly)
        {
            TraceMe.TR_SET_MODULE("StudyMgr");
            TraceMe.Entry(TraceMe.TR_ERRORS, "ResubmitConfirmBox::ResubmitConfirmBox()");

            try
            {
                // Reset to Yes on each construction so that a value from an earlier dialog does
                // not carry over; if the form closes without any handler running, the caller gets
                // Yes.
                m_dlgResult = DialogResult.Yes;

                // Must run before the switch, because the branches overwrite texts, positions and
                // the size that InitializeComponent loads from resources.
                InitializeComponent();

                // A start type with no case here keeps the texts, layout and both buttons as
                // loaded from resources.
                switch (enumStudyStartType)
                {
                    case EnumStudyStartType.eStartTypeResume:
                        //Only resuming is possible
                        lblLine1.Text = Properties.Resources.IDS_RESUME_ONLY_PROMPT1;
                        lblLine2.Text = Properties.Resources.IDS_RESUME_ONLY_PROMPT2;
                        btnResume.Text = Properties.Resources.IDS_STR_OK;
                        // In the single-choice layouts, the remaining action button moves to x 134
                        // and Cancel to x 225 on row y 68, and the form shrinks to 458 by 134 to
                        // fit two buttons.
                        btnResume.Location = new Point(134, 68);
                        btnCancel.Location = new Point(225, 68);
                        Size = new Size(458, 134);
                        btnRestart.Visible = false;
                        break;

                    case EnumStudyStartType.eStartTypeRestart:
                        // Only the restart start type can offer both choices; a resume start type
                        // gets the resume-only prompt whatever isRestartOnly is.
                        if (isRestartOnly)
                        {
                            //Only restarting is possible
                            lblLine1.Text = Properties.Resources.IDS_RESTART_ONLY_PROMPT1;
                            lblLine2.Text = Properties.Resources.IDS_RESTART_ONLY_PROMPT2;
                            btnRestart.Text = Properties.Resources.IDS_STR_OK;
                            btnRestart.Location = new Point(134, 68);
                            btnCancel.Location = new Point(225, 68);
                            Size = new Size(458, 134);
                            btnResume.Visible = false;
                        }
                        else
                        {
                            //Both resuming and restarting are possible
                            lblLine1.Text = Properties.Resources.IDS_RESUME_RESTART_PROMPT1;
                            lblLine2.Text = Properties.Resources.IDS_RESUME_RESTART_PROMPT2;
                            // Both buttons keep their designer positions here; only the resume
                            // label and the prompts change.
                            btnResume.Text = Properties.Resources.IDS_STR_RESUME;
                            btnRestart.Visible = true;
                        }
                        break;
                }
            }

            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TR_ERRORS, "", "Exception: " + ex.Message);

                // Rethrown after tracing, so a failure while building the form reaches the caller
                // of ShowResumeConfirmBox and no dialog is shown.
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_ERRORS, "ResubmitConfirmBox::ResubmitConfirmBox()");
            }
        }

        public static DialogResult ShowResumeConfirmBox(EnumStudyStartType enumStudyStartType, bool isRestartOnly)
        {
            TraceMe.Entry(TraceMe.TR_MAX, "ResubmitConfirmBox::ShowResumeConfirmBox()");

            try
            {
                ResubmitConfirmBox confirmBox = new ResubmitConfirmBox(enumStudyStartType, isRestartOnly);
                // Blocks until the form closes. The DialogResult returned by ShowDialog is ignored
                // in favour of the static field.
                confirmBox.ShowDialog();
            }

            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TR_MAX, "", "Exception: " + ex.Message);

                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_MAX, "ResubmitConfirmBox::ShowResumeConfirmBox()");
            }

            return m_dlgResult;
        }

        private void btnResume_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceMe.TR_MAX, "ResubmitConfirmBox::btnResume_Click()");

            try
            {
                m_dlgResult = DialogResult.Yes;
                Close();
            }

            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TR_MAX, "", "Exception: " + ex.Message);

                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_MAX, "ResubmitConfirmBox::btnResume_Click()");
            }
        }

        private void btnRestart_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceMe.TR_MAX, "ResubmitConfirmBox::btnRestart_Click()");

            try
            {
                m_dlgResult = DialogResult.No;
                Close();
            }

            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TR_MAX, "", "Exception: " + ex.Message);

                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_MAX, "ResubmitConfirmBox::btnRestart_Click()");
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceMe.TR_MAX, "ResubmitConfirmBox::btnCancel_Click()");

            try
            {
                // Pressing Esc also arrives here, because this button is the form's CancelButton.
                m_dlgResult = DialogResult.Cancel;
                Close();
            }

            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TR_MAX, "", "Exception: " + ex.Message);

                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_MAX, "ResubmitConfirmBox::btnCancel_Click()");
            }
        }
    }
}
