/*
 * Entry point of the study submitter. It checks that the study engine is reachable, parses
 * optional edit-mode arguments, and applies compliance login and privilege checks. Only then does
 * it initialize and start a StudySubmitterProcess. Compliance state lives in static fields shared
 * by Main and ApplyCompliance, and ApplyCompliance relies on Init and Login having run first. Any
 * exception after the engine check is shown in an error message box and the program exits.
 */
using System;
using System.Windows.Forms;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtStudySubmitter.Properties;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtStudySubmitter
{
    static class Program
    {
        private static AgtCompliance m_AgtCompliance;
        private static AgtPrivilege m_AgtPrivilege;
        /// <summary>
        /// Set only by ApplyCompliance, either directly when compliance is off or through the
        /// SUBMIT_STUDY privilege. It decides whether startup continues.
        /// </summary>
        private static bool m_StartStudySubmitter = false;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            string studyPath = string.Empty;
            string displayMode = string.Empty;

            if (AreEnginesRunning())
            {
                try
                {
                    // Arguments are optional. For example, "/e path" gives Edit mode with that
                    // study path, while no arguments or any other first argument leave both the
                    // mode and the path empty.
                    if (args.GetLength(0) > 0)
                    {
                        // Edit mode
                        if (args[0].Equals("/Edit", StringComparison.CurrentCultureIgnoreCase) || args[0].Equals("/E", StringComparison.CurrentCultureIgnoreCase))
                        {
                            displayMode = "Edit";

                            // Edit mode without a non-empty second argument stops the program
                            // after a message instead of continuing with an empty path.
                            if (args.Length < 2 || string.IsNullOrEmpty(args[1]))
                            {
                                MessageBox.Show(Resources.IDS_ERR_EMPTY_STUDY_PATH, Resources.IDS_STUDYMGR_TITLE);
                                return;
                            }

                            studyPath = args[1];
                        }
                    }

                    bool bCompliance;
                    m_StartStudySubmitter = false;
                    m_AgtCompliance = new AgtCompliance();
                    m_AgtCompliance.Init();
                    // A false login ends the program without a message. With compliance off, Login
                    // returns true at once.
                    bCompliance = m_AgtCompliance.Login();
                    if (!bCompliance)
                    {
                        return;
                    }

                    if (!ApplyCompliance())
                    {
                        // StudyMgr needs to be closed.
                        return;
                    }

                    StudySubmitterProcess process = new StudySubmitterProcess();
                    process.DisplayMode = displayMode;
                    process.StudyPath = studyPath;

                    bool OkInit;
                    // The compliance wrapper is passed by ref to the process, and StartProcess
                    // runs only when Initialize returns true.
                    OkInit = process.Initialize(ref m_AgtCompliance);
                    if (true == OkInit)
                    {
                        process.StartProcess();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, Resources.IDS_STUDYMGR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show(Resources.IDS_STR_ENGS_NOTRUNNING, Resources.IDS_STUDYMGR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        static bool AreEnginesRunning()
        {
            bool rt = false;
            object objStudyEng = null;
            try
            {
                AgtVoyEngLauncherLib.IAgtVoyEngLauncher pLauncher = new AgtVoyEngLauncherLib.AgtVoyEngLauncherClass();
                // The engine counts as running only if the launcher returns a non-null StudyEng
                // object. Any exception, including failure to create the launcher, yields false.
                pLauncher.GetEngine("StudyEng", ref objStudyEng);
                if (null != objStudyEng)
                {
                    rt = true;
                }

                // Both COM references are released right away, since only the presence of the
                // engine is checked.
                if (null != pLauncher && System.Runtime.InteropServices.Marshal.IsComObject(pLauncher))
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(pLauncher);
                    pLauncher = null;
                }
                if (null != objStudyEng && System.Runtime.InteropServices.Marshal.IsComObject(objStudyEng))
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objStudyEng);
                    objStudyEng = null;
                }
            }
            catch (Exception)
            {
                rt = false;
            }
            return rt;
        }

        /// <summary>
        /// This method is to get the user privileges and enable/disable 
        /// actions on the Study submitter UI
        /// </summary>
        private static bool ApplyCompliance()
        {
            string[] privilegeList;
            if (false == m_AgtCompliance.IsComplianceOn())
            {
                m_StartStudySubmitter = true;
                return true;
            }
            m_AgtPrivilege = new AgtPrivilege();
            // Init throws if the privilege arrays come back null, and that exception propagates to
            // the message box in Main.
            m_AgtPrivilege.Init(m_AgtCompliance);
            privilegeList = null;
            m_AgtPrivilege.GetPrivilegeList(ref privilegeList);

            // Each granted privilege is passed to EnabledPrivilegeActions and ungranted ones are
            // skipped, so the start flag stays false unless SUBMIT_STUDY is granted.
            int iCount = privilegeList.GetLength(0);
            for (int privilegeIndex = 0;
                privilegeIndex < iCount; privilegeIndex++)
            {
                bool bGranted = m_AgtPrivilege.IsAssignedPrivilege(privilegeList[privilegeIndex]);
                if (true == bGranted)
                {
                    EnabledPrivilegeActions(privilegeList[privilegeIndex]);
                }
            }
            if (EnableDisableUserActionsOnUI())
            {
                return true;
            }
            return false;
        }

        private static void EnabledPrivilegeActions(string privilegeName)
        {
            switch (privilegeName)
            {
                // Only this privilege name is acted on; all others fall through to the default and
                // are ignored.
                case "SUBMIT_STUDY":
                    m_StartStudySubmitter = true;
                    break;
                default:
                    break;
            }
        }

        private static bool EnableDisableUserActionsOnUI()
        {
            // With compliance on and no SUBMIT_STUDY grant, the user is told and startup is
            // abandoned.
            if (false == m_StartStudySubmitter)
            {
                MessageBox.Show("Currently logged in user is not allowed to start study submitter.", "Study submitter" , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            return true;
        }
    }
}
