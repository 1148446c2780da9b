using System;
using System.Windows.Forms;
using AgtVoyEngLauncherLib;
using TelriVio;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using IAgtStudyEng = TelriVio.ITallalorStudyEng;

namespace Agilent.MSAcquisition.AgtStudyManager
{
    // Written from their callers (frmStudyManager_Load, the designer's FormClosing hook): connecting to the study
    // engine at load and letting go of it when the window closes.
    public partial class StudyManager
    {
        /// <summary>
        /// Gets the study engine from the engine launcher and listens to its NotifyChanged events.
        /// </summary>
        private void InitializeStudyEngine()
        {
            TraceMe.Entry(1, "frmStudyManager::InitializeStudyEngine()");
            try
            {
                object studyEngine = null;
                IAgtVoyEngLauncher launcher = new AgtVoyEngLauncherClass();
                launcher.GetEngine("StudyEng", ref studyEngine);
                m_ifcStudyEngine = (IAgtStudyEng)studyEngine;
                ((ITallalorStudyEngEvents_Event)studyEngine).NotifyChanged += StudyEng_NotifyChanged;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "", "Exception: " + ex.Message);
                throw new Exception(Properties.Resources.IDS_ERR_STUDYENG_INIT_FAILED + " " + ex.Message, ex);
            }
            finally
            {
                TraceMe.Exit(1, "frmStudyManager::InitializeStudyEngine()");
            }
        }

        /// <summary>
        /// A user's close is confirmed first (unless a failed start turned the question off); then the window stops
        /// listening to the study engine .
        /// </summary>
        private void frmStudyManager_FormClosing(object sender, FormClosingEventArgs e)
        {
            TraceMe.Entry(1, "frmStudyManager::frmStudyManager_FormClosing()");
            try
            {
                if (m_bShowCloseDialog && e.CloseReason == CloseReason.UserClosing
                    && Utilities.ShowQuestion(this, Properties.Resources.IDS_STR_EXIT_STUDY_MANAGER) != DialogResult.Yes)
                {
                    e.Cancel = true;
                    return;
                }
                if (m_ifcStudyEngine != null)
                {
                    ((ITallalorStudyEngEvents_Event)m_ifcStudyEngine).NotifyChanged -= StudyEng_NotifyChanged;
                    m_ifcStudyEngine = null;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "", "Exception: " + ex.Message);
            }
            finally
            {
                TraceMe.Exit(1, "frmStudyManager::frmStudyManager_FormClosing()");
            }
        }
    }
}
