/*
 * Event handlers for the main console form: startup, the method combo's running-acquisition
 * display, MRU list updates from panes, menu refresh after pane commands, and shutdown. At load,
 * every pane in the pane manager is asked to do its loading work, and failures are gathered into
 * one warning. The method combo is then set from the acquisition engine's loaded method whenever a
 * run holds the instrument. Panes push MRU lists through NotifyPaneDataChanged, which refills the
 * method and worklist drop-downs without triggering their selection logic. On closing, panes are
 * ordered by context and shutdown priority and may veto before any of them is closed.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using System.Windows.Media;
    using TelriVio;
    using AgtVoyAcgEngLib;
    using FenroMex;
    using AgtVoyEngLauncherLib;
    using BravaTro;
    using PelriBex;
    using AgtVoyTrace;
    using AgtVoyWklsEngLib;
    using AgtMassHunterAcquisition.Classes;
    using AgtMassHunterAcquisition.Properties;
    using AgtVoyContextInfo;
    using AgtVoyDisplayErrorMessage = BravaTro.SyvaTiaDisplayErrorMessage;
    using IAgtVoyConsolePane = FenroMex.ITallalorVoyConsolePane;

    public partial class AppConsoleForm : Form
    {
        /// <summary>The method the command line names (/Method=), opened in the method pane at load; null for none.</summary>
        internal string MethodToOpen { get; set; }

        private void AppConsoleForm_Load(object sender, EventArgs e)
        {
            const string CallerName = "AppConsoleForm.AppConsoleForm_Load";
            // Every path out of the try, including early failures, reaches the finally that clears
            // m_isStartUp and traces the exit.
            TraceMe.Entry(VerbLevelEnum.Level1, CallerName);
            try
            {
                // Disabling Hardware Acceleration of WPF
                if (m_appConfigInfoProvider.AppInfo.IsDisableHwAccelerationOfWPFNull() == false &&
                    m_appConfigInfoProvider.AppInfo.DisableHwAccelerationOfWPF)
                {
                    UseSoftwareRenderingForWpf();
                }

                m_statusBarMgr.InitializeStatusBar();
                m_statusBarMgr.UpdateKeys();
                LoadReportMenus();

                // Free space to the right of the last toolstrip item, shared equally between the
                // two combos. Example: width 800 and last item right edge 690 give margin 110, so
                // each combo grows by (110 - 10) / 2 = 50, leaving 10 pixels spare. A margin under
                // 10 shrinks both.
                int margin = ConsoleToolStrip.Width - ConsoleToolStrip.Items[ConsoleToolStrip.Items.Count - 1].Bounds.Right;

                ddlMethod.Width += (margin - 10) / 2;
                ddlWorklist.Width += (margin - 10) / 2;

                // Menu items are enabled or disabled to match the compliance state read once at
                // load.
                m_appMenuMgr.HandleComplianceMenuItems(m_complianceHandler.IsComplianceOn());

                // The study engine is initialized only for the "Console" application id, compared
                // case-insensitively. Otherwise m_studyEng stays unset, and UpdateMethodCombo
                // treats that like an unlocked study.
                if (string.Equals("Console", m_applicationId, StringComparison.OrdinalIgnoreCase))
                {
                    InitializeStudyEng();
                }

                List<string> errorMessageList = new List<string>();

                // A pane that fails to load does not stop the others. Its display name and message
                // are queued so that one dialog reports every failure after the loop.
                foreach (KeyValuePair<string, IAgtVoyConsolePane> par in m_paneMgr.PaneControlList)
                {
                    // A null control is only traced, not reported to the user, because it has no
                    // PaneList display name to show.
                    if (par.Value == null)
                    {
                        TraceMe.TraceWarning(VerbLevelEnum.Level1, CallerName, System.String.Concat("Pane Id: ", par.Key, " control is null."));
                        continue;
                    }

                    try
                    {
                        par.Value.PerformLoadingOperations(null);
                    }
                    catch (Exception ex)
                    {
                        TraceMe.TraceWarning(VerbLevelEnum.Level1, CallerName, ex.ToString());
                        string errmsg = string.Format(CultureInfo.CurrentCulture, Resources.Console_PerformLoadOperationFailed, this.m_paneMgr.PaneList[par.Key].DisplayName, ex.Message);
                        errorMessageList.Add(errmsg);
                    }
                }

                // A method handed on the command line (/Method=<path>, as 020's View > Method starts the
                // offline method editor) is opened in the method pane.
                IAgtVoyConsolePane methodPane;
                // The method is loaded only when a method pane control exists. This happens after
                // all panes finished PerformLoadingOperations, so the pane is ready to take the
                // command.
                if (MethodToOpen != null && m_paneMgr.PaneControlList.TryGetValue("MethodPane", out methodPane) && methodPane != null)
                {
                    object loaded;
                    string loadMessage;
                    methodPane.ExecuteCommand("LoadAcquisitionMethod", new object[] { MethodToOpen }, out loaded, out loadMessage);
                }

                // Runs after any method load, so a running acquisition's method replaces what the
                // combo shows.
                this.UpdateMethodCombo();

                if (errorMessageList.Count > 0)
                {
                    // Only the initial capacity is estimated here, at 50 characters per message;
                    // longer messages still fit.
                    StringBuilder messageString = new StringBuilder(errorMessageList.Count * 50);
                    for (int index = 0; index < errorMessageList.Count; index++)
                    {
                        messageString.Append(errorMessageList[index]).Append(Environment.NewLine);
                    }

                    // Each message was followed by a newline, so removing one newline's length
                    // strips the trailing separator. Example: messages "A" and "B" give "A\r\nB".
                    // This runs only when the list has at least one entry.
                    messageString.Length -= Environment.NewLine.Length;

                    MessageBox.Show(this, messageString.ToString(), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                // Sets the menu item the save-layout split button runs when its main part is
                // clicked.
                tsBtnSaveLayout.DefaultItem = saveToolStripMenuItem;

                // Force the console window in front of all open windows
                this.Activate();
            }
            catch (Exception exc)
            {
                TraceMe.TraceException(VerbLevelEnum.Level1, CallerName, exc);
                // Any startup failure outside the per-pane loop is both traced and shown to the
                // user. The form still opens.
                AgtVoyDisplayErrorMessage.Show(exc);
            }
            finally
            {
                this.m_isStartUp = false;
                TraceMe.Exit(VerbLevelEnum.Level1, CallerName);
            }
        }

        /// <summary>
        /// Kept apart from the Load handler: the WPF assembly it needs is loaded only when this runs
        /// (runtimes without WPF then still load the console).
        /// </summary>
        private static void UseSoftwareRenderingForWpf()
        {
            // ProcessRenderMode applies to every WPF element in the process, so it has effect only
            // if set before WPF content renders. That is why it runs at the start of Load.
            RenderOptions.ProcessRenderMode = System.Windows.Interop.RenderMode.SoftwareOnly;
        }

        private void UpdateMethodCombo()
        {
            const string CallerName = "AppConsoleForm.UpdateMethodCombo";
            TraceMe.Entry(VerbLevelEnum.Level1, CallerName);
            try
            {
                // Nothing is changed while the worklist engine is absent or not running.
                if (this.m_WklsEng != null && this.m_WklsEng.IsRunning())
                {
                    // Without a locked study and with no worklist or single sample acquiring, the
                    // combo is switched to its idle state and the loaded method is not queried. A
                    // locked study, or a run in progress, falls through to show the method the
                    // acquisition engine has loaded.
                    if (this.m_studyEng == null || !this.m_studyEng.Lock)
                    {
                        if (IsConsoleWorklistRunning() == false && IsConsoleSampleRunning() == false)
                        {
                            UpdateMRUMethodsComboboxState(false, true, null);
                            return;
                        }
                    }

                    if (this.m_AcqEng != null)
                    {
                        string methodPath = null;

                        try
                        {
                            this.m_AcqEng.GetMethodNameLoaded(ref methodPath);
                        }
                        catch (COMException e)
                        {
                            TraceMe.TraceError(VerbLevelEnum.Level1, CallerName,
                                               "m_AcqEng.GetMethodNameLoaded call failed. #Exception: " + e.ToString());
                            // Rethrown only to reach the outer catch, which logs it and leaves the
                            // combo unchanged. A COM failure here therefore never escapes this
                            // method.
                            throw;    
                        }

                        // An empty or null path from the engine leaves the combo as it was.
                        if (string.IsNullOrEmpty(methodPath) == false)
                        {
                            this.UpdateMRUMethodsComboboxState(true, false, methodPath);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceError(VerbLevelEnum.Level1, CallerName,
                                   "Failed to determine worklist / sample run or to set display blank value in method combo of Console, ignoring this. #Exception: " + ex.ToString());
            }
            finally
            {
                TraceMe.Exit(VerbLevelEnum.Level1, CallerName);
            }
        }

        private bool IsConsoleWorklistRunning()
        {
            const string CallerName = "AppConsoleForm.IsConsoleWorklistRunning";
            TraceMe.Entry(VerbLevelEnum.Level5, CallerName);

            object worklistDataManager = null;
            bool retVal = false;

            try
            {
                if (this.m_WklsEng == null)
                {
                    return false;
                }

                // The data manager is a COM object from the engine. The finally hands it to
                // ReleaseComObject on every path, including when it is null or the query throws.
                worklistDataManager = this.m_WklsEng.GetWorklistDataManager();

                if (worklistDataManager != null && this.m_WklsEng != null && this.m_WklsEng.IsRunning())
                {
                    // Asks whether the engine's own worklist, represented by this data manager, is
                    // the one running, not merely whether any worklist is running.
                    retVal = this.m_WklsEng.IsThisWorklistRunning(worklistDataManager);
                }
            }
            catch (COMException ex)
            {
                TraceMe.TraceException(VerbLevelEnum.Level1, CallerName, ex);
            }
            finally
            {
                ReleaseComObject(worklistDataManager);

                TraceMe.Exit(VerbLevelEnum.Level5, CallerName);
            }

            return retVal;
        }

        private bool IsConsoleSampleRunning()
        {
            const string CallerName = "AppConsoleForm.IsConsoleSampleRunning";
            TraceMe.Entry(VerbLevelEnum.Level5, CallerName);
            try
            {
                if (this.m_WklsEng == null)
                {
                    return false;
                }

                object curSample;
                string curSubStatus;

                this.m_WklsEng.GetCurrentAcquisitionSampleInfo2(out curSample, out curSubStatus);

                // With no sample object, any non-empty sub-status counts as a sample running.
                if (curSample == null)
                {
                    return !string.IsNullOrEmpty(curSubStatus);
                }

                string strCurSample = curSample.ToString();
                int curSampleIndex;

                // A sample value whose text parses to -1 marks a single-sample run. Example: "-1"
                // gives true, while "5" or non-numeric text gives false.
                if (int.TryParse(strCurSample, out curSampleIndex) && curSampleIndex == -1)
                {
                    return true;
                }

                return false;
            }
            catch (COMException ex)
            {
                TraceMe.TraceException(VerbLevelEnum.Level1, CallerName, ex);
                return false;
            }
            finally
            {
                TraceMe.Exit(VerbLevelEnum.Level5, CallerName);
            }
        }

        /// <summary>
        /// Shows the report error's message with the console title; the report options are not
        /// consulted.
        /// </summary>
        private void rm_Error(Agilent.MassSpectrometry.Reporting.IReportOptions reportOptions, Exception error)
        {
            MessageBox.Show(error.Message, Resources.Console_MessageBoxTitle);
        }

        #region IFcAgtVoy3PaneEvent Interface Implementation

        /// <summary>
        /// Called after a pane finishes a command. Every pane's current menu is re-read, since a
        /// command in one pane can change what any pane offers.
        /// </summary>
        void ifcAcqPaneEvent_CommandExecutionCompleted(string command, bool bStatus, object result, string errMsg)
        {
            const string CallerName = "AppConsoleForm.ifcAcqPaneEvent_CommandExecutionCompleted";
            TraceMe.Entry(VerbLevelEnum.Level1, CallerName);
            try
            {
                // A null or empty command name skips the refresh entirely.
                if (string.IsNullOrEmpty(command))
                {
                    return;
                }

                bool acquired = false;
                object lockObject = this.m_waitObject;
                try
                {
                    // The ref overload sets acquired only once the lock is really held, so the
                    // finally never calls Exit on a lock it does not own. m_waitObject serializes
                    // this refresh with other code locking the same object.
                    Monitor.Enter(lockObject, ref acquired);

                    foreach (string paneTitle in m_paneMgr.PaneControlList.Keys)
                    {
                        IAgtVoyConsolePane pane = m_paneMgr.PaneControlList[paneTitle];
                        if (pane == null)
                        {
                            continue;
                        }

                        IMenuInfo[] menu;
                        // A pane returning a null menu keeps its current menu items in the menu
                        // manager.
                        pane.GetCurrentMenu(out menu);

                        if (menu != null)
                        {
                            m_appMenuMgr.RefreshMenuItems(paneTitle, menu);
                        }
                    }
                }
                finally
                {
                    if (acquired)
                    {
                        Monitor.Exit(lockObject);
                    }
                }
            }
            catch (Exception ex)
            {
                // Traced and rethrown, so the event source sees the failure.
                TraceMe.TraceException(VerbLevelEnum.Level7, CallerName, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(VerbLevelEnum.Level7, CallerName);
            }
        }

        /// <summary>
        /// Handles data-change notifications from panes. Only the "MRU" event of the method and
        /// worklist panes is acted on; every other pane or event id is ignored.
        /// </summary>
        void ifcAcqPaneEvent_NotifyPaneDataChanged(string PaneID, string EventID, object ParamList)
        {
            const string CallerName = "AppConsoleForm.ifcMethodPaneEvent_NotifyPaneDataChanged";

            const string PaneIDMethodPane = "MethodPane";
            const string PaneIDWorklistPane = "WorklistPane";
            
            const string MRUEventId = "MRU";

            TraceMe.Entry(VerbLevelEnum.Level3, CallerName + "()");
            try
            {
                switch (PaneID)
                {
                    case PaneIDMethodPane:
                        if (EventID == MRUEventId)
                        {
                            if (ParamList != null)
                            {
                                // The pane's list becomes the menu manager's MRU list, and the
                                // combo is rebuilt from it. The first entry is treated as the
                                // current method.
                                m_appMenuMgr.MRUMethods = ParamList as List<string>;

                                if (m_appMenuMgr.MRUMethods.Count > 0)
                                {
                                    ddlMethod.Items.Clear();
                                    ddlMethod.ShowOnlyFileName = true;
                                    ddlMethod.MRUList = m_appMenuMgr.MRUMethods.ToArray();
                                    this.m_currentMethod = m_appMenuMgr.MRUMethods[0];

                                    // The flag is cleared only for the programmatic selection. The
                                    // finally restores it even if the assignment throws, so user
                                    // selections later go through the normal path again.
                                    this.m_methodPerformSelectIndexChange = false;
                                    try
                                    {
                                        ddlMethod.SelectedIndex = 0;
                                    }
                                    finally
                                    {
                                        this.m_methodPerformSelectIndexChange = true;
                                    }
                                }
                                else if (ddlMethod.Items.Count == 0)
                                {
                                    ddlMethod.Items.Insert(0, Resources.NoRecentMethod);

                                    m_methodPerformSelectIndexChange = false;
                                    try
                                    {
                                        ddlMethod.SelectedItem = ddlMethod.Items[0];
                                    }
                                    finally
                                    {
                                        m_methodPerformSelectIndexChange = true;
                                    }
                                }
                            }
                            else
                            {
                                // A null list means no current method. The selection is cleared,
                                // but the combo items are kept.
                                m_currentMethod = string.Empty;

                                this.m_methodPerformSelectIndexChange = false;
                                try
                                {
                                    ddlMethod.SelectedIndex = -1;
                                }
                                finally
                                {
                                    this.m_methodPerformSelectIndexChange = true;
                                }
                            }
                        }
                        break;

                    case PaneIDWorklistPane:
                        if (EventID == MRUEventId)
                        {
                            if (ParamList != null)
                            {
                                // Same handling as the method pane, but an empty worklist MRU list
                                // leaves the combo untouched, with no placeholder.
                                m_appMenuMgr.MRUWorklists = ParamList as List<string>;


                                if (m_appMenuMgr.MRUWorklists.Count > 0)
                                {
                                    ddlWorklist.Items.Clear();
                                    ddlWorklist.ShowOnlyFileName = true;
                                    ddlWorklist.MRUList = m_appMenuMgr.MRUWorklists.ToArray();
                                    this.m_currentWklst = m_appMenuMgr.MRUWorklists[0];

                                    this.m_wklstPerformSelectIndexChange = false;
                                    try
                                    {
                                        ddlWorklist.SelectedIndex = 0;
                                    }
                                    finally
                                    {
                                        this.m_wklstPerformSelectIndexChange = true;
                                    }
                                }
                            }
                            else
                            {
                                // Clears the current worklist and its selection without removing
                                // the combo items.
                                m_currentWklst = string.Empty;

                                this.m_wklstPerformSelectIndexChange = false;
                                try
                                {
                                    ddlWorklist.SelectedIndex = -1;
                                }
                                finally
                                {
                                    this.m_wklstPerformSelectIndexChange = true;
                                }
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any failure is traced and swallowed, so a bad notification never reaches the
                // pane that raised it.
                TraceMe.TraceException(VerbLevelEnum.Level3, CallerName, ex.ToString());
                return;
            }
            finally
            {
                TraceMe.Exit(VerbLevelEnum.Level3, CallerName);
            }
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            const string CallerName = "AppConsoleForm.Form1_FormClosing";

            TraceMe.Entry(VerbLevelEnum.Level1, CallerName);
            try
            {
                // CanCloseConsole gets the event args and can veto the close before any pane is
                // contacted.
                if (this.CanCloseConsole(e) == false)
                {
                    e.Cancel = true;
                    return;
                }

                TraceMe.TraceInfo(VerbLevelEnum.Level3, CallerName, "Attempting to call PerformClosingOperations and ClosePane on panes. Current context '{0}' panes will be asked first.", this.m_contextManager.CurrentContext.Name);

                // Pairs each context's supported pane ids with the registered panes,
                // case-insensitively. Panes of the current context sort first (0) and all others
                // after (int.MaxValue). Within that, panes sort by ShutdownPriority, with a null
                // priority last. Example: current-context panes with priorities 2 and null, plus
                // another context's pane with priority 1, run in the order 2, null, 1.
                var panes = (from c in this.m_contextManager.ContextInfo
                             from sp in c.SupportedPanes
                             from p in this.m_paneMgr.PaneList
                             where string.Equals(sp, p.Key, StringComparison.OrdinalIgnoreCase)
                             let priority = (p.Value.Row.IsShutdownPriorityNull() ? int.MaxValue : p.Value.Row.ShutdownPriority)
                             let contextPriority = (object.ReferenceEquals(c, this.m_contextManager.CurrentContext) ? 0 : int.MaxValue)
                             orderby contextPriority, priority
                             select new
                             {
                                 paneId = p.Key,
                                 paneControl = this.m_paneMgr.GetPaneControl(p.Key),
                                 ShutdownPriority = priority
                             })
                            /*  Distinct is required as any context can support any number of panes. 
                             *  If there are more than 1 context displaying same pane then Distinct will ensure that it gets called only once */
                            .Distinct().ToArray();

                // Starts true, so when closing operations are skipped, or every pane throws, the
                // close goes ahead.
                bool performClosingOperations = true;

                if (m_performClosingOperations)
                {
                    // The first pane answering false stops the loop, and the close is cancelled
                    // below. A pane that throws is logged and passed over, leaving the previous
                    // answer in force.
                    foreach (var pane in panes)
                    {
                        try
                        {
                            TraceMe.TraceInfo(VerbLevelEnum.Level3, CallerName, "Attempting to PerformClosingOperations on paneId '{0}', ShutdownPriority={1}.", pane.paneId, pane.ShutdownPriority.ToString(CultureInfo.InvariantCulture));
                            performClosingOperations = pane.paneControl.PerformClosingOperations();
                            if (!performClosingOperations)
                            {
                                TraceMe.TraceInfo(VerbLevelEnum.Level3, CallerName, "PerformClosingOperations on paneId '{0}' aborted Console shutdown.", pane.paneId);
                                break;
                            }
                        }
                        catch (Exception ex)
                        {
                            TraceMe.TraceError(VerbLevelEnum.Level1, CallerName, "PerformClosingOperations on paneId '{0}' resulted into an exception. Console shutdown will be continued since this pane is not in valid state to participate in shutdown sequence. Exception: {1}", pane.paneId, ex);
                        }
                    }
                }

                // Returning here, before any ClosePane call, means a veto leaves every pane open.
                if (performClosingOperations == false)
                {
                    e.Cancel = true;
                    return;
                }

                // All panes are closed in the same order, and a failing pane does not stop the
                // rest.
                foreach (var pane in panes)
                {
                    try
                    {
                        TraceMe.TraceInfo(VerbLevelEnum.Level3, CallerName, "Attempting to perform ClosePane on paneId '{0}'", pane.paneId);
                        pane.paneControl.ClosePane();
                    }
                    catch (Exception ex)
                    {
                        TraceMe.TraceError(VerbLevelEnum.Level1, CallerName, "ClosePane operation on paneId '{0}' resulted into an exception. Console shutdown will be continued since this pane is not in valid state to participate in shutdown sequence. Exception: {1}", pane.paneId, ex);
                    }
                }

                // Settings are saved only after the panes are closed. The layout of the current
                // context is saved only when layouts are supported and closing operations ran.
                this.m_statusBarMgr.SaveDiskSettings();

                if (m_appConfigInfoProvider.LayoutSupported && m_performClosingOperations)
                {
                    this.SaveLastUsedLayout(this.m_contextManager.CurrentContext.Name, this.m_contextManager.CurrentContextLayout);
                }

                this.m_settingsManager.SaveConsoleSettings();
            }
            catch (Exception ex)
            {
                // A failure in this sequence is only traced. e.Cancel stays as it was, so the form
                // still closes.
                TraceMe.TraceException(VerbLevelEnum.Level1, CallerName, ex);
            }
            finally
            {
                TraceMe.Exit(VerbLevelEnum.Level1, CallerName);
            }
        }

        #endregion
    }
}
