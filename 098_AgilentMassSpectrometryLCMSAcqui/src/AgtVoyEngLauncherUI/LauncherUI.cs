/*
 * Runs a minimized tray form that shows the state of three engines reported by a COM launcher
 * object and lets the user start them, shut them down, or exit. On Load the form creates the
 * launcher, subscribes to its state-change event, then pulls the current states once. Both that
 * pull and later events go through EngineStateChanged, which moves onto the UI thread, stores each
 * known engine's state, and sets the tray icon and which menu item is enabled. Shutdown is refused
 * while a console or study manager process runs from this launcher's own folder, or while the
 * launcher says the engines are not ready. Exit detaches the event before closing.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using System.Diagnostics;

using AgtVoyEngLauncherLib;

using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using AgtVoyException = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyException;
using IAgtVoyUserMessage = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.ITallalorVoyUserMessage;
using AgtVoyUserMessage = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyUserMessage;
using AgtVoyDisplayErrorMessage = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.SyvaTiaDisplayErrorMessage;

using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyEngLauncherUI.Properties;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyComErrorCodes;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyEngLauncherUI
{
    public partial class LauncherUI : Form
    {
        #region Declarations
        /// <summary>
        /// Created in LauncherUI_Load and set to null by CleanUp; every menu handler calls through
        /// it, so it is only usable between those two points.
        /// </summary>
        private IAgtVoyEngLauncher m_pEngineLauncher = null;
        /// <summary>
        /// The same launcher object seen through its event interface, kept so CleanUp can remove
        /// the handler it attached.
        /// </summary>
        private IAgtVoyEngLauncherEvents_Event m_pEngineLauncherEvents;

        /// <summary>
        /// Last reported state per engine, written only on the UI thread. Before the first report
        /// each holds the default EngineState value, and an engine missing from a report keeps its
        /// previous value.
        /// </summary>
        private EngineState m_AcqEngineState;
        private EngineState m_WklsEngineState;
        private EngineState m_StudyengineState;

        #endregion

        /// <summary>
        /// The trace module key is set before any traced method of this form can run.
        /// </summary>
        public LauncherUI()
        {            
            TraceMe.TR_SET_MODULE(Globals.TRACE_KEY);
            InitializeComponent();
        }

        /// <summary>
        /// The handler is attached before the first pull of states, so a change reported while the
        /// pull is in progress is still delivered rather than lost.
        /// </summary>
        private void LauncherUI_Load(object sender, EventArgs e)
        {
            m_pEngineLauncher = new AgtVoyEngLauncherClass();
            m_pEngineLauncherEvents = (IAgtVoyEngLauncherEvents_Event)m_pEngineLauncher;
            m_pEngineLauncherEvents.OnEngineStateChanged += m_pEngineLauncherEvents_OnEngineStateChanged;
            InitializeLauncherUI();
        }

        /// <summary>
        /// Removes the handler before dropping the launcher reference, so no state event reaches a
        /// form that is closing.
        /// </summary>
        private void CleanUp()
        {
            m_pEngineLauncherEvents.OnEngineStateChanged -= m_pEngineLauncherEvents_OnEngineStateChanged;
            m_pEngineLauncher = null;
        }

        /// <summary>
        /// Seeds the state fields and the tray display from the launcher's current states. Any
        /// failure is traced and rethrown, so it propagates out of LauncherUI_Load.
        /// </summary>
        private void InitializeLauncherUI()
        {
            TraceMe.Entry(TraceMaskConstants.TM_GEN, "LauncherUI::InitializeLauncherUI");

            try
            {
                System.Array engineNames = null, engineStates = null;

                // Fills two parallel arrays, where entry i of the names matches entry i of the
                // states.
                m_pEngineLauncher.GetEngineStates(out engineNames, out engineStates);

                EngineStateChanged(engineNames, engineStates);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMaskConstants.TM_GEN, "LauncherUI::InitializeLauncherUI", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMaskConstants.TM_GEN, "LauncherUI::InitializeLauncherUI");
            }
        }

        /// <summary>
        /// Matches the signature of EngineStateChanged, so that method can queue itself onto the UI
        /// thread.
        /// </summary>
        private delegate void OnEngineStatusChanged_CallBack(System.Array engineNames, System.Array engineStates);

        private void EngineStateChanged(System.Array engineNames, System.Array engineStates)
        {

            TraceMe.Entry(TraceMaskConstants.TM_EVENT, "LauncherUI::EngineStateChanged");
            try
            {
                // The COM event can arrive on a thread other than the one that owns the form.
                // BeginInvoke queues this same method on the UI thread and returns without
                // waiting. Any exception from the queued run is raised on the UI thread, not to
                // this caller.
                if (this.InvokeRequired)
                {

                    #region Invoke this method async
                    OnEngineStatusChanged_CallBack d = new OnEngineStatusChanged_CallBack(EngineStateChanged);
                    this.BeginInvoke(d, new object[] { engineNames, engineStates });
                    #endregion
                }
                else
                {
                    #region Invocation by the caller thread itself

                    // Walks the names in step with the states. Names other than the three listed
                    // are ignored, and engineStates must have at least as many entries as
                    // engineNames.
                    for (int i = 0; i < engineNames.GetLength(0); i++)
                    {
                        switch (engineNames.GetValue(i).ToString())
                        {
                            case "AcqEng":
                                {
                                    m_AcqEngineState = (EngineState)engineStates.GetValue(i);
                                    TraceMe.TracePrint(TraceMaskConstants.TM_EVENT, "LauncherUI::EngineStateChanged", "AcqEng State = " + m_AcqEngineState.ToString());
                                }
                                break;
                            case "WklsEng":
                                {
                                    m_WklsEngineState = (EngineState)engineStates.GetValue(i);
                                    TraceMe.TracePrint(TraceMaskConstants.TM_EVENT, "LauncherUI::EngineStateChanged", "WklsEng State = " + m_WklsEngineState.ToString());
                                }
                                break;
                            case "StudyEng":
                                {
                                    m_StudyengineState = (EngineState)engineStates.GetValue(i);
                                    TraceMe.TracePrint(TraceMaskConstants.TM_EVENT, "LauncherUI::EngineStateChanged", "StudyEng State = " + m_StudyengineState.ToString());
                                }
                                break;
                            default:
                                break;
                        }
                    }

                    #region Update status icon + context menu

                    // The icon and menu show "started" only when all three engines are running.
                    // For example, with AcqEng and WklsEng running but StudyEng in any other
                    // state, the terminated icon is shown, Start is enabled and Shutdown is
                    // disabled.
                    if (m_AcqEngineState == EngineState.enginesRunning
                         && m_WklsEngineState == EngineState.enginesRunning
                         && m_StudyengineState == EngineState.enginesRunning)
                    {
                        notifyEngLauncher.Icon = Properties.Resources.EngsStarted;

                        mnuShutdownEngines.Enabled = true;

                        mnuStartEngines.Enabled = false;
                    }
                    else
                    {
                        notifyEngLauncher.Icon = Properties.Resources.EngsTerminated;
                        
                        mnuStartEngines.Enabled = true;

                        mnuShutdownEngines.Enabled = false;
                    }

                    #endregion

                    #endregion
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMaskConstants.TM_EVENT, "LauncherUI::EngineStateChanged", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMaskConstants.TM_EVENT, "LauncherUI::EngineStateChanged");
            }
        }

        /// <summary>
        /// Entry point for the launcher's COM event. The arrays are only read here. Exceptions are
        /// traced and swallowed, so none propagate back into the event source.
        /// </summary>
        private void m_pEngineLauncherEvents_OnEngineStateChanged(ref Array engineNames, ref Array engineStates)
        {
            TraceMe.Entry(TraceMaskConstants.TM_GEN, "LauncherUI::m_pEngineLauncherEvents_OnEngineStateChanged");
            try
            {
                EngineStateChanged(engineNames, engineStates);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMaskConstants.TM_GEN, "LauncherUI::m_pEngineLauncherEvents_OnEngineStateChanged", "Error: " + ex.Message);
            }
            finally
            {
                TraceMe.Exit(TraceMaskConstants.TM_GEN, "LauncherUI::m_pEngineLauncherEvents_OnEngineStateChanged");
            }
        }

        #region Context menu button clicks

        /// <summary>
        /// CleanUp runs first so no state event arrives during Close. If CleanUp throws, the catch
        /// still closes the form.
        /// </summary>
        private void mnuExit_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceMaskConstants.TM_GEN, "LauncherUI::mnuExit_Click");
            try
            {
                CleanUp();
                Close();
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMaskConstants.TM_GEN, "LauncherUI::mnuExit_Click", "Error: " + ex.Message);
                Close();
            }
            finally
            {
                TraceMe.Exit(TraceMaskConstants.TM_GEN, "LauncherUI::mnuExit_Click");
            }
        }

        /// <summary>
        /// A TallalorVoyException or COMException carries an error code, which DisplayErrorMessage
        /// maps to a specific message. Any other exception gets the generic start-failure message
        /// with the exception's details attached.
        /// </summary>
        private void mnuStartEngines_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceMaskConstants.TM_GEN, "LauncherUI::mnuStartEngines_Click");
            try
            {
                m_pEngineLauncher.StartupEngines();
            }
            catch (AgtVoyException ave)
            {
                DisplayErrorMessage(ave.ErrorCode, ave);
            }
            catch (COMException ce)
            {
                DisplayErrorMessage(ce.ErrorCode, ce);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMaskConstants.TM_GEN, "LauncherUI::mnuStartEngines_Click", "Error: " + ex.Message);

                IAgtVoyUserMessage pAgtVoyUserMessage = new AgtVoyUserMessage(UserMessageType.Error, Resources.IDS_ERR_FAILED_TO_START_ENGINES);
                pAgtVoyUserMessage.Details = AgtVoyDisplayErrorMessage.GetDetails(ex);

                AgtVoyDisplayErrorMessage.Show(pAgtVoyUserMessage);
            }
            finally
            {
                TraceMe.Exit(TraceMaskConstants.TM_GEN, "LauncherUI::mnuStartEngines_Click");
            }

        }

        /// <summary>
        /// Two guards run in order: running applications first, then the launcher's readiness.
        /// Either one shows an error balloon for BALLOON_TOOLTIP_TIMEOUT milliseconds and returns
        /// without calling ShutdownEngines. Any exception, including one rethrown by either helper,
        /// ends in the generic stop-failure message.
        /// </summary>
        private void mnuShutdownEngines_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceMaskConstants.TM_GEN, "LauncherUI::mnuShutdownEngines_Click");
            try
            {
                string errMsg = string.Empty;
                string engineName = string.Empty;
                if (IsApplicationRunning(ref engineName))
                {
                    string StrErrMsg = Resources.IDS_ERR_APP_RUNNING;
                    // The resource string is used as a format string, with the found application
                    // name or names as its only argument.
                    StrErrMsg = string.Format(StrErrMsg, engineName);
                    this.notifyEngLauncher.ShowBalloonTip(Globals.BALLOON_TOOLTIP_TIMEOUT, this.Text, StrErrMsg, ToolTipIcon.Error);
                    return;
                }

                if (!AreEnginesReadyToShutdown(out errMsg))
                {
                    // The launcher's explanation is appended directly after the fixed prefix. If
                    // the launcher leaves it empty, only the prefix is shown.
                    string StrFailureMessage = Resources.IDS_STR_ENGS_NOTREADY_FOR_SHUTDOWN + errMsg;
                    this.notifyEngLauncher.ShowBalloonTip(Globals.BALLOON_TOOLTIP_TIMEOUT, this.Text, StrFailureMessage, ToolTipIcon.Error);
                    return;
                }
                // Convert.ToInt16(false) yields 0, which is passed as the launcher's short
                // argument.
                m_pEngineLauncher.ShutdownEngines(Convert.ToInt16(false));
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMaskConstants.TM_GEN, "LauncherUI::mnuShutdownEngines_Click", "Error: " + ex.Message);

                IAgtVoyUserMessage pAgtVoyUserMessage = new AgtVoyUserMessage(UserMessageType.Error, Resources.IDS_ERR_FAILED_TO_STOP_ENGINES);
                pAgtVoyUserMessage.Details = AgtVoyDisplayErrorMessage.GetDetails(ex);

                AgtVoyDisplayErrorMessage.Show(pAgtVoyUserMessage);
            }
            finally
            {
                TraceMe.Exit(TraceMaskConstants.TM_GEN, "LauncherUI::mnuShutdownEngines_Click");
            }
        }

        #region Helper methods for IsReadyForShutdown

        /// <summary>
        /// Starts with an empty message and passes it by ref, so the launcher can fill in a reason.
        /// Errors are traced with the full exception text and rethrown to the caller.
        /// </summary>
        private bool AreEnginesReadyToShutdown(out string message)
        {
            bool isReady = true;
            message = string.Empty;

            string StrFuncName = "LauncherUI::AreEnginesReadyToShutdown";
            TraceMe.Entry(TraceMaskConstants.TM_GEN, StrFuncName);
            try
            {
                isReady = m_pEngineLauncher.IsReadyToShutdown(ref message);
                TraceMe.TracePrint(TraceMaskConstants.TM_GEN, StrFuncName, "Engines shutdown ready state = " + isReady.ToString());
            }
            catch (Exception Ex)
            {
                TraceMe.TracePrint(TraceMaskConstants.TM_GEN, StrFuncName, "Exception:- " + Ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMaskConstants.TM_GEN, StrFuncName);
            }

            return isReady;
        }

        /// <summary>
        /// Looks for processes named CONSOLE_EXE_NAME or STUDY_MANAGER_EXE_NAME whose executable
        /// sits in the same directory as this launcher. Copies running from other folders do not
        /// count. applicationName is reset to empty and then receives the display name of what was
        /// found.
        /// </summary>
        private bool IsApplicationRunning(ref string applicationName)
        {
            TraceMe.Entry(TraceMaskConstants.TM_GEN, "LauncherUI::IsApplicationRunning");
            try
            {
                bool isRunning = false;
                applicationName = string.Empty;
                try
                {
                    // The directory of this launcher's own executable is the reference that every
                    // candidate process is compared against.
                    string pathLauncher = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);

                    Process[] mainApp = Process.GetProcessesByName(Globals.CONSOLE_EXE_NAME);
                    foreach (Process mainPro in mainApp)
                    {
                        string exePath = null;
                        exePath = Path.GetDirectoryName(mainPro.MainModule.FileName);
                        // The third argument makes the directory comparison ignore case. The first
                        // match is enough, so the loop stops there.
                        if (string.Compare(pathLauncher, exePath, true) == 0)
                        {
                            isRunning = true;
                            applicationName = Resources.IDS_STR_MAINAPP_NAME;
                            break;
                        }
                    }

                    Process[] studyMgr = Process.GetProcessesByName(Globals.STUDY_MANAGER_EXE_NAME);
                    foreach (Process studyPro in studyMgr)
                    {
                        string exePath = null;
                        exePath = Path.GetDirectoryName(studyPro.MainModule.FileName);
                        if (string.Compare(pathLauncher, exePath, true) == 0)
                        {
                            isRunning = true;
                            // If the console was already found, the name is joined with the
                            // connector, giving console name, connector, then study manager name;
                            // otherwise it is just the study manager name.
                            if (string.IsNullOrEmpty(applicationName))
                            {
                                applicationName = Resources.IDS_STR_STUDYMGR_NAME;
                                break;
                            }
                            applicationName = applicationName + Resources.IDS_STR_AND_CONNECTOR + Resources.IDS_STR_STUDYMGR_NAME;
                            break;
                        }
                    }
                }
                catch
                {
                    // If the processes cannot be inspected, treat them as busy so the user tries again.
                    isRunning = true;
                }
                // Reached both after a normal scan and after the inner catch. If the inner catch
                // ran, applicationName may be empty or hold only the console name.
                TraceMe.TracePrint(TraceMaskConstants.TM_GEN, "LauncherUI::IsApplicationRunning", "IsApplicationRunning = " + isRunning.ToString());
                return (isRunning);
            }
            catch (Exception Ex)
            {
                TraceMe.TracePrint(TraceMaskConstants.TM_GEN, "LauncherUI::IsApplicationRunning", "Error: " + Ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMaskConstants.TM_GEN, "LauncherUI::IsApplicationRunning");
            }
        }

        #endregion

        #endregion

        #region Helper Methods
        /// <summary>
        /// Picks a message from the error code. An instrument connection failure and a missing
        /// instrument configuration each get a warning box that begins with the start-failure text;
        /// the connection case adds a hint to check the logbook. Every other code goes to the
        /// shared error display together with the exception. Exceptions raised while showing the
        /// message are traced and rethrown.
        /// </summary>
        private void DisplayErrorMessage(int errorCode, Exception ex)
        {
            string StrFunctionName = "LauncherUI::DisplayErrorMessage";
            TraceMe.Entry(TraceMaskConstants.TM_EVENT_HANDLER, StrFunctionName);
            try
            {
                switch (errorCode)
                {
                    case ComErrorCodes.Error_Specific_User_Instr_Connect_Fail:
                        System.Windows.Forms.MessageBox.Show(Resources.IDS_ERR_FAILED_TO_START_ENGINES + Environment.NewLine
                            + Resources.IDS_ERR_INSTR_CONNECTION_FAIL + Environment.NewLine
                            + Resources.IDS_STR_CHECK_LOGBOOK,
                            Resources.IDS_STR_LAUNCHERUI_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        break;
                    case ComErrorCodes.Error_Specific_User_No_Instr_Config:
                        System.Windows.Forms.MessageBox.Show(Resources.IDS_ERR_FAILED_TO_START_ENGINES + Environment.NewLine +
                            Resources.IDS_ERR_NO_INSTR_CONFIG, Resources.IDS_STR_LAUNCHERUI_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        break;
                    default:
                        AgtVoyDisplayErrorMessage.Show(ex);
                        break;
                }
            }
            catch (Exception Ex)
            {
                TraceMe.TracePrint(TraceMaskConstants.TM_EVENT_HANDLER, StrFunctionName, "Exception:- " + Ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMaskConstants.TM_EVENT_HANDLER, StrFunctionName);
            }
        }
        #endregion
    }
}
