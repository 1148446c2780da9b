/*
 * Builds the form's grids, current-study panel, ribbon tools and status bar, and wires their event
 * handlers.
 */
using System;
using System.Threading;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabControl;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.MSAcquisition.AgtStudyManager
{
    public partial class StudyManager : Form
    {
        /// <summary>
        /// Ribbon container tools find statusPanel, checkBoxPabel and panelStandbyScript by name
        /// string, so renaming those controls detaches them from the ribbon.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StudyManager));
            Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance44 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance45 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel1 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel2 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel3 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel4 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.Appearance appearance39_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel5 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.Appearance appearance40_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab tab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab tab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinToolbars.ButtonTool LockSessionTOOLBARLEFT = new Infragistics.Win.UltraWinToolbars.ButtonTool("LockSession");
            Infragistics.Win.UltraWinToolbars.ButtonTool ExitStudyManagerTOOLBARLEFT = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExitStudyManager");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool StartTOOLBARLEFT = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Start");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool StopTOOLBARLEFT = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Stop");
            Infragistics.Win.UltraWinToolbars.ButtonTool SubmitTOOLBARLEFT = new Infragistics.Win.UltraWinToolbars.ButtonTool("Submit");
            Infragistics.Win.UltraWinToolbars.ButtonTool LogbookTOOLBARLEFT = new Infragistics.Win.UltraWinToolbars.ButtonTool("Logbook");
            Infragistics.Win.UltraWinToolbars.StateButtonTool LockTOOLBARLEFT = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Lock", "");
            Infragistics.Win.UltraWinToolbars.RibbonTab ribbonTab1 = new Infragistics.Win.UltraWinToolbars.RibbonTab("Home");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup1 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ribbonGroup1");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool StartTOOLBARRight = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Start");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool StopTOOLBARRight = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Stop");
            Infragistics.Win.UltraWinToolbars.ControlContainerTool QueueStatusRIGHT = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("Queue Status");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup2 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ribbonGroup2");
            Infragistics.Win.UltraWinToolbars.ButtonTool SubmitRIGHT = new Infragistics.Win.UltraWinToolbars.ButtonTool("Submit");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup3 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("Study Actions");
            Infragistics.Win.UltraWinToolbars.ButtonTool LogbookRIGHT = new Infragistics.Win.UltraWinToolbars.ButtonTool("Logbook");
            Infragistics.Win.UltraWinToolbars.StateButtonTool LockRIGHT = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Lock", "");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup4 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("Help");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool HelpRIGHT = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Help");
            Infragistics.Win.UltraWinToolbars.RibbonTab ribbonTab2 = new Infragistics.Win.UltraWinToolbars.RibbonTab("Settings");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup5 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("studyQueueSettings");
            Infragistics.Win.UltraWinToolbars.ControlContainerTool containerLockConsole = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("PauseQOnError");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup6 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("emailConfiguration");
            Infragistics.Win.UltraWinToolbars.TextBoxTool txtSmtpServer = new Infragistics.Win.UltraWinToolbars.TextBoxTool("SMTPServer");
            Infragistics.Win.UltraWinToolbars.TextBoxTool txtSendMail = new Infragistics.Win.UltraWinToolbars.TextBoxTool("SendMailTo");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup7 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("scriptConfiguration");
            Infragistics.Win.UltraWinToolbars.ControlContainerTool standbyScriptPanelContainer = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("StandbyScriptPanel");
            Infragistics.Win.Appearance appearance45_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool saveConfigurationSettingsTOOLBARRight = new Infragistics.Win.UltraWinToolbars.ButtonTool("Submit");
            Infragistics.Win.Appearance appearance46_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.TextBoxTool txtSMTPServerRIGHT = new Infragistics.Win.UltraWinToolbars.TextBoxTool("SMTPServer");
            Infragistics.Win.UltraWinToolbars.TextBoxTool txtSendMailRIGHT = new Infragistics.Win.UltraWinToolbars.TextBoxTool("SendMailTo");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("PauseQueueOnError", global::Agilent.MSAcquisition.AgtStudyManager.Properties.Resources.IDS_ERR_FAILED_TO_SET_LOCKCONSOLE_SETTING);
            Infragistics.Win.Appearance appearance47_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance49_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool StartStudyQueueTOOLBARRight = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Start");
            Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance52 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool StartResumeStudyQueueTOOLBARRight = new Infragistics.Win.UltraWinToolbars.ButtonTool("Start/Resume");
            Infragistics.Win.UltraWinToolbars.ButtonTool StartStudyQueueFromStartTOOLBARRight = new Infragistics.Win.UltraWinToolbars.ButtonTool("Restart");
            Infragistics.Win.UltraWinToolbars.ButtonTool StartFromNextStudyQueueTOOLBARRight = new Infragistics.Win.UltraWinToolbars.ButtonTool("StartNextStudy");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool stopStudyQueueTOOLBARRight = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Stop");
            Infragistics.Win.Appearance appearance70 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance53 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance54 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool stopStudyQueueImmediatelyTOOLBARRight = new Infragistics.Win.UltraWinToolbars.ButtonTool("StopImmediately");
            Infragistics.Win.UltraWinToolbars.ButtonTool stopStudyQueueAfterCurrentRunTOOLBARRight = new Infragistics.Win.UltraWinToolbars.ButtonTool("StopafterCurrentRun");
            Infragistics.Win.UltraWinToolbars.ButtonTool stopStudyQueueAfterCurrentStudyTOOLBARRight = new Infragistics.Win.UltraWinToolbars.ButtonTool("StopafterCurrentStudy");
            Infragistics.Win.UltraWinToolbars.ButtonTool startStudyQueueFromStartTOOLBARRight = new Infragistics.Win.UltraWinToolbars.ButtonTool("Restart");
            Infragistics.Win.Appearance appearance55 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance56 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool startStudyQueueSkipUnFinishedSamplesTOOLBARRight = new Infragistics.Win.UltraWinToolbars.ButtonTool("Resume from the Previous Sample in the Study");
            Infragistics.Win.Appearance appearance57 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance58 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool startStudQueueTOOLBARRight = new Infragistics.Win.UltraWinToolbars.ButtonTool("Start/Resume");
            Infragistics.Win.Appearance appearance59 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance60 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool startNextStudyRIGHT = new Infragistics.Win.UltraWinToolbars.ButtonTool("StartNextStudy");
            Infragistics.Win.Appearance appearance61 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance62 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool stopStudyQueueImmediatelyRIGHT = new Infragistics.Win.UltraWinToolbars.ButtonTool("StopImmediately");
            Infragistics.Win.Appearance appearance63 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance64 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool stopStudyQueueAfterCurrentRunRIGHT = new Infragistics.Win.UltraWinToolbars.ButtonTool("StopafterCurrentRun");
            Infragistics.Win.Appearance appearance65 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance66 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool stopStudyQueueAfterCurrentStudyRIGHT = new Infragistics.Win.UltraWinToolbars.ButtonTool("StopafterCurrentStudy");
            Infragistics.Win.Appearance appearance67 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance68 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool LogbookRibbonRIGHT = new Infragistics.Win.UltraWinToolbars.ButtonTool("Logbook");
            Infragistics.Win.Appearance appearance69 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance71 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ControlContainerTool QueueStatusRIghtToolbar = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("Queue Status");
            Infragistics.Win.UltraWinToolbars.ButtonTool ExitStudyManagerTOOLBARRight = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExitStudyManager");
            Infragistics.Win.Appearance appearance72 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance73 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool aboutRibbonHelpRIGHT = new Infragistics.Win.UltraWinToolbars.ButtonTool("About");
            Infragistics.Win.Appearance appearance74 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance75 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool menu_help1RIGHT = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Help");
            Infragistics.Win.Appearance appearance76 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance77 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool contents1RIGHT = new Infragistics.Win.UltraWinToolbars.ButtonTool("Contents");
            Infragistics.Win.UltraWinToolbars.ButtonTool index1RIGHT = new Infragistics.Win.UltraWinToolbars.ButtonTool("Index");
            Infragistics.Win.UltraWinToolbars.ButtonTool search1RIGHT = new Infragistics.Win.UltraWinToolbars.ButtonTool("Search");
            Infragistics.Win.UltraWinToolbars.ButtonTool about1RIGHT = new Infragistics.Win.UltraWinToolbars.ButtonTool("About");
            Infragistics.Win.UltraWinToolbars.ButtonTool contents2RIGHT = new Infragistics.Win.UltraWinToolbars.ButtonTool("Contents");
            Infragistics.Win.Appearance appearance78 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance79 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool search2RIGHT = new Infragistics.Win.UltraWinToolbars.ButtonTool("Search");
            Infragistics.Win.UltraWinToolbars.ButtonTool index2RIGHT = new Infragistics.Win.UltraWinToolbars.ButtonTool("Index");
            Infragistics.Win.UltraWinToolbars.ControlContainerTool containerLockConsoleRIGHT = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("PauseQOnError");
            Infragistics.Win.UltraWinToolbars.ButtonTool LockConsoleTOOLBARRight = new Infragistics.Win.UltraWinToolbars.ButtonTool("LockSession");
            Infragistics.Win.UltraWinToolbars.StateButtonTool lockConsoleRightTOOLBARRight = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Lock", "");
            Infragistics.Win.Appearance appearance80 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance81 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ControlContainerTool standbyScriptPanelContainerRight = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("StandbyScriptPanel");
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.pendingStudyUltraGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.completedStudyUltraGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.contextMenuPendingTable = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuMoveUp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMoveDown = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDeletePendingStudy = new System.Windows.Forms.ToolStripMenuItem();
            this.editWklstFrmPendingStudy = new System.Windows.Forms.ToolStripMenuItem();
            this.viewLogToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuCompletedTable = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuReSubmit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDeleteCompletedStudy = new System.Windows.Forms.ToolStripMenuItem();
            this.editWklstFrmCompletedStudy = new System.Windows.Forms.ToolStripMenuItem();
            this.viewLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moveFirstToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moveUpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moveDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moveLastToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ultraStatusBar1 = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
            this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.CurrentStudyGrpBox = new Infragistics.Win.Misc.UltraGroupBox();
            this.contextMenuCurrentStudy = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuEditWklstFrmStudy = new System.Windows.Forms.ToolStripMenuItem();
            this.panelCurrentStudy = new System.Windows.Forms.Panel();
            this.panelStandbyScript = new System.Windows.Forms.Panel();
            this.minLabel = new System.Windows.Forms.Label();
            this.btnBrowseScript = new System.Windows.Forms.Button();
            this.txtWaitFor = new System.Windows.Forms.TextBox();
            this.waitForLabel = new System.Windows.Forms.Label();
            this.txtScript = new System.Windows.Forms.TextBox();
            this.standbyScriptLabel = new System.Windows.Forms.Label();
            this.chkEnableStandbyScript = new System.Windows.Forms.CheckBox();
            this.warningLabel = new System.Windows.Forms.Label();
            this.btnShowAllStatuses = new System.Windows.Forms.Button();
            this.txtCurrentStudyStatus = new System.Windows.Forms.RichTextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblEstTimeRemaining = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.txtStudyPath = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtSubmitter = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.txtStudyName = new System.Windows.Forms.TextBox();
            this.txtPlateLocation = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.statusPanel = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.lblQStatus = new System.Windows.Forms.Label();
            this.frmStudyManager_Fill_Panel = new System.Windows.Forms.Panel();
            this.pnlStudyTables = new System.Windows.Forms.Panel();
            this.pnlCurrentStudy = new System.Windows.Forms.Panel();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this._frmStudyManager_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._frmStudyManager_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._frmStudyManager_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._frmStudyManager_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.chkStopQOnError = new System.Windows.Forms.CheckBox();
            this.chkLockConsole = new System.Windows.Forms.CheckBox();
            this.checkBoxPabel = new System.Windows.Forms.Panel();
            this.chkAcqDataInLockedMode = new System.Windows.Forms.CheckBox();
            this.moveTopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ultraTabPageControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pendingStudyUltraGrid)).BeginInit();
            this.ultraTabPageControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.completedStudyUltraGrid)).BeginInit();
            this.contextMenuPendingTable.SuspendLayout();
            this.contextMenuCompletedTable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
            this.ultraTabControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CurrentStudyGrpBox)).BeginInit();
            this.CurrentStudyGrpBox.SuspendLayout();
            this.contextMenuCurrentStudy.SuspendLayout();
            this.panelCurrentStudy.SuspendLayout();
            this.panelStandbyScript.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.statusPanel.SuspendLayout();
            this.frmStudyManager_Fill_Panel.SuspendLayout();
            this.pnlStudyTables.SuspendLayout();
            this.pnlCurrentStudy.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
            this.checkBoxPabel.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.pendingStudyUltraGrid);
            resources.ApplyResources(this.ultraTabPageControl1, "ultraTabPageControl1");
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            // 
            // pendingStudyUltraGrid
            // 
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.pendingStudyUltraGrid.DisplayLayout.Appearance = appearance1;
            this.pendingStudyUltraGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance5.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance5.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance5.BorderColor = System.Drawing.SystemColors.Window;
            this.pendingStudyUltraGrid.DisplayLayout.GroupByBox.Appearance = appearance5;
            appearance18.ForeColor = System.Drawing.SystemColors.GrayText;
            this.pendingStudyUltraGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance18;
            this.pendingStudyUltraGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.pendingStudyUltraGrid.DisplayLayout.GroupByBox.Hidden = true;
            appearance19.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance19.BackColor2 = System.Drawing.SystemColors.Control;
            appearance19.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance19.ForeColor = System.Drawing.SystemColors.GrayText;
            this.pendingStudyUltraGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance19;
            this.pendingStudyUltraGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.pendingStudyUltraGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance25.BackColor = System.Drawing.SystemColors.Window;
            appearance25.ForeColor = System.Drawing.SystemColors.ControlText;
            this.pendingStudyUltraGrid.DisplayLayout.Override.ActiveCellAppearance = appearance25;
            appearance2.BackColor = System.Drawing.SystemColors.Highlight;
            appearance2.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.pendingStudyUltraGrid.DisplayLayout.Override.ActiveRowAppearance = appearance2;
            this.pendingStudyUltraGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.WithinBand;
            this.pendingStudyUltraGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.WithinBand;
            this.pendingStudyUltraGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            appearance8.BackColor = System.Drawing.SystemColors.Window;
            this.pendingStudyUltraGrid.DisplayLayout.Override.CardAreaAppearance = appearance8;
            appearance9.BorderColor = System.Drawing.Color.Silver;
            appearance9.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.pendingStudyUltraGrid.DisplayLayout.Override.CellAppearance = appearance9;
            this.pendingStudyUltraGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.pendingStudyUltraGrid.DisplayLayout.Override.CellPadding = 0;
            appearance26.BackColor = System.Drawing.SystemColors.Control;
            appearance26.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance26.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance26.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance26.BorderColor = System.Drawing.SystemColors.Window;
            this.pendingStudyUltraGrid.DisplayLayout.Override.GroupByRowAppearance = appearance26;
            resources.ApplyResources(appearance3, "appearance64");
            this.pendingStudyUltraGrid.DisplayLayout.Override.HeaderAppearance = appearance3;
            this.pendingStudyUltraGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance4.BackColor = System.Drawing.SystemColors.Window;
            appearance4.BorderColor = System.Drawing.Color.Silver;
            this.pendingStudyUltraGrid.DisplayLayout.Override.RowAppearance = appearance4;
            this.pendingStudyUltraGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButton;
            this.pendingStudyUltraGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.pendingStudyUltraGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance49.BackColor = System.Drawing.SystemColors.ControlLight;
            this.pendingStudyUltraGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance49;
            this.pendingStudyUltraGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.pendingStudyUltraGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.pendingStudyUltraGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            resources.ApplyResources(this.pendingStudyUltraGrid, "pendingStudyUltraGrid");
            this.pendingStudyUltraGrid.Name = "pendingStudyUltraGrid";
            this.ultraStatusBar1.SetStatusBarText(this.pendingStudyUltraGrid, "Displays pending studies (Submitted studies).");
            this.pendingStudyUltraGrid.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pendingStudyUltraGrid_MouseUp);
            this.pendingStudyUltraGrid.BeforeRowsDeleted += new Infragistics.Win.UltraWinGrid.BeforeRowsDeletedEventHandler(this.pendingStudyUltraGrid_BeforeRowsDeleted);
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.completedStudyUltraGrid);
            resources.ApplyResources(this.ultraTabPageControl2, "ultraTabPageControl2");
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            // 
            // completedStudyUltraGrid
            // 
            appearance39.BackColor = System.Drawing.SystemColors.Window;
            appearance39.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.completedStudyUltraGrid.DisplayLayout.Appearance = appearance39;
            this.completedStudyUltraGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.completedStudyUltraGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.completedStudyUltraGrid.DisplayLayout.EmptyRowSettings.Style = Infragistics.Win.UltraWinGrid.EmptyRowStyle.ShowToFillWindow;
            appearance40.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance40.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance40.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance40.BorderColor = System.Drawing.SystemColors.Window;
            this.completedStudyUltraGrid.DisplayLayout.GroupByBox.Appearance = appearance40;
            appearance41.ForeColor = System.Drawing.SystemColors.GrayText;
            this.completedStudyUltraGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance41;
            this.completedStudyUltraGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.completedStudyUltraGrid.DisplayLayout.GroupByBox.Hidden = true;
            appearance42.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance42.BackColor2 = System.Drawing.SystemColors.Control;
            appearance42.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance42.ForeColor = System.Drawing.SystemColors.GrayText;
            this.completedStudyUltraGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance42;
            this.completedStudyUltraGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.completedStudyUltraGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance43.BackColor = System.Drawing.SystemColors.Window;
            appearance43.ForeColor = System.Drawing.SystemColors.ControlText;
            this.completedStudyUltraGrid.DisplayLayout.Override.ActiveCellAppearance = appearance43;
            appearance44.BackColor = System.Drawing.SystemColors.Highlight;
            appearance44.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.completedStudyUltraGrid.DisplayLayout.Override.ActiveRowAppearance = appearance44;
            this.completedStudyUltraGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.WithinBand;
            this.completedStudyUltraGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.WithinBand;
            this.completedStudyUltraGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            appearance45.BackColor = System.Drawing.SystemColors.Window;
            this.completedStudyUltraGrid.DisplayLayout.Override.CardAreaAppearance = appearance45;
            appearance46.BorderColor = System.Drawing.Color.Silver;
            appearance46.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.completedStudyUltraGrid.DisplayLayout.Override.CellAppearance = appearance46;
            this.completedStudyUltraGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.completedStudyUltraGrid.DisplayLayout.Override.CellPadding = 0;
            appearance47.BackColor = System.Drawing.SystemColors.Control;
            appearance47.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance47.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance47.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance47.BorderColor = System.Drawing.SystemColors.Window;
            this.completedStudyUltraGrid.DisplayLayout.Override.GroupByRowAppearance = appearance47;
            resources.ApplyResources(appearance10, "appearance10");
            this.completedStudyUltraGrid.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.completedStudyUltraGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.completedStudyUltraGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this.completedStudyUltraGrid.DisplayLayout.Override.RowAppearance = appearance11;
            this.completedStudyUltraGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButton;
            this.completedStudyUltraGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this.completedStudyUltraGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this.completedStudyUltraGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.completedStudyUltraGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.completedStudyUltraGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            resources.ApplyResources(this.completedStudyUltraGrid, "completedStudyUltraGrid");
            this.completedStudyUltraGrid.Name = "completedStudyUltraGrid";
            this.ultraStatusBar1.SetStatusBarText(this.completedStudyUltraGrid, "Displays completed studies (Study may be completed successfully or failed).");
            this.completedStudyUltraGrid.MouseUp += new System.Windows.Forms.MouseEventHandler(this.completedStudyUltraGrid_MouseUp);
            this.completedStudyUltraGrid.BeforeRowsDeleted += new Infragistics.Win.UltraWinGrid.BeforeRowsDeletedEventHandler(this.completedStudyUltraGrid_BeforeRowsDeleted);
            // 
            // contextMenuPendingTable
            // 
            this.contextMenuPendingTable.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.moveTopToolStripMenuItem,
            this.mnuMoveUp,
            this.mnuMoveDown,
            this.mnuDeletePendingStudy,
            this.editWklstFrmPendingStudy,
            this.viewLogToolStripMenuItem1});
            this.contextMenuPendingTable.Name = "contextMenuPendingTable";
            resources.ApplyResources(this.contextMenuPendingTable, "contextMenuPendingTable");
            // 
            // mnuMoveUp
            // 
            resources.ApplyResources(this.mnuMoveUp, "mnuMoveUp");
            this.mnuMoveUp.Name = "mnuMoveUp";
            this.mnuMoveUp.Click += new System.EventHandler(this.mnuMoveUp_Click);
            // 
            // mnuMoveDown
            // 
            resources.ApplyResources(this.mnuMoveDown, "mnuMoveDown");
            this.mnuMoveDown.Name = "mnuMoveDown";
            this.mnuMoveDown.Click += new System.EventHandler(this.mnuMoveDown_Click);
            // 
            // mnuDeletePendingStudy
            // 
            resources.ApplyResources(this.mnuDeletePendingStudy, "mnuDeletePendingStudy");
            this.mnuDeletePendingStudy.Name = "mnuDeletePendingStudy";
            this.mnuDeletePendingStudy.Click += new System.EventHandler(this.mnuDeletePendingStudy_Click);
            // 
            // editWklstFrmPendingStudy
            // 
            resources.ApplyResources(this.editWklstFrmPendingStudy, "editWklstFrmPendingStudy");
            this.editWklstFrmPendingStudy.Name = "editWklstFrmPendingStudy";
            this.editWklstFrmPendingStudy.Click += new System.EventHandler(this.editWklstFrmPendingStudy_Click);
            // 
            // viewLogToolStripMenuItem1
            // 
            this.viewLogToolStripMenuItem1.Name = "viewLogToolStripMenuItem1";
            resources.ApplyResources(this.viewLogToolStripMenuItem1, "viewLogToolStripMenuItem1");
            this.viewLogToolStripMenuItem1.Click += new System.EventHandler(this.viewLogToolStripMenuItem_Click);
            // 
            // contextMenuCompletedTable
            // 
            this.contextMenuCompletedTable.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuReSubmit,
            this.mnuDeleteCompletedStudy,
            this.editWklstFrmCompletedStudy,
            this.viewLogToolStripMenuItem});
            this.contextMenuCompletedTable.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuCompletedTable, "contextMenuCompletedTable");
            // 
            // mnuReSubmit
            // 
            resources.ApplyResources(this.mnuReSubmit, "mnuReSubmit");
            this.mnuReSubmit.Name = "mnuReSubmit";
            this.mnuReSubmit.Click += new System.EventHandler(this.mnuReSubmit_Click);
            // 
            // mnuDeleteCompletedStudy
            // 
            resources.ApplyResources(this.mnuDeleteCompletedStudy, "mnuDeleteCompletedStudy");
            this.mnuDeleteCompletedStudy.Name = "mnuDeleteCompletedStudy";
            this.mnuDeleteCompletedStudy.Click += new System.EventHandler(this.munDeleteCompletedStudy_Click);
            // 
            // editWklstFrmCompletedStudy
            // 
            resources.ApplyResources(this.editWklstFrmCompletedStudy, "editWklstFrmCompletedStudy");
            this.editWklstFrmCompletedStudy.Name = "editWklstFrmCompletedStudy";
            this.editWklstFrmCompletedStudy.Click += new System.EventHandler(this.editWklstFrmCompletedStudy_Click);
            // 
            // viewLogToolStripMenuItem
            // 
            this.viewLogToolStripMenuItem.Name = "viewLogToolStripMenuItem";
            resources.ApplyResources(this.viewLogToolStripMenuItem, "viewLogToolStripMenuItem");
            this.viewLogToolStripMenuItem.Click += new System.EventHandler(this.viewLogToolStripMenuItem_Click);
            // 
            // moveFirstToolStripMenuItem
            // 
            this.moveFirstToolStripMenuItem.Name = "moveFirstToolStripMenuItem";
            resources.ApplyResources(this.moveFirstToolStripMenuItem, "moveFirstToolStripMenuItem");
            // 
            // moveUpToolStripMenuItem
            // 
            this.moveUpToolStripMenuItem.Name = "moveUpToolStripMenuItem";
            resources.ApplyResources(this.moveUpToolStripMenuItem, "moveUpToolStripMenuItem");
            // 
            // moveDownToolStripMenuItem
            // 
            this.moveDownToolStripMenuItem.Name = "moveDownToolStripMenuItem";
            resources.ApplyResources(this.moveDownToolStripMenuItem, "moveDownToolStripMenuItem");
            // 
            // moveLastToolStripMenuItem
            // 
            this.moveLastToolStripMenuItem.Name = "moveLastToolStripMenuItem";
            resources.ApplyResources(this.moveLastToolStripMenuItem, "moveLastToolStripMenuItem");
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            resources.ApplyResources(this.deleteToolStripMenuItem, "deleteToolStripMenuItem");
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            resources.ApplyResources(this.editToolStripMenuItem, "editToolStripMenuItem");
            // 
            // ultraStatusBar1
            // 
            resources.ApplyResources(this.ultraStatusBar1, "ultraStatusBar1");
            this.ultraStatusBar1.Name = "ultraStatusBar1";
            ultraStatusPanel1.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Spring;
            resources.ApplyResources(ultraStatusPanel1, "ultraStatusPanel1");
            resources.ApplyResources(appearance37, "appearance37");
            ultraStatusPanel2.Appearance = appearance37;
            ultraStatusPanel2.Key = "PendingStudiesCountPanel";
            resources.ApplyResources(ultraStatusPanel2, "ultraStatusPanel2");
            ultraStatusPanel2.Width = 150;
            resources.ApplyResources(appearance38, "appearance38");
            ultraStatusPanel3.Appearance = appearance38;
            ultraStatusPanel3.KeyStateInfo.DisplayStyle = Infragistics.Win.UltraWinStatusBar.KeyStateDisplayStyle.Text;
            ultraStatusPanel3.Style = Infragistics.Win.UltraWinStatusBar.PanelStyle.KeyState;
            ultraStatusPanel3.Width = 40;
            resources.ApplyResources(appearance39_1, "appearance39");
            ultraStatusPanel4.Appearance = appearance39_1;
            ultraStatusPanel4.KeyStateInfo.DisplayStyle = Infragistics.Win.UltraWinStatusBar.KeyStateDisplayStyle.Text;
            ultraStatusPanel4.KeyStateInfo.Key = Infragistics.Win.UltraWinStatusBar.KeyState.CapsLock;
            ultraStatusPanel4.Style = Infragistics.Win.UltraWinStatusBar.PanelStyle.KeyState;
            ultraStatusPanel4.Width = 40;
            resources.ApplyResources(appearance40_1, "appearance40");
            ultraStatusPanel5.Appearance = appearance40_1;
            ultraStatusPanel5.KeyStateInfo.DisplayStyle = Infragistics.Win.UltraWinStatusBar.KeyStateDisplayStyle.Text;
            ultraStatusPanel5.KeyStateInfo.Key = Infragistics.Win.UltraWinStatusBar.KeyState.Scroll;
            ultraStatusPanel5.Style = Infragistics.Win.UltraWinStatusBar.PanelStyle.KeyState;
            ultraStatusPanel5.Width = 40;
            this.ultraStatusBar1.Panels.AddRange(new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel[] {
            ultraStatusPanel1,
            ultraStatusPanel2,
            ultraStatusPanel3,
            ultraStatusPanel4,
            ultraStatusPanel5});
            this.ultraStatusBar1.ViewStyle = Infragistics.Win.UltraWinStatusBar.ViewStyle.XP;
            // 
            // ultraTabControl1
            // 
            this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl2);
            resources.ApplyResources(this.ultraTabControl1, "ultraTabControl1");
            this.ultraTabControl1.Name = "ultraTabControl1";
            this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraStatusBar1.SetStatusBarText(this.ultraTabControl1, "Displays study queues.");
            tab1.Key = "PendingStudies";
            tab1.TabPage = this.ultraTabPageControl1;
            resources.ApplyResources(tab1, "ultraTab3");
            tab2.Key = "CompletedStudies";
            tab2.TabPage = this.ultraTabPageControl2;
            resources.ApplyResources(tab2, "ultraTab4");
            this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            tab1,
            tab2});
            this.ultraTabControl1.ViewStyle = Infragistics.Win.UltraWinTabControl.ViewStyle.Office2007;
            // 
            // ultraTabSharedControlsPage1
            // 
            resources.ApplyResources(this.ultraTabSharedControlsPage1, "ultraTabSharedControlsPage1");
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            // 
            // CurrentStudyGrpBox
            // 
            this.CurrentStudyGrpBox.ContextMenuStrip = this.contextMenuCurrentStudy;
            this.CurrentStudyGrpBox.Controls.Add(this.panelCurrentStudy);
            this.CurrentStudyGrpBox.Controls.Add(this.statusPanel);
            resources.ApplyResources(this.CurrentStudyGrpBox, "CurrentStudyGrpBox");
            this.CurrentStudyGrpBox.Name = "CurrentStudyGrpBox";
            this.ultraStatusBar1.SetStatusBarText(this.CurrentStudyGrpBox, "Displays current study parameters");
            this.CurrentStudyGrpBox.Tag = "CurrentStudy";
            this.CurrentStudyGrpBox.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2007;
            // 
            // contextMenuCurrentStudy
            // 
            this.contextMenuCurrentStudy.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuEditWklstFrmStudy});
            this.contextMenuCurrentStudy.Name = "contextMenuCurrentStudy";
            resources.ApplyResources(this.contextMenuCurrentStudy, "contextMenuCurrentStudy");
            // 
            // mnuEditWklstFrmStudy
            // 
            resources.ApplyResources(this.mnuEditWklstFrmStudy, "mnuEditWklstFrmStudy");
            this.mnuEditWklstFrmStudy.Name = "mnuEditWklstFrmStudy";
            this.mnuEditWklstFrmStudy.Click += new System.EventHandler(this.mnuEditWklstFrmStudy_Click);
            // 
            // panelCurrentStudy
            // 
            this.panelCurrentStudy.BackColor = System.Drawing.Color.Transparent;
            this.panelCurrentStudy.Controls.Add(this.panelStandbyScript);
            this.panelCurrentStudy.Controls.Add(this.btnShowAllStatuses);
            this.panelCurrentStudy.Controls.Add(this.txtCurrentStudyStatus);
            this.panelCurrentStudy.Controls.Add(this.groupBox1);
            this.panelCurrentStudy.Controls.Add(this.txtStudyPath);
            this.panelCurrentStudy.Controls.Add(this.label4);
            this.panelCurrentStudy.Controls.Add(this.txtSubmitter);
            this.panelCurrentStudy.Controls.Add(this.label10);
            this.panelCurrentStudy.Controls.Add(this.label9);
            this.panelCurrentStudy.Controls.Add(this.txtStudyName);
            this.panelCurrentStudy.Controls.Add(this.txtPlateLocation);
            this.panelCurrentStudy.Controls.Add(this.label7);
            this.panelCurrentStudy.Controls.Add(this.label1);
            resources.ApplyResources(this.panelCurrentStudy, "panelCurrentStudy");
            this.panelCurrentStudy.Name = "panelCurrentStudy";
            // 
            // panelStandbyScript
            // 
            this.panelStandbyScript.BackColor = System.Drawing.Color.Transparent;
            this.panelStandbyScript.Controls.Add(this.minLabel);
            this.panelStandbyScript.Controls.Add(this.btnBrowseScript);
            this.panelStandbyScript.Controls.Add(this.txtWaitFor);
            this.panelStandbyScript.Controls.Add(this.waitForLabel);
            this.panelStandbyScript.Controls.Add(this.txtScript);
            this.panelStandbyScript.Controls.Add(this.standbyScriptLabel);
            this.panelStandbyScript.Controls.Add(this.chkEnableStandbyScript);
            this.panelStandbyScript.Controls.Add(this.warningLabel);
            resources.ApplyResources(this.panelStandbyScript, "panelStandbyScript");
            this.panelStandbyScript.Name = "panelStandbyScript";
            // 
            // minLabel
            // 
            resources.ApplyResources(this.minLabel, "minLabel");
            this.minLabel.Name = "minLabel";
            // 
            // btnBrowseScript
            // 
            resources.ApplyResources(this.btnBrowseScript, "btnBrowseScript");
            this.btnBrowseScript.Name = "btnBrowseScript";
            this.btnBrowseScript.UseVisualStyleBackColor = true;
            this.btnBrowseScript.Click += new System.EventHandler(this.btnBrowseScript_Click);
            // 
            // txtWaitFor
            // 
            resources.ApplyResources(this.txtWaitFor, "txtWaitFor");
            this.txtWaitFor.Name = "txtWaitFor";
            this.txtWaitFor.TextChanged += new System.EventHandler(this.txtWaitFor_TextChanged);
            // 
            // waitForLabel
            // 
            resources.ApplyResources(this.waitForLabel, "waitForLabel");
            this.waitForLabel.Name = "waitForLabel";
            // 
            // txtScript
            // 
            resources.ApplyResources(this.txtScript, "txtScript");
            this.txtScript.Name = "txtScript";
            this.txtScript.ReadOnly = true;
            // 
            // standbyScriptLabel
            // 
            resources.ApplyResources(this.standbyScriptLabel, "standbyScriptLabel");
            this.standbyScriptLabel.Name = "standbyScriptLabel";
            // 
            // chkEnableStandbyScript
            // 
            resources.ApplyResources(this.chkEnableStandbyScript, "chkEnableStandbyScript");
            this.chkEnableStandbyScript.Name = "chkEnableStandbyScript";
            this.chkEnableStandbyScript.UseVisualStyleBackColor = true;
            this.chkEnableStandbyScript.CheckedChanged += new System.EventHandler(this.chkEnableStandbyScript_CheckedChanged);
            // 
            // warningLabel
            // 
            resources.ApplyResources(this.warningLabel, "warningLabel");
            this.warningLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.warningLabel.Name = "warningLabel";
            // 
            // btnShowAllStatuses
            // 
            resources.ApplyResources(this.btnShowAllStatuses, "btnShowAllStatuses");
            this.btnShowAllStatuses.Name = "btnShowAllStatuses";
            this.btnShowAllStatuses.UseVisualStyleBackColor = true;
            this.btnShowAllStatuses.Click += new System.EventHandler(this.btnShowAllStatuses_Click);
            // 
            // txtCurrentStudyStatus
            // 
            this.txtCurrentStudyStatus.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.txtCurrentStudyStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCurrentStudyStatus.ContextMenuStrip = this.contextMenuCurrentStudy;
            resources.ApplyResources(this.txtCurrentStudyStatus, "txtCurrentStudyStatus");
            this.txtCurrentStudyStatus.Name = "txtCurrentStudyStatus";
            this.txtCurrentStudyStatus.ReadOnly = true;
            this.ultraStatusBar1.SetStatusBarText(this.txtCurrentStudyStatus, "Displays current study status.");
            this.txtCurrentStudyStatus.TabStop = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblEstTimeRemaining);
            this.groupBox1.Controls.Add(this.label6);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // lblEstTimeRemaining
            // 
            this.lblEstTimeRemaining.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.lblEstTimeRemaining, "lblEstTimeRemaining");
            this.lblEstTimeRemaining.ForeColor = System.Drawing.Color.Lime;
            this.lblEstTimeRemaining.Name = "lblEstTimeRemaining";
            this.ultraStatusBar1.SetStatusBarText(this.lblEstTimeRemaining, "Displays estimated time remaining in minutes for current study.");
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Name = "label6";
            this.ultraStatusBar1.SetStatusBarText(this.label6, "Displays estimated time remaining in minutes for current study.");
            // 
            // txtStudyPath
            // 
            this.txtStudyPath.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.txtStudyPath.ContextMenuStrip = this.contextMenuCurrentStudy;
            resources.ApplyResources(this.txtStudyPath, "txtStudyPath");
            this.txtStudyPath.Name = "txtStudyPath";
            this.txtStudyPath.ReadOnly = true;
            this.ultraStatusBar1.SetStatusBarText(this.txtStudyPath, "Displays current study path.");
            this.txtStudyPath.TabStop = false;
            this.txtStudyPath.TextChanged += new System.EventHandler(this.txtStudyPath_TextChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Name = "label4";
            this.ultraStatusBar1.SetStatusBarText(this.label4, "Displays current study path.");
            // 
            // txtSubmitter
            // 
            this.txtSubmitter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.txtSubmitter.ContextMenuStrip = this.contextMenuCurrentStudy;
            resources.ApplyResources(this.txtSubmitter, "txtSubmitter");
            this.txtSubmitter.Name = "txtSubmitter";
            this.txtSubmitter.ReadOnly = true;
            this.ultraStatusBar1.SetStatusBarText(this.txtSubmitter, "Displays current study submitter name.");
            this.txtSubmitter.TabStop = false;
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.BackColor = System.Drawing.Color.Transparent;
            this.label10.Name = "label10";
            this.ultraStatusBar1.SetStatusBarText(this.label10, "Displays plate location.");
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.Name = "label9";
            this.ultraStatusBar1.SetStatusBarText(this.label9, "Displays current study submitter name.");
            // 
            // txtStudyName
            // 
            this.txtStudyName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.txtStudyName.ContextMenuStrip = this.contextMenuCurrentStudy;
            resources.ApplyResources(this.txtStudyName, "txtStudyName");
            this.txtStudyName.Name = "txtStudyName";
            this.txtStudyName.ReadOnly = true;
            this.ultraStatusBar1.SetStatusBarText(this.txtStudyName, "Displays current study name.");
            this.txtStudyName.TabStop = false;
            this.txtStudyName.TextChanged += new System.EventHandler(this.txtStudyName_TextChanged);
            // 
            // txtPlateLocation
            // 
            this.txtPlateLocation.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.txtPlateLocation.ContextMenuStrip = this.contextMenuCurrentStudy;
            resources.ApplyResources(this.txtPlateLocation, "txtPlateLocation");
            this.txtPlateLocation.Name = "txtPlateLocation";
            this.txtPlateLocation.ReadOnly = true;
            this.ultraStatusBar1.SetStatusBarText(this.txtPlateLocation, "Displays plate location.");
            this.txtPlateLocation.TabStop = false;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Name = "label7";
            this.ultraStatusBar1.SetStatusBarText(this.label7, "Displays current study status.");
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Name = "label1";
            this.ultraStatusBar1.SetStatusBarText(this.label1, "Displays current study name.");
            // 
            // statusPanel
            // 
            this.statusPanel.BackColor = System.Drawing.Color.Transparent;
            this.statusPanel.Controls.Add(this.label2);
            this.statusPanel.Controls.Add(this.lblQStatus);
            resources.ApplyResources(this.statusPanel, "statusPanel");
            this.statusPanel.Name = "statusPanel";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // lblQStatus
            // 
            this.lblQStatus.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.lblQStatus, "lblQStatus");
            this.lblQStatus.ForeColor = System.Drawing.Color.Lime;
            this.lblQStatus.Name = "lblQStatus";
            this.ultraStatusBar1.SetStatusBarText(this.lblQStatus, "Displays queue status");
            // 
            // frmStudyManager_Fill_Panel
            // 
            this.frmStudyManager_Fill_Panel.Controls.Add(this.pnlStudyTables);
            this.frmStudyManager_Fill_Panel.Controls.Add(this.pnlCurrentStudy);
            this.frmStudyManager_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.frmStudyManager_Fill_Panel, "frmStudyManager_Fill_Panel");
            this.frmStudyManager_Fill_Panel.Name = "frmStudyManager_Fill_Panel";
            this.frmStudyManager_Fill_Panel.Paint += new System.Windows.Forms.PaintEventHandler(this.frmStudyManager_Fill_Panel_Paint);
            // 
            // pnlStudyTables
            // 
            this.pnlStudyTables.Controls.Add(this.ultraTabControl1);
            resources.ApplyResources(this.pnlStudyTables, "pnlStudyTables");
            this.pnlStudyTables.Name = "pnlStudyTables";
            // 
            // pnlCurrentStudy
            // 
            this.pnlCurrentStudy.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.pnlCurrentStudy.Controls.Add(this.CurrentStudyGrpBox);
            resources.ApplyResources(this.pnlCurrentStudy, "pnlCurrentStudy");
            this.pnlCurrentStudy.Name = "pnlCurrentStudy";
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // moveTopToolStripMenuItem
            // 
            resources.ApplyResources(this.moveTopToolStripMenuItem, "moveTopToolStripMenuItem");
            this.moveTopToolStripMenuItem.Name = "moveTopToolStripMenuItem";
            this.moveTopToolStripMenuItem.Click += new System.EventHandler(this.moveTopToolStripMenuItem_Click);
            // 
            // _frmStudyManager_Toolbars_Dock_Area_Left
            // 
            this._frmStudyManager_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmStudyManager_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmStudyManager_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._frmStudyManager_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmStudyManager_Toolbars_Dock_Area_Left.InitialResizeAreaExtent = 4;
            resources.ApplyResources(this._frmStudyManager_Toolbars_Dock_Area_Left, "_frmStudyManager_Toolbars_Dock_Area_Left");
            this._frmStudyManager_Toolbars_Dock_Area_Left.Name = "_frmStudyManager_Toolbars_Dock_Area_Left";
            this._frmStudyManager_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // ultraToolbarsManager1
            // 
            this.ultraToolbarsManager1.DesignerFlags = 1;
            this.ultraToolbarsManager1.DockWithinContainer = this;
            this.ultraToolbarsManager1.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
            this.ultraToolbarsManager1.Ribbon.ApplicationMenu.FooterToolbar.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            LockSessionTOOLBARLEFT,
            ExitStudyManagerTOOLBARLEFT});
            this.ultraToolbarsManager1.Ribbon.ApplicationMenu.ToolAreaLeft.MaxWidth = 150;
            this.ultraToolbarsManager1.Ribbon.ApplicationMenu.ToolAreaLeft.MinWidth = 100;
            StartTOOLBARLEFT.InstanceProps.IsFirstInGroup = true;
            StopTOOLBARLEFT.InstanceProps.IsFirstInGroup = true;
            SubmitTOOLBARLEFT.InstanceProps.IsFirstInGroup = true;
            LogbookTOOLBARLEFT.InstanceProps.IsFirstInGroup = true;
            LockTOOLBARLEFT.InstanceProps.IsFirstInGroup = true;
            this.ultraToolbarsManager1.Ribbon.ApplicationMenu.ToolAreaLeft.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            StartTOOLBARLEFT,
            StopTOOLBARLEFT,
            SubmitTOOLBARLEFT,
            LogbookTOOLBARLEFT,
            LockTOOLBARLEFT});
            this.ultraToolbarsManager1.Ribbon.ApplicationMenu.ToolAreaRight.MaxWidth = 200;
            this.ultraToolbarsManager1.Ribbon.ApplicationMenu.ToolAreaRight.MinWidth = 200;
            this.ultraToolbarsManager1.Ribbon.ApplicationMenuButtonImage = global::Agilent.MSAcquisition.AgtStudyManager.Properties.Resources.agtMHStudyMgr;
            this.ultraToolbarsManager1.Ribbon.GroupBorderStyle = Infragistics.Win.UIElementBorderStyle.WindowsVista;
            resources.ApplyResources(ribbonGroup1, "ribbonGroup1");
            ribbonGroup1.PreferredToolSize = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            QueueStatusRIGHT.CanSetWidth = true;
            QueueStatusRIGHT.ControlName = "statusPanel";
            QueueStatusRIGHT.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
            QueueStatusRIGHT.InstanceProps.Width = 138;
            ribbonGroup1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            StartTOOLBARRight,
            StopTOOLBARRight,
            QueueStatusRIGHT});
            resources.ApplyResources(ribbonGroup2, "ribbonGroup2");
            SubmitRIGHT.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            SubmitRIGHT.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            SubmitRIGHT.InstanceProps.Spring = Infragistics.Win.DefaultableBoolean.True;
            ribbonGroup2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            SubmitRIGHT});
            resources.ApplyResources(ribbonGroup3, "ribbonGroup3");
            ribbonGroup3.PreferredToolSize = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup3.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            LogbookRIGHT,
            LockRIGHT});
            resources.ApplyResources(ribbonGroup4, "ribbonGroup4");
            ribbonGroup4.PreferredToolSize = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup4.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            HelpRIGHT});
            ribbonTab1.Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] {
            ribbonGroup1,
            ribbonGroup2,
            ribbonGroup3,
            ribbonGroup4});
            resources.ApplyResources(ribbonGroup5, "ribbonGroup5");
            containerLockConsole.CanSetWidth = true;
            containerLockConsole.ControlName = "checkBoxPabel";
            containerLockConsole.InstanceProps.Width = 228;
            ribbonGroup5.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            containerLockConsole});
            resources.ApplyResources(ribbonGroup6, "ribbonGroup6");
            ribbonGroup6.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            txtSmtpServer,
            txtSendMail});
            ribbonGroup6.Visible = false;
            resources.ApplyResources(ribbonGroup7, "ribbonGroup7");
            standbyScriptPanelContainer.ControlName = "panelStandbyScript";
            ribbonGroup7.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            standbyScriptPanelContainer});
            ribbonTab2.Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] {
            ribbonGroup5,
            ribbonGroup6,
            ribbonGroup7});
            this.ultraToolbarsManager1.Ribbon.NonInheritedRibbonTabs.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonTab[] {
            ribbonTab1,
            ribbonTab2});
            appearance45_1.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(10, 10, 10, 10);
            this.ultraToolbarsManager1.Ribbon.TabSettings.TabItemAppearance = appearance45_1;
            this.ultraToolbarsManager1.Ribbon.Visible = true;
            this.ultraToolbarsManager1.ShowFullMenusDelay = 500;
            appearance46_1.Image = resources.GetObject("appearance45.Image");
            saveConfigurationSettingsTOOLBARRight.SharedProps.AppearancesLarge.Appearance = appearance46_1;
            appearance48.Image = resources.GetObject("appearance44.Image");
            saveConfigurationSettingsTOOLBARRight.SharedProps.AppearancesSmall.Appearance = appearance48;
            resources.ApplyResources(saveConfigurationSettingsTOOLBARRight.SharedProps, "buttonTool4.SharedProps");
            saveConfigurationSettingsTOOLBARRight.SharedProps.StatusText = "Click to submit Study.";
            resources.ApplyResources(txtSMTPServerRIGHT.SharedProps, "textBoxTool1.SharedProps");
            txtSMTPServerRIGHT.SharedProps.Enabled = false;
            txtSMTPServerRIGHT.SharedProps.StatusText = "Enter SMTP server name";
            resources.ApplyResources(txtSendMailRIGHT.SharedProps, "textBoxTool2.SharedProps");
            txtSendMailRIGHT.SharedProps.Enabled = false;
            txtSendMailRIGHT.SharedProps.StatusText = "Enter Email ID";
            stateButtonTool1.OptionSetKey = global::Agilent.MSAcquisition.AgtStudyManager.Properties.Resources.IDS_ERR_FAILED_TO_SET_LOCKCONSOLE_SETTING;
            appearance47_1.Image = resources.GetObject("appearance47.Image");
            stateButtonTool1.SharedProps.AppearancesLarge.Appearance = appearance47_1;
            appearance49_1.Image = resources.GetObject("appearance46.Image");
            stateButtonTool1.SharedProps.AppearancesSmall.Appearance = appearance49_1;
            resources.ApplyResources(stateButtonTool1.SharedProps, "stateButtonTool1.SharedProps");
            stateButtonTool1.SharedProps.StatusText = "Click to toggle \'Stop Study Queue on error\' setting";
            resources.ApplyResources(appearance50.FontData, "appearance49.FontData");
            StartStudyQueueTOOLBARRight.Settings.Appearance = appearance50;
            appearance51.Image = resources.GetObject("appearance48.Image");
            StartStudyQueueTOOLBARRight.SharedProps.AppearancesLarge.Appearance = appearance51;
            appearance52.Image = resources.GetObject("appearance50.Image");
            StartStudyQueueTOOLBARRight.SharedProps.AppearancesSmall.Appearance = appearance52;
            resources.ApplyResources(StartStudyQueueTOOLBARRight.SharedProps, "popupMenuTool4.SharedProps");
            StartStudyQueueTOOLBARRight.SharedProps.StatusText = "Click to start study queue.";
            StartStudyQueueTOOLBARRight.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            StartResumeStudyQueueTOOLBARRight,
            StartStudyQueueFromStartTOOLBARRight,
            StartFromNextStudyQueueTOOLBARRight});
            resources.ApplyResources(appearance70.FontData, "appearance70.FontData");
            stopStudyQueueTOOLBARRight.Settings.Appearance = appearance70;
            appearance53.Image = resources.GetObject("appearance52.Image");
            stopStudyQueueTOOLBARRight.SharedProps.AppearancesLarge.Appearance = appearance53;
            appearance54.Image = resources.GetObject("appearance51.Image");
            stopStudyQueueTOOLBARRight.SharedProps.AppearancesSmall.Appearance = appearance54;
            resources.ApplyResources(stopStudyQueueTOOLBARRight.SharedProps, "popupMenuTool6.SharedProps");
            stopStudyQueueTOOLBARRight.SharedProps.StatusText = "Click to stop study queue.";
            stopStudyQueueTOOLBARRight.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            stopStudyQueueImmediatelyTOOLBARRight,
            stopStudyQueueAfterCurrentRunTOOLBARRight,
            stopStudyQueueAfterCurrentStudyTOOLBARRight});
            appearance55.Image = global::Agilent.MSAcquisition.AgtStudyManager.Properties.Resources.Start;
            startStudyQueueFromStartTOOLBARRight.SharedProps.AppearancesLarge.Appearance = appearance55;
            appearance56.Image = global::Agilent.MSAcquisition.AgtStudyManager.Properties.Resources.Start;
            startStudyQueueFromStartTOOLBARRight.SharedProps.AppearancesSmall.Appearance = appearance56;
            resources.ApplyResources(startStudyQueueFromStartTOOLBARRight.SharedProps, "buttonTool2.SharedProps");
            startStudyQueueFromStartTOOLBARRight.SharedProps.StatusText = "Click to start the current study at begining.";
            appearance57.Image = global::Agilent.MSAcquisition.AgtStudyManager.Properties.Resources.Start;
            startStudyQueueSkipUnFinishedSamplesTOOLBARRight.SharedProps.AppearancesLarge.Appearance = appearance57;
            appearance58.Image = global::Agilent.MSAcquisition.AgtStudyManager.Properties.Resources.Start;
            startStudyQueueSkipUnFinishedSamplesTOOLBARRight.SharedProps.AppearancesSmall.Appearance = appearance58;
            resources.ApplyResources(startStudyQueueSkipUnFinishedSamplesTOOLBARRight.SharedProps, "buttonTool8.SharedProps");
            startStudyQueueSkipUnFinishedSamplesTOOLBARRight.SharedProps.StatusText = "Click to resume excution from the previous sample in the current study";
            appearance59.Image = global::Agilent.MSAcquisition.AgtStudyManager.Properties.Resources.Start;
            startStudQueueTOOLBARRight.SharedProps.AppearancesLarge.Appearance = appearance59;
            appearance60.Image = global::Agilent.MSAcquisition.AgtStudyManager.Properties.Resources.Start;
            startStudQueueTOOLBARRight.SharedProps.AppearancesSmall.Appearance = appearance60;
            resources.ApplyResources(startStudQueueTOOLBARRight.SharedProps, "buttonTool9.SharedProps");
            startStudQueueTOOLBARRight.SharedProps.StatusText = "Click to resume execution from the next sample in the current study.";
            appearance61.Image = global::Agilent.MSAcquisition.AgtStudyManager.Properties.Resources.Start;
            startNextStudyRIGHT.SharedProps.AppearancesLarge.Appearance = appearance61;
            appearance62.Image = global::Agilent.MSAcquisition.AgtStudyManager.Properties.Resources.Start;
            startNextStudyRIGHT.SharedProps.AppearancesSmall.Appearance = appearance62;
            resources.ApplyResources(startNextStudyRIGHT.SharedProps, "buttonTool10.SharedProps");
            startNextStudyRIGHT.SharedProps.StatusText = "Click to skip the current study and run the next one.";
            appearance63.Image = global::Agilent.MSAcquisition.AgtStudyManager.Properties.Resources.Stop1;
            stopStudyQueueImmediatelyRIGHT.SharedProps.AppearancesLarge.Appearance = appearance63;
            appearance64.Image = global::Agilent.MSAcquisition.AgtStudyManager.Properties.Resources.Stop1;
            stopStudyQueueImmediatelyRIGHT.SharedProps.AppearancesSmall.Appearance = appearance64;
            resources.ApplyResources(stopStudyQueueImmediatelyRIGHT.SharedProps, "buttonTool15.SharedProps");
            stopStudyQueueImmediatelyRIGHT.SharedProps.StatusText = "Click to stop queue execution immediatly.";
            appearance65.Image = global::Agilent.MSAcquisition.AgtStudyManager.Properties.Resources.Stop1;
            stopStudyQueueAfterCurrentRunRIGHT.SharedProps.AppearancesLarge.Appearance = appearance65;
            appearance66.Image = global::Agilent.MSAcquisition.AgtStudyManager.Properties.Resources.Stop1;
            stopStudyQueueAfterCurrentRunRIGHT.SharedProps.AppearancesSmall.Appearance = appearance66;
            resources.ApplyResources(stopStudyQueueAfterCurrentRunRIGHT.SharedProps, "buttonTool16.SharedProps");
            stopStudyQueueAfterCurrentRunRIGHT.SharedProps.StatusText = "Click to stop queue execution after current sample.";
            appearance67.Image = global::Agilent.MSAcquisition.AgtStudyManager.Properties.Resources.Stop1;
            stopStudyQueueAfterCurrentStudyRIGHT.SharedProps.AppearancesLarge.Appearance = appearance67;
            appearance68.Image = global::Agilent.MSAcquisition.AgtStudyManager.Properties.Resources.Stop1;
            stopStudyQueueAfterCurrentStudyRIGHT.SharedProps.AppearancesSmall.Appearance = appearance68;
            resources.ApplyResources(stopStudyQueueAfterCurrentStudyRIGHT.SharedProps, "buttonTool17.SharedProps");
            stopStudyQueueAfterCurrentStudyRIGHT.SharedProps.StatusText = "Click to stop queue execution after current study.";
            appearance69.Image = resources.GetObject("appearance43.Image");
            LogbookRibbonRIGHT.SharedProps.AppearancesLarge.Appearance = appearance69;
            appearance71.Image = resources.GetObject("appearance35.Image");
            LogbookRibbonRIGHT.SharedProps.AppearancesSmall.Appearance = appearance71;
            resources.ApplyResources(LogbookRibbonRIGHT.SharedProps, "buttonTool5.SharedProps");
            LogbookRibbonRIGHT.SharedProps.StatusText = "Click to display system logbook.";
            QueueStatusRIghtToolbar.CanSetWidth = true;
            QueueStatusRIghtToolbar.ControlName = "statusPanel";
            QueueStatusRIghtToolbar.SharedProps.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            QueueStatusRIghtToolbar.SharedProps.StatusText = "Displays study queue status.";
            QueueStatusRIghtToolbar.SharedProps.Width = 138;
            appearance72.Image = resources.GetObject("appearance26.Image");
            ExitStudyManagerTOOLBARRight.SharedProps.AppearancesLarge.Appearance = appearance72;
            appearance73.Image = resources.GetObject("appearance25.Image");
            ExitStudyManagerTOOLBARRight.SharedProps.AppearancesSmall.Appearance = appearance73;
            resources.ApplyResources(ExitStudyManagerTOOLBARRight.SharedProps, "buttonTool1.SharedProps");
            ExitStudyManagerTOOLBARRight.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
            appearance74.Image = resources.GetObject("appearance72.Image");
            aboutRibbonHelpRIGHT.SharedProps.AppearancesLarge.Appearance = appearance74;
            appearance75.Image = resources.GetObject("appearance69.Image");
            aboutRibbonHelpRIGHT.SharedProps.AppearancesSmall.Appearance = appearance75;
            resources.ApplyResources(aboutRibbonHelpRIGHT.SharedProps, "buttonTool12.SharedProps");
            appearance76.Image = global::Agilent.MSAcquisition.AgtStudyManager.Properties.Resources.help;
            menu_help1RIGHT.SharedProps.AppearancesLarge.Appearance = appearance76;
            appearance77.Image = global::Agilent.MSAcquisition.AgtStudyManager.Properties.Resources.help;
            menu_help1RIGHT.SharedProps.AppearancesSmall.Appearance = appearance77;
            resources.ApplyResources(menu_help1RIGHT.SharedProps, "popupMenuTool8.SharedProps");
            menu_help1RIGHT.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            contents1RIGHT,
            index1RIGHT,
            search1RIGHT,
            about1RIGHT});
            appearance78.Image = global::Agilent.MSAcquisition.AgtStudyManager.Properties.Resources.help;
            contents2RIGHT.SharedProps.AppearancesLarge.Appearance = appearance78;
            appearance79.Image = global::Agilent.MSAcquisition.AgtStudyManager.Properties.Resources.help;
            contents2RIGHT.SharedProps.AppearancesSmall.Appearance = appearance79;
            resources.ApplyResources(contents2RIGHT.SharedProps, "buttonTool29.SharedProps");
            resources.ApplyResources(search2RIGHT.SharedProps, "buttonTool30.SharedProps");
            resources.ApplyResources(index2RIGHT.SharedProps, "buttonTool31.SharedProps");
            containerLockConsoleRIGHT.CanSetWidth = true;
            containerLockConsoleRIGHT.ControlName = "checkBoxPabel";
            containerLockConsoleRIGHT.SharedProps.Width = 228;
            resources.ApplyResources(LockConsoleTOOLBARRight.SharedProps, "buttonTool13.SharedProps");
            LockConsoleTOOLBARRight.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
            appearance80.Image = resources.GetObject("appearance71.Image");
            lockConsoleRightTOOLBARRight.SharedProps.AppearancesLarge.Appearance = appearance80;
            appearance81.Image = resources.GetObject("appearance77.Image");
            lockConsoleRightTOOLBARRight.SharedProps.AppearancesSmall.Appearance = appearance81;
            resources.ApplyResources(lockConsoleRightTOOLBARRight.SharedProps, "stateButtonTool4.SharedProps");
            lockConsoleRightTOOLBARRight.SharedProps.StatusText = "Click to set lock status on Study Engine.";
            standbyScriptPanelContainerRight.ControlName = "panelStandbyScript";
            this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            saveConfigurationSettingsTOOLBARRight,
            txtSMTPServerRIGHT,
            txtSendMailRIGHT,
            stateButtonTool1,
            StartStudyQueueTOOLBARRight,
            stopStudyQueueTOOLBARRight,
            startStudyQueueFromStartTOOLBARRight,
            startStudyQueueSkipUnFinishedSamplesTOOLBARRight,
            startStudQueueTOOLBARRight,
            startNextStudyRIGHT,
            stopStudyQueueImmediatelyRIGHT,
            stopStudyQueueAfterCurrentRunRIGHT,
            stopStudyQueueAfterCurrentStudyRIGHT,
            LogbookRibbonRIGHT,
            QueueStatusRIghtToolbar,
            ExitStudyManagerTOOLBARRight,
            aboutRibbonHelpRIGHT,
            menu_help1RIGHT,
            contents2RIGHT,
            search2RIGHT,
            index2RIGHT,
            containerLockConsoleRIGHT,
            LockConsoleTOOLBARRight,
            lockConsoleRightTOOLBARRight,
            standbyScriptPanelContainerRight});
            this.ultraToolbarsManager1.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.ultraToolbarsManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager1_ToolClick);
            this.ultraToolbarsManager1.BeforeToolExitEditMode += new Infragistics.Win.UltraWinToolbars.BeforeToolExitEditModeEventHandler(this.ultraToolbarsManager1_BeforeToolExitEditMode);
            // 
            // _frmStudyManager_Toolbars_Dock_Area_Right
            // 
            this._frmStudyManager_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmStudyManager_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmStudyManager_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._frmStudyManager_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmStudyManager_Toolbars_Dock_Area_Right.InitialResizeAreaExtent = 4;
            resources.ApplyResources(this._frmStudyManager_Toolbars_Dock_Area_Right, "_frmStudyManager_Toolbars_Dock_Area_Right");
            this._frmStudyManager_Toolbars_Dock_Area_Right.Name = "_frmStudyManager_Toolbars_Dock_Area_Right";
            this._frmStudyManager_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _frmStudyManager_Toolbars_Dock_Area_Top
            // 
            this._frmStudyManager_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmStudyManager_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmStudyManager_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._frmStudyManager_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._frmStudyManager_Toolbars_Dock_Area_Top, "_frmStudyManager_Toolbars_Dock_Area_Top");
            this._frmStudyManager_Toolbars_Dock_Area_Top.Name = "_frmStudyManager_Toolbars_Dock_Area_Top";
            this._frmStudyManager_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _frmStudyManager_Toolbars_Dock_Area_Bottom
            // 
            this._frmStudyManager_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmStudyManager_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmStudyManager_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._frmStudyManager_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._frmStudyManager_Toolbars_Dock_Area_Bottom, "_frmStudyManager_Toolbars_Dock_Area_Bottom");
            this._frmStudyManager_Toolbars_Dock_Area_Bottom.Name = "_frmStudyManager_Toolbars_Dock_Area_Bottom";
            this._frmStudyManager_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // chkStopQOnError
            // 
            resources.ApplyResources(this.chkStopQOnError, "chkStopQOnError");
            this.chkStopQOnError.Name = "chkStopQOnError";
            this.chkStopQOnError.UseVisualStyleBackColor = true;
            this.chkStopQOnError.Click += new System.EventHandler(this.SettingsCheckBoxes_Click);
            this.chkStopQOnError.CheckedChanged += new System.EventHandler(this.chkStopQOnError_CheckedChanged);
            // 
            // chkLockConsole
            // 
            resources.ApplyResources(this.chkLockConsole, "chkLockConsole");
            this.chkLockConsole.Name = "chkLockConsole";
            this.chkLockConsole.UseVisualStyleBackColor = true;
            this.chkLockConsole.Click += new System.EventHandler(this.SettingsCheckBoxes_Click);
            this.chkLockConsole.CheckedChanged += new System.EventHandler(this.chkLockConsole_CheckedChanged);
            // 
            // checkBoxPabel
            // 
            this.checkBoxPabel.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxPabel.Controls.Add(this.chkAcqDataInLockedMode);
            this.checkBoxPabel.Controls.Add(this.chkStopQOnError);
            this.checkBoxPabel.Controls.Add(this.chkLockConsole);
            resources.ApplyResources(this.checkBoxPabel, "checkBoxPabel");
            this.checkBoxPabel.Name = "checkBoxPabel";
            // 
            // chkAcqDataInLockedMode
            // 
            resources.ApplyResources(this.chkAcqDataInLockedMode, "chkAcqDataInLockedMode");
            this.chkAcqDataInLockedMode.Name = "chkAcqDataInLockedMode";
            this.chkAcqDataInLockedMode.UseVisualStyleBackColor = true;
            this.chkAcqDataInLockedMode.Click += new System.EventHandler(this.SettingsCheckBoxes_Click);
            this.chkAcqDataInLockedMode.CheckedChanged += new System.EventHandler(this.chkAcqDataInLockedMode_CheckedChanged);
            // 
            // StudyManager
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.frmStudyManager_Fill_Panel);
            this.Controls.Add(this.checkBoxPabel);
            this.Controls.Add(this._frmStudyManager_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._frmStudyManager_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._frmStudyManager_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._frmStudyManager_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this.ultraStatusBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "StudyManager";
            this.Load += new System.EventHandler(this.frmStudyManager_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmStudyManager_FormClosing);
            this.ultraTabPageControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pendingStudyUltraGrid)).EndInit();
            this.ultraTabPageControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.completedStudyUltraGrid)).EndInit();
            this.contextMenuPendingTable.ResumeLayout(false);
            this.contextMenuCompletedTable.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
            this.ultraTabControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.CurrentStudyGrpBox)).EndInit();
            this.CurrentStudyGrpBox.ResumeLayout(false);
            this.contextMenuCurrentStudy.ResumeLayout(false);
            this.panelCurrentStudy.ResumeLayout(false);
            this.panelCurrentStudy.PerformLayout();
            this.panelStandbyScript.ResumeLayout(false);
            this.panelStandbyScript.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.statusPanel.ResumeLayout(false);
            this.statusPanel.PerformLayout();
            this.frmStudyManager_Fill_Panel.ResumeLayout(false);
            this.pnlStudyTables.ResumeLayout(false);
            this.pnlCurrentStudy.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
            this.checkBoxPabel.ResumeLayout(false);
            this.checkBoxPabel.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
