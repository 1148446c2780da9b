/*
 * Builds the main window for managing a queue of studies on a study engine reached through the
 * IAgtStudyEng interface: it shows pending, completed and current studies and sends start, stop,
 * lock and settings commands to the engine. The constructor only prepares tracing, the home path,
 * a 6-second timer and the help file path. The real start-up happens in frmStudyManager_Load:
 * compliance login and privileges, then the engine, the study tables, queue status, settings,
 * current study and lock state, in that order. Toolbar clicks arrive in
 * ultraToolbarsManager1_ToolClick. That handler forwards queue commands to the same engine
 * together with the compliance and security objects from m_AgtCompliance, and reports any failure
 * in a message box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.Schema;
using System.IO;
using System.Reflection; 

using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTabControl;

using Agilent.MassSpectrometry.LCMSAcquisition.AgtStudyInfoRW;
using IAgtStudyEng = TelriVio.ITallalorStudyEng;
using IAgtVoyScriptInfo = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyScriptInfo;
using AgtVoyScriptInfo = Agilent.MassSpectrometry.LCMSAcquisition.RalvoRo.TallalorVoyScriptInfo;
using IAgtSplashScreen = Agilent.MassSpectrometry.CommonControls.LansaLio.ILansaLio;
using TelriVio;
using AGTPICSYSSERVICESLib;
using AGTPICWORKLISTLib;
using AgtPicLayout;

using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;

namespace Agilent.MSAcquisition.AgtStudyManager
{
    public partial class StudyManager : System.Windows.Forms.Form
    {
        #region Private fields

        /// <summary>
        /// Starts at 1; nothing in this code changes it.
        /// </summary>
        int m_NumberOfDots = 1;

        /// <summary>
        /// Both tables start unassigned here; frmStudyManager_Load calls InitializeStudyTables, and
        /// that call returns the last completed study XML.
        /// </summary>
        private System.Data.DataTable m_PendingStudyTable;
        private System.Data.DataTable m_CompletedStudyTable;

        /// <summary>
        /// Every queue command, status query, settings read and lock query in this form goes
        /// through this engine reference. It must be set by InitializeStudyEngine before anything
        /// else in frmStudyManager_Load touches it.
        /// </summary>
        private IAgtStudyEng         m_ifcStudyEngine;
        /// <summary>
        /// Guard for the Lock toolbar case. frmStudyManager_Load sets it to false only while it
        /// sets the Lock button's Checked state from the engine, then sets it back to true. While
        /// it is false, the Lock case in ultraToolbarsManager1_ToolClick exits without acting.
        /// </summary>
        private bool                                m_bUpdateLock = true;
        /// <summary>
        /// Closed and set to null on both login-failure paths and again in the finally block of
        /// frmStudyManager_Load, so the null check there prevents a second Close.
        /// </summary>
        private IAgtSplashScreen m_ifcSplashScreen;
       
        /// <summary>
        /// A WinForms timer that ticks every 6000 ms (6 seconds) into TimeClock_Tick; the
        /// constructor creates and wires it but does not start it.
        /// </summary>
        private System.Windows.Forms.Timer          m_TimeClock;
        private decimal                             m_RemEstimatedRunTime = 0;
        private bool                                m_SupressExecOnLockFail = false;
        /// <summary>
        /// Filled in the constructor from UtilityClass.GetPicardHome and used as the root of the
        /// help file path.
        /// </summary>
        private string m_PicardHome;
        private bool  m_LastStatusTextBoxState;
        private bool m_ChangeADLockModeSettings;

        /// <summary>
        /// Set to an empty string in the constructor. frmStudyManager_Load passes it to
        /// UpdateEstimatedStartTime only when the queue is running at load time.
        /// </summary>
        private string m_CurrentStudyEstRunTime;
        /// <summary>
        /// Built as home directory, then "help", then the locale directory name, then "acq.chm";
        /// for example home C:\Base and locale en give C:\Base\help\en\acq.chm.
        /// </summary>
        private string m_helpFilePath;
        /// <summary>
        /// Created and logged in during frmStudyManager_Load; its ComplianceObject and
        /// SecurityObject travel with every start and stop call to the engine.
        /// </summary>
        private AgtCompliance m_AgtCompliance;
        private AgtPrivilege m_AgtPrivilege;
        private bool m_StartStudyManagerPrivilege;
        private bool m_CloseStudyManagerPrivilege;
        private bool m_SubmitStudyPrivilege;
        private bool m_StartStudyQueuePrivilege;
        private bool m_StopStudyQueuePrivilege;
        /// <summary>
        /// This flag and m_EditStudyPrivilege decide whether frmStudyManager_Load and the start
        /// handlers change the Enabled state of chkLockConsole and mnuEditWklstFrmStudy. Without
        /// the privilege, those controls are left as they are.
        /// </summary>
        private bool m_LockConsolePrivilege;
        private bool m_ChangeStudyOrderPrivilege;
        private bool m_DeleteStudyPrivilege;
        private bool m_ResubmitStudyPrivilege;
        private bool m_ChangeSettingsPrivilege;
        private bool m_EditStudyPrivilege;
        private bool m_EditStudyBySubmitterPrivilege;

        /// <summary>
        /// Start as an empty ID and -1, with no study or grid row recorded yet.
        /// </summary>
        private string m_SelectedStudyID = string.Empty;
        private int m_SelectedRowID = -1;
        /// <summary>
        /// Cleared on both early-exit paths of frmStudyManager_Load just before Close(), so the
        /// form closes without going through the normal path with this flag set.
        /// </summary>
        private bool m_bShowCloseDialog = true;

        //Settings for StandbyScript

        private bool m_UpdateStadByScriptSettings = true;
        /// <summary>
        /// Created empty with the form, so it is never null.
        /// </summary>
        private List<String> m_StatusQ = new List<String>();
        /// <summary>
        /// Created together with the form, before the constructor body runs.
        /// </summary>
        private IAgtVoyScriptInfo m_scriptInfo = 
            new AgtVoyScriptInfo();

        #endregion //Private fields

        #region Controls

        /// <summary>
        /// The controls below are assigned when the constructor calls InitializeComponent and are
        /// null before that call.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.UltraWinStatusBar.UltraStatusBar ultraStatusBar1;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmStudyManager_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmStudyManager_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmStudyManager_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmStudyManager_Toolbars_Dock_Area_Bottom;
        private System.Windows.Forms.Panel frmStudyManager_Fill_Panel;
        private System.Windows.Forms.Panel pnlStudyTables;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private Infragistics.Win.UltraWinGrid.UltraGrid completedStudyUltraGrid;
        private System.Windows.Forms.Panel pnlCurrentStudy;
        private Infragistics.Win.Misc.UltraGroupBox CurrentStudyGrpBox;
        private System.Windows.Forms.ToolStripMenuItem moveFirstToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem moveUpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem moveDownToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem moveLastToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuCompletedTable;
        private System.Windows.Forms.ToolStripMenuItem mnuDeleteCompletedStudy;
        private System.Windows.Forms.ToolStripMenuItem mnuReSubmit;
        private System.Windows.Forms.Panel panelCurrentStudy;
        private System.Windows.Forms.ContextMenuStrip contextMenuPendingTable;
        private System.Windows.Forms.ToolStripMenuItem mnuMoveUp;
        private System.Windows.Forms.ToolStripMenuItem mnuMoveDown;
        private System.Windows.Forms.ToolStripMenuItem mnuDeletePendingStudy;
        private Infragistics.Win.UltraWinGrid.UltraGrid pendingStudyUltraGrid;
        private System.Windows.Forms.Panel statusPanel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblQStatus;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblEstTimeRemaining;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtStudyPath;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtSubmitter;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtStudyName;
        private System.Windows.Forms.TextBox txtPlateLocation;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.RichTextBox txtCurrentStudyStatus;
        private System.Windows.Forms.ToolStripMenuItem editWklstFrmPendingStudy;
        private System.Windows.Forms.ToolStripMenuItem editWklstFrmCompletedStudy;
        private System.Windows.Forms.CheckBox chkStopQOnError;
        private System.Windows.Forms.Panel checkBoxPabel;
        private System.Windows.Forms.CheckBox chkLockConsole;
        private System.Windows.Forms.Button btnShowAllStatuses;
        private System.Windows.Forms.ContextMenuStrip contextMenuCurrentStudy;
        private System.Windows.Forms.ToolStripMenuItem mnuEditWklstFrmStudy;
        private System.Windows.Forms.CheckBox chkAcqDataInLockedMode;
        private System.Windows.Forms.ToolStripMenuItem viewLogToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem viewLogToolStripMenuItem;
        private System.Windows.Forms.CheckBox chkEnableStandbyScript;
        private System.Windows.Forms.Panel panelStandbyScript;
        private System.Windows.Forms.TextBox txtScript;
        private System.Windows.Forms.Label standbyScriptLabel;
        private System.Windows.Forms.Button btnBrowseScript;
        private System.Windows.Forms.TextBox txtWaitFor;
        private System.Windows.Forms.Label waitForLabel;
        private System.Windows.Forms.Label minLabel;
        private System.Windows.Forms.Label warningLabel;
        private System.Windows.Forms.ToolStripMenuItem moveTopToolStripMenuItem;

        #endregion //Controls

        /// <summary>
        /// Prepares tracing, paths and the timer; any exception is traced and rethrown, so the form
        /// is never built half-initialized, and the finally block always traces the exit.
        /// </summary>
        public StudyManager()
        {
            // The trace module must be set before the first Entry call so that every later trace
            // line in this form is tagged with it.
            TraceMe.TR_SET_MODULE("StudyMgr");
            TraceMe.Entry(1,"frmStudyManager::frmStudyManager()");
            try
        {
                // The home directory is read first because the help file path built at the end of
                // the constructor depends on it.
                AGTPICSYSSERVICESLib.UtilityClass utilObj = new UtilityClass();
                m_PicardHome = utilObj.GetPicardHome();
                TraceMe.TracePrint(1, "","Picard Home: " + m_PicardHome);;
            // Shows the splash screen before the controls are built; frmStudyManager_Load closes
            // it.
            ShowSplashScreen(false); 

            m_TimeClock = new System.Windows.Forms.Timer();
            // 6000 ms, so TimeClock_Tick fires every 6 seconds once the timer is started.
            m_TimeClock.Interval = 6000;
            m_TimeClock.Tick += new System.EventHandler(TimeClock_Tick);
            m_ChangeADLockModeSettings = true;

            // Must come before the Opening handler is attached and the title is set:
            // contextMenuCurrentStudy and the form's controls do not exist until this call.
            InitializeComponent();
           
            contextMenuCurrentStudy.Opening += new CancelEventHandler(contextMenuCurrentStudy_Opening);
            
            this.Text = Properties.Resources.IDS_STR_APPNAME;
            this.m_CurrentStudyEstRunTime = string.Empty;
            
         //Specify help file in the "help\language" 
        
            m_helpFilePath = System.IO.Path.Combine(m_PicardHome,"help\\");
            // The locale subfolder lets the same root hold one help file per language.
            m_helpFilePath = System.IO.Path.Combine(m_helpFilePath, GetLocaleDirectoryName());
            m_helpFilePath = System.IO.Path.Combine(m_helpFilePath, "acq.chm");
            }
            catch (Exception exc)
            {
                TraceMe.TracePrint(1, "", "Exception: " + exc.Message);
                // A bare throw keeps the original stack trace for the code that creates the form.
                throw;
            }
            finally
        {
                TraceMe.Exit(1, "frmStudyManager::frmStudyManager()");
            }
        }

        /// <summary>
        /// Sets the ribbon caption again on each paint of the fill panel, so the caption always
        /// shows the application name resource.
        /// </summary>
        private void frmStudyManager_Fill_Panel_Paint(object sender, PaintEventArgs e)
        {
            ultraToolbarsManager1.Ribbon.Caption = Properties.Resources.IDS_STR_APPNAME;
        }

        /// <summary>
        /// Runs the whole start-up sequence. Failed login or failed compliance setup closes the
        /// form before the engine is touched. After that come engine and tables, queue status,
        /// engine settings, current study, lock state and standby script. Any exception closes the
        /// form, and the finally block always closes the splash screen.
        /// </summary>
        private void frmStudyManager_Load(object sender, EventArgs e)
        {
            String sMethod = "frmStudyManager.frmStudyManager_Load()";
            TraceMe.Entry(1, sMethod);

            try
        {
                //Compliance related code    
                m_AgtCompliance = new AgtCompliance();
                // Init must run before IsComplianceOn and Login are called on the compliance
                // object.
                m_AgtCompliance.Init();
                if(m_AgtCompliance.IsComplianceOn())
                {
                    TraceMe.TracePrint(1, sMethod, "Compliance is on...");
                }
                else
                {
                    TraceMe.TracePrint(1, sMethod, "Compliance is off...");
                }

                // If login fails, the method closes the splash, clears m_bShowCloseDialog, closes
                // the form and returns. The finally block still runs, but finds the splash already
                // set to null.
                bool blogin = m_AgtCompliance.Login();

                if (!blogin)
                {
                    TraceMe.TracePrint(1, sMethod, "Failed to login...");

                    //Close the splash screen 
                    if (m_ifcSplashScreen != null)
                    {
                        m_ifcSplashScreen.Close();
                        m_ifcSplashScreen = null;
                    }
                    m_bShowCloseDialog = false;
                    Close();
                   return;
                }

                // Must succeed before the engine is started; the privilege flags read further down
                // are used only after this point.
                bool bValue = ApplyCompliance();
                if (!bValue)
                {
                    TraceMe.TracePrint(1, sMethod, "Failed to apply compliance in study manager...");

                    //Close the splash screen 
                    if (m_ifcSplashScreen != null)
                    {
                        m_ifcSplashScreen.Close();
                        m_ifcSplashScreen = null;
                    }
                    m_bShowCloseDialog = false;
                    Close();
                    return;
                }

                // Order matters: the engine must exist before InitializeStudyTables and the
                // QueueStatus read below, because both use m_ifcStudyEngine.
                InitializeStudyEngine();
                string strLastCompletedStudyXml = InitializeStudyTables();
                TraceMe.TracePrint(1, sMethod, "Last completed Study Xml: " + strLastCompletedStudyXml);
                // The queue status read at load time decides the status label text and colour,
                // which controls are enabled, the Start button caption, and the group box title
                // and Tag.
                TelriVio.EnumQueueStatus enumQStatus = m_ifcStudyEngine.QueueStatus;
                ButtonTool buttonToolStartRestart = (ButtonTool)ultraToolbarsManager1.Tools["Start/Resume"];
                switch (enumQStatus)
                {
                    // Idle: lock-console, edit and locked-mode acquisition controls are disabled,
                    // and the current-study fields are cleared.
                    case TelriVio.EnumQueueStatus.agtstudyStatusIdle:
                        TraceMe.TracePrint(1, "","Queue Status on Study Manager Load: Idle");
                        lblQStatus.Text = "Idle";
                        lblQStatus.ForeColor = StudySystemConstants.QUEUESTATUS_IDLE_COLOR;
                        if (m_LockConsolePrivilege)
                        {
                            chkLockConsole.Enabled = false;
                        }

                        if (m_EditStudyPrivilege)
                        {
                            mnuEditWklstFrmStudy.Enabled = false;
                        }
                        chkAcqDataInLockedMode.Enabled = false;
                        
                        CurrentStudyGrpBox.Text = Properties.Resources.IDS_STR_CURRENT_STUDY;
                        buttonToolStartRestart.SharedProps.Caption = Properties.Resources.IDS_STR_START;
                        CurrentStudyGrpBox.Tag = "CurrentStudy";
                        ClearCurrentStudyFields();
                        break;

                    // Running: the same controls are disabled as for Idle, but the current-study
                    // fields are kept for LoadCurrentStudy below.
                    case TelriVio.EnumQueueStatus.agtstudyStatusRunning:
                        TraceMe.TracePrint(1, sMethod, "Queue Status on Study Manager Load: Running");
                        lblQStatus.Text = "Running";
                        lblQStatus.ForeColor = StudySystemConstants.QUEUESTATUS_IDLE_COLOR;
                        if (m_LockConsolePrivilege)
                        {
                            chkLockConsole.Enabled = false;
                        }
                        
                        if (m_EditStudyPrivilege)
                        {
                            mnuEditWklstFrmStudy.Enabled = false;
                        }
                        chkAcqDataInLockedMode.Enabled = false;

                        this.CurrentStudyGrpBox.Text = Properties.Resources.IDS_STR_CURRENT_STUDY;
                        buttonToolStartRestart.SharedProps.Caption = Properties.Resources.IDS_STR_START;
                        CurrentStudyGrpBox.Tag = "CurrentStudy";
                        break;

                    // Stopped and Completed are handled the same way. Lock-console, edit and
                    // locked-mode controls are enabled. The Start button offers to start the
                    // stopped study. The group box Tag becomes "StopppedStudy" instead of
                    // "CurrentStudy".
                    case TelriVio.EnumQueueStatus.agtstudyStatusStopped:
                        TraceMe.TracePrint(1, sMethod, "Queue Status on Study Manager Load: Stopped");
                        lblQStatus.Text = "Stopped";
                        lblQStatus.ForeColor = StudySystemConstants.QUEUESTATUS_STOPPED_COLOR;
                        if (m_LockConsolePrivilege)
                        {
                            chkLockConsole.Enabled = true;
                        }
                        
                        if (m_EditStudyPrivilege)
                        {
                            mnuEditWklstFrmStudy.Enabled = true;
                        }
                        chkAcqDataInLockedMode.Enabled = true;

                        this.CurrentStudyGrpBox.Text = Properties.Resources.IDS_STR_STOPPED_STUDY;
                        buttonToolStartRestart.SharedProps.Caption = Properties.Resources.IDS_STR_START_STOPPED_STUDY;
                        CurrentStudyGrpBox.Tag = "StopppedStudy";
                        break;
                    case TelriVio.EnumQueueStatus.agtstudyStatusCompleted:
                        TraceMe.TracePrint(1, sMethod, "Queue Status on Study Manager Load: Stopped");
                        lblQStatus.Text = "Stopped";
                        lblQStatus.ForeColor = StudySystemConstants.QUEUESTATUS_STOPPED_COLOR;
                        if (m_LockConsolePrivilege)
                        {
                            chkLockConsole.Enabled = true;
                        }
                        
                        if (m_EditStudyPrivilege)
                        {
                            mnuEditWklstFrmStudy.Enabled = true;
                        }
                        chkAcqDataInLockedMode.Enabled = true;
                        
                        this.CurrentStudyGrpBox.Text = Properties.Resources.IDS_STR_STOPPED_STUDY;
                        buttonToolStartRestart.SharedProps.Caption = Properties.Resources.IDS_STR_START_STOPPED_STUDY;
                        CurrentStudyGrpBox.Tag = "StopppedStudy";
                        break;

                    // Stopping and StopPending disable the same controls and leave the group box
                    // title, Tag and Start caption as they were.
                    case TelriVio.EnumQueueStatus.agtstudyStatusStopping:
                        TraceMe.TracePrint(1, sMethod, "Queue Status on Study Manager Load: Stopping");
                        lblQStatus.Text = "Stopping";
                        lblQStatus.ForeColor = StudySystemConstants.QUEUESTATUS_STOPPING_COLOR;
                        if (m_LockConsolePrivilege)
                        {
                            chkLockConsole.Enabled = false;
                        }
                        
                        if (m_EditStudyPrivilege)
                        {
                            mnuEditWklstFrmStudy.Enabled = false;
                        }
                        chkAcqDataInLockedMode.Enabled = false;
                        break;

                    case TelriVio.EnumQueueStatus.agtstudyStatusStopPending:
                        TraceMe.TracePrint(1, sMethod, "Queue Status on Study Manager Load: Stopping");
                        lblQStatus.Text = "Stopping";
                        lblQStatus.ForeColor = StudySystemConstants.QUEUESTATUS_STOPPING_COLOR;
                        if (m_LockConsolePrivilege)
                        {
                            chkLockConsole.Enabled = false;
                        }
                        
                        if (m_EditStudyPrivilege)
                        {
                            mnuEditWklstFrmStudy.Enabled = false;
                        }
                        chkAcqDataInLockedMode.Enabled = false;
                        break;
                    // Any other status is shown as Idle and traced; no controls are changed.
                    default:
                        lblQStatus.Text = "Idle";
                        lblQStatus.ForeColor = StudySystemConstants.QUEUESTATUS_IDLE_COLOR;
                        TraceMe.TracePrint(1, sMethod, "Invalid Queue Status on Study Manager Load.");
                        break;
                }

                //get the study engine configurations and update GUI
                String strStudyEngConfigs;

                // The engine returns its settings as an XML string through the out parameter;
                // UpdateStudyManagerSettings applies them to the GUI.
                m_ifcStudyEngine.GetStudyEngSettings(out strStudyEngConfigs);
                TraceMe.TracePrint(1, sMethod,"Study engine config Xml: " + strStudyEngConfigs);
                UpdateStudyManagerSettings(strStudyEngConfigs);
                TextBoxTool txtBoxToolSMTPServer = (TextBoxTool)ultraToolbarsManager1.Tools["SMTPServer"];
                TextBoxTool txtBoxToolSendMailTo = (TextBoxTool)ultraToolbarsManager1.Tools["SendMailTo"];
                // Runs after UpdateStudyManagerSettings, so the SMTP server and send-mail-to tools
                // always end up disabled whatever the settings contained.
                txtBoxToolSMTPServer.SharedProps.Enabled = false;
                txtBoxToolSendMailTo.SharedProps.Enabled = false;                    

                string sCurrentStudyXml;
                sCurrentStudyXml = m_ifcStudyEngine.GetCurrentStudy();
                TraceMe.TracePrint(1, sMethod,"Current Study: " + sCurrentStudyXml);
                // The current study XML must be loaded before EnableDisableStartStopButtons, which
                // is called next.
                LoadCurrentStudy(sCurrentStudyXml);
                EnableDisableStartStopButtons();

                // Only a running queue gets an estimated start time, computed from
                // m_CurrentStudyEstRunTime.
                if (enumQStatus == TelriVio.EnumQueueStatus.agtstudyStatusRunning)
                {
                    UpdateEstimatedStartTime( m_CurrentStudyEstRunTime);
                }

                StateButtonTool lockButtonTool = (StateButtonTool)ultraToolbarsManager1.Tools["Lock"];

                //Get the lock state
                if(m_ifcStudyEngine.Lock)
                {
                    TraceMe.TracePrint(1, sMethod,"StudyEngineifc.Lock = True");
                    m_bUpdateLock = false;
                    lockButtonTool.Checked = true;
                    m_bUpdateLock = true;
                }
                else
                {
                    TraceMe.TracePrint(1, sMethod,"StudyEngineifc.Lock = False");
                    m_bUpdateLock = false;
                    lockButtonTool.Checked = false;
                    m_bUpdateLock = true;     
                }

                // The standby script steps come last because they rely on the lock state just set
                // and on the queue status read earlier.
                EnableDisableStandbyScript();
                UpdateStandbyScriptControls();
                EnableDisableStandbyScriptControls(enumQStatus);
                
        }
        catch (System.Exception exc)
        {
                TraceMe.TraceException(1,sMethod, exc.ToString());
                 
                //If server threw an unexptected exception like ShutDown exception, display proper message to user
                if (exc is System.Runtime.InteropServices.COMException)
            {
                    DisplayErrorMessage(((System.Runtime.InteropServices.COMException)exc).ErrorCode,exc);

                    this.FormClosing-=new FormClosingEventHandler(frmStudyManager_FormClosing);
                }
                else
            {
                    Utilities.ShowError(this, Utilities.FormatString(Properties.Resources.IDS_ERR_STUDY_MANAGER_INIT_FAILED,exc.Message));
                }

                Close();
            }
            finally
            {
                // Runs on success, on the early-return paths and on exceptions, so the splash
                // screen never stays open after loading.
                if (m_ifcSplashScreen != null)
                {
                    m_ifcSplashScreen.Close();
                    m_ifcSplashScreen = null;
                }

                TraceMe.Exit(1,sMethod);
            }
        }

        /// <summary>
        /// Sends each toolbar tool key to its action. Any exception, including those rethrown by
        /// the start cases, is traced and shown as an error message here and does not leave the
        /// handler. Keys with no case do nothing.
        /// </summary>
        private void ultraToolbarsManager1_ToolClick(object sender, ToolClickEventArgs e)
        {
            TraceMe.Entry(1, "frmStudyManager::ultraToolbarsManager1_ToolClick()");

            try
            {
                TraceMe.TracePrint(1, "","Tool clicked: " + e.Tool.Key);

            switch (e.Tool.Key)
            {
                    case "Submit":
                        // null is passed to CallStudySubmitter.
                        CallStudySubmitter(null);
                            break;

                    case "Restart":
                        // The restart starts only after the user answers Yes; any other answer
                        // leaves the queue untouched.
                        DialogResult dialogResult = Utilities.ShowWarning( this, Properties.Resources.IDS_STR_CONFIRM_RESTART_CURRENT_STUDY,
                                                                                System.Windows.Forms.MessageBoxButtons.YesNo);
                        if (dialogResult ==  System.Windows.Forms.DialogResult.Yes)
                        {
                            try
                            {
                                // On failure, the catch below enables the lock-console checkbox
                                // (if the user has that privilege) and the locked-mode acquisition
                                // checkbox again, then rethrows so the outer catch shows the
                                // error.
                                m_ifcStudyEngine.StartStudyQueueEx(TelriVio.EnumQueueStartType.agtstudyStartRestart,this.m_AgtCompliance.ComplianceObject,this.m_AgtCompliance.SecurityObject);
                            }
                            catch
                            {
                                if (m_LockConsolePrivilege)
                                {
                                    chkLockConsole.Enabled = true;
                                }
                                chkAcqDataInLockedMode.Enabled = true;
                                
                                throw;
                            }
                        }
                        break;

                    // The same enable-then-rethrow handling as Restart, but with the Resume start
                    // type.
                    case "Start/Resume":
                        try
                        {
                             m_ifcStudyEngine.StartStudyQueueEx(TelriVio.EnumQueueStartType.agtstudyStartResume,this.m_AgtCompliance.ComplianceObject,this.m_AgtCompliance.SecurityObject);
                        }
                        catch 
                        {
                            if (m_LockConsolePrivilege)
                            {
                                chkLockConsole.Enabled = true;
                            }
                            chkAcqDataInLockedMode.Enabled = true;
                            
                            throw;
                        }
                            break;

                    // The same enable-then-rethrow handling, with the start type for the next
                    // study.
                    case "StartNextStudy":
                        try
                        {
                            m_ifcStudyEngine.StartStudyQueueEx(TelriVio.EnumQueueStartType.agtstudyStartNextStudy,this.m_AgtCompliance.ComplianceObject,this.m_AgtCompliance.SecurityObject);
                        }
                        catch
                        {
                            if (m_LockConsolePrivilege)
                            {
                                chkLockConsole.Enabled = true;
                            }

                            chkAcqDataInLockedMode.Enabled = true;
                            
                            throw;
                        }
                        break;

                    case "StopImmediately":
                        // The clicked stop tools are disabled before the engine call, so they
                        // cannot be clicked again while it runs. Stop Immediately also disables
                        // the general Stop tool.
                        ultraToolbarsManager1.Tools["StopImmediately"].SharedProps.Enabled = false;
                        ultraToolbarsManager1.Tools["Stop"].SharedProps.Enabled = false;
                        m_ifcStudyEngine.StopStudyQueueEx(TelriVio.EnumQueueStopType.agtstudyStopImmediately,this.m_AgtCompliance.ComplianceObject,this.m_AgtCompliance.SecurityObject);
                            break;

                    case "StopafterCurrentRun":
                        // Only this tool is disabled; the other stop options stay available.
                        ultraToolbarsManager1.Tools["StopafterCurrentRun"].SharedProps.Enabled = false;
                        m_ifcStudyEngine.StopStudyQueueEx(TelriVio.EnumQueueStopType.agtstudyStopAfterRun,this.m_AgtCompliance.ComplianceObject,this.m_AgtCompliance.SecurityObject);
                        break;

                    case "StopafterCurrentStudy":
                        ultraToolbarsManager1.Tools["StopafterCurrentStudy"].SharedProps.Enabled = false;
                        m_ifcStudyEngine.StopStudyQueueEx(TelriVio.EnumQueueStopType.agtstudyStopAfterStudy,this.m_AgtCompliance.ComplianceObject,this.m_AgtCompliance.SecurityObject);
                        break;

                    case "Logbook":
                        Cursor.Current = Cursors.WaitCursor;
                        System.Diagnostics.ProcessStartInfo procStartInfo = null;
                        System.Diagnostics.Process proc = null;
                    try
                    {
                            // The viewer is expected next to this assembly, for example <assembly
                            // folder>\SystemLogbookViewer.exe.
                            String sAppDirPath = 
                                Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                            String logbookViewerPath = 
                                Path.Combine(sAppDirPath, "SystemLogbookViewer.exe");

                            // If the executable is missing, the error is traced and an
                            // ApplicationException is thrown, which the outer catch shows to the
                            // user.
                            if(File.Exists(logbookViewerPath))
                        {
                                procStartInfo = new System.Diagnostics.ProcessStartInfo();
                                procStartInfo.FileName = logbookViewerPath;
                                proc = new System.Diagnostics.Process();
                            proc.StartInfo = procStartInfo;
                            proc.Start();
                        }
                        else
                            {
                                TraceMe.TraceError(1,"frmStudyManager::ultraToolbarsManager1_ToolClick()"
                                    , String.Format("Logbook executable \'{0}\' file not found.", logbookViewerPath));
                                throw new System.ApplicationException(
                                    String.Format(Properties.Resources.LogbookExeNotFound, logbookViewerPath ));
                            }

                        }
                        finally
                        {
                            // The finally block restores the cursor whether the process started or
                            // an exception was thrown.
                            Cursor.Current = Cursors.Default;
                            procStartInfo = null;
                            proc = null;
                        }
                        break;

                    // Returns early while m_bUpdateLock is false, so Lock button changes made by
                    // frmStudyManager_Load are ignored here.
                    case "Lock":
                        if (!m_bUpdateLock)
                        {
                            break;
                        }

                        StateButtonTool lockButtonTool = (StateButtonTool)ultraToolbarsManager1.Tools["Lock"];
                        // The button's Checked state at click time becomes the requested lock
                        // state.
                        bool bLock = false;
                        if(lockButtonTool.Checked)
                        {
                            bLock = true;
                        }
                        
                        this.EnableDisableStandbyScript();
                            
                        // bLock is captured by the lambda now, so LockManager gets the value read
                        // at click time. LockManager runs on a new thread, and the handler returns
                        // without waiting for it.
                        ThreadStart lockManagerTS = new ThreadStart(()=>
                        {
                            this.LockManager(bLock);
                        } );
                        Thread lockManager = new Thread( lockManagerTS);

                        lockManager.Start();

                        break; 

                    case "PauseQueueOnError":
                        UpdatePauseQueueOnError();
                        break;


                    case "About":
                        String MSVersion = string.Empty;
                        String CoreVersion = string.Empty;
                        // Both version strings are passed by ref and start out empty.
                        GetMSandAcqVersion( ref MSVersion, ref CoreVersion);
                        
                        String sBasePath = Path.GetDirectoryName( Assembly.GetExecutingAssembly().Location);
                        String sBuildNumberFilePath = Path.Combine( sBasePath, "msacq_buildnum.txt");
                        // The About splash is shown only when the build number file exists and its
                        // first line is neither null nor empty.
                        if( File.Exists(sBuildNumberFilePath))
                        {
                            StreamReader buildNumberFileHandle = null;;
                            String sBuildNumber = string.Empty; 
                        try
                        {
                                buildNumberFileHandle = File.OpenText(sBuildNumberFilePath);
                                // On an empty first line, break leaves the switch; the finally
                                // block still closes the reader, and the splash is not shown.
                                if( null == buildNumberFileHandle)
                                {
                                    Utilities.ShowError(this, Properties.Resources.IDS_ERR_ERROR_WHILE_READING_CORE_BUILD_NUM);
                                    break;
                                }

                                String sCoreModuleName = buildNumberFileHandle.ReadLine();
                                if (string.IsNullOrEmpty(sCoreModuleName))
                                {
                                    Utilities.ShowError(this, Properties.Resources.IDS_ERR_ERROR_WHILE_READING_CORE_BUILD_NUM);
                                    break;
                                }
                            }
                            finally
                            {
                                  if (buildNumberFileHandle != null)
                                  {
                                      buildNumberFileHandle.Close();
                                  }
                            }

                            // true is passed here; the constructor passes false.
                            ShowSplashScreen(true);
                        }
                        else
                        {
                            Utilities.ShowError(this,Properties.Resources.IDS_STR_CORE_BUILD_NUM_FILE_MISSING);
                        }

                        break;

                    case "Contents":
                        // The three help tools open the help file on its contents, search or index
                        // page.
                        this.ShowHelpContents( HelpNavigator.TableOfContents);
                        break;

                    case "Search":
                        this.ShowHelpContents( HelpNavigator.Find);
                        break;

                    case "Index":
                        this.ShowHelpContents( HelpNavigator.Index);
                        break;

                    case "LockSession":
                        // Asks the compliance object to lock the application; the queue state is
                        // not changed here.
                        m_AgtCompliance.LockApplication();
                        break;

                    case "ExitStudyManager":
                        // Closes the form through the normal close path.
                        this.Close();
                        break;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1,"","Exception: " + ex.Message);
                Utilities.ShowError(this,ex.Message);
            }
            finally
            {
                TraceMe.Exit(1, "frmStudyManager::ultraToolbarsManager1_ToolClick()");
            }
        }

        /// <summary>
        /// Only traces entry and exit; it does not look at or cancel the edit.
        /// </summary>
        private void ultraToolbarsManager1_BeforeToolExitEditMode(object sender, BeforeToolExitEditModeEventArgs e)
        {
            TraceMe.Entry(1, "frmStudyManager::ultraToolbarsManager1_BeforeToolExitEditMode()");
            TraceMe.Exit(1, "frmStudyManager::ultraToolbarsManager1_BeforeToolExitEditMode()");
        }

    }
}
