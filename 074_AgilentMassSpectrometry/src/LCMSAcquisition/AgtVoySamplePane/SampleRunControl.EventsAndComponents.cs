/*
 * Part of the sample run pane. It tracks command execution and sets the Run and Stop toolbar
 * buttons to match, keeps the grid's row selection on the active cell, lays out the pane's
 * controls, and closes the pane on disposal. The host reports command states through
 * NotifyExecutionState, which keeps the last reported command in m_commandInfo and sets
 * m_menuChanged on each button change. Event subscriptions go through Synchronized accessors,
 * which all lock this instance.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;

using Infragistics.Win.UltraWinGrid;
using IAgtVoyConsolePane = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyConsolePane;
using IAgtVoyConsolePaneEvents = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyConsolePaneEvents;
using IAgtVoyContext = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyContext;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySamplePane
{
    public sealed partial class SampleRunControl : System.Windows.Forms.UserControl, IAgtVoyConsolePane, IAgtVoyConsolePaneEvents, IAgtVoyContext, IVoyCommand
    {
        // samplePane help IDs
        private static Dictionary<Control, string> m_helpIDMappings = new Dictionary<Control, string>();

        #region IAgtVoyConsolePaneEvents Members
        /// <summary>
        /// Custom accessors keep subscribers in m_executionStateHandler instead of in a field the
        /// compiler would generate.
        /// </summary>
        public event ExecutionStateHandler ExecutionStateChanged
        {
            // Synchronized locks on this instance, so subscribing and unsubscribing from different
            // threads cannot lose a handler.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_executionStateHandler += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_executionStateHandler -= value; }
        }

        /// <summary>
        /// Matches the command ID without regard to case and reacts only to EXEC and READY states;
        /// other IDs and other states change no button. For example, "worklistpane.runworklist" in
        /// EXEC disables Run, while "Console.Stop" in READY with empty ErrorInfo changes nothing.
        /// </summary>
        public void NotifyExecutionState(IVoyCommandInfo commandInfo, IVoyCommandState commandState)
        {
            const string TRACE_SOURCE = "SampleRunControl.NotifyExecutionState";
            // Entry is traced here and Exit in the finally block. Every path, including the early
            // return and a thrown exception, therefore writes both.
            TraceMe.Entry(1, TRACE_SOURCE);

            try
            {
                // exit if no command info
                if (commandInfo == null || commandState == null || String.IsNullOrEmpty(commandInfo.CommandID))
                {
                    // A null or empty ID returns before m_commandInfo is updated, so that field
                    // keeps the previous command.
                    return;
                }
               
                // This is stored before the command ID is checked, so it holds the last command
                // reported, including commands this pane otherwise ignores.
                m_commandInfo = commandInfo;    
                        
                // A worklist run drives the Run button the same way as a single-sample run, so a
                // sample cannot be started while a worklist is executing.
                if (commandInfo.CommandID.Equals("SampleRunPane.RunSample", StringComparison.OrdinalIgnoreCase)
                    || commandInfo.CommandID.Equals("WorklistPane.RunWorklist", StringComparison.OrdinalIgnoreCase))
                {
                    //  Disable RunSample softkey if Exec.
                    if (commandState.ExecutionState == ExecutionState.COMMAND_STATE_EXEC)
                    {
                        // Every change to the button state sets m_menuChanged.
                        m_menuChanged = true;
                        EnableSampleRunButton(false);
                    }
                    // Enable if Ready and reset controls to initial state
                    else if (commandState.ExecutionState == ExecutionState.COMMAND_STATE_READY)
                    {
                        // Read-only mode is lifted on Ready so the sample fields can be edited
                        // again. Stop is disabled because nothing is running.
                        m_menuChanged = true;
                        (this as IAgtVoyConsolePane).SetReadonlyMode(false);
                        EnableSampleRunButton(true);
                        EnableStopRunButton(false);
                    }
                }
                else if ((commandInfo.CommandID.Equals("SampleRunPane.Stop", StringComparison.OrdinalIgnoreCase))
                        ||(commandInfo.CommandID.Equals("Console.Stop", StringComparison.OrdinalIgnoreCase)))
               {
                    // Stop is disabled while a stop is executing, so the operator cannot issue it
                    // twice.
                    if (commandState.ExecutionState == ExecutionState.COMMAND_STATE_EXEC)
                    {
                        m_menuChanged = true;
                        EnableStopRunButton(false);
                    }
                    else if (commandState.ExecutionState == ExecutionState.COMMAND_STATE_READY)
                    {
                        // Ready with non-empty ErrorInfo means the stop did not complete, so Stop
                        // is re-enabled for another try. A clean Ready leaves Stop disabled.
                        if (!string.IsNullOrEmpty(commandState.ErrorInfo))
                        {
                            m_menuChanged = true;
                            EnableStopRunButton(true);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, TRACE_SOURCE, ex);
                // The exception is rethrown after tracing, so the caller still sees the failure.
                // The finally block records the exit either way.
                throw;
            }
            finally
            {
                TraceMe.Exit(1, TRACE_SOURCE);
            }
        }
        #endregion

        #region IVoyCommand members

        #region IVoyCommand Events
        /// <summary>
        /// Raised when Execute has no effect due to a condition 
        /// The condition that raised the event is specified by an argument to the event
        /// The handler can correct the condition so that no error is raised on the next physical button click
        /// If no correction is taken the command can refuse execution and the software will raise an error to the user          
        public event CommandRequestHandler QueryCanExecute
        {
            // These accessors lock the same instance as those of ExecutionStateChanged and
            // RequestExecution. Changes to any of the three events are therefore serialized
            // against each other.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_queryCanExecuteHandler += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_queryCanExecuteHandler -= value; }
        }

        /// <summary>
        /// Request execution of the command       
        /// </summary>
        private void OnRequestCommandExecution()
        {
            CommandRequestHandler executeRequest = this.m_executeCommandHandler;
        }

        /// <summary>
        /// Request execution of the command  
        /// </summary>
        public event CommandRequestHandler RequestExecution
        {
            // Subscribers are held in m_executeCommandHandler, the field that
            // OnRequestCommandExecution reads.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_executeCommandHandler += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_executeCommandHandler -= value; }
        }
        #endregion

        #endregion

        /// <summary>
        /// AfterCellActivate
        /// </summary>
        private void ultraGridSampleView_AfterCellActivate(object sender, EventArgs e)
        {
            // Follows the same Entry/Exit tracing pattern as NotifyExecutionState, under this
            // method's name.
            const string TRACE_SOURCE = "SampleRunControl.ultraGridSampleView_AfterCellActivate";            
            TraceMe.Entry(1, TRACE_SOURCE);
            try
            {
                // The existing selection is cleared first, so only the active cell's row ends up
                // selected.
                ultraGridSampleView.Selected.Rows.Clear();

                //Set the ActiveRow also to the ActiveCell's Row
                ultraGridSampleView.ActiveRow = ultraGridSampleView.ActiveCell.Row;

                // now, select it
                ultraGridSampleView.Selected.Rows.Add(ultraGridSampleView.ActiveCell.Row);
            }
            catch (Exception ex)
            {                
                // Unlike NotifyExecutionState, failures here are only traced and swallowed. For
                // example, a null ActiveCell throws on .Row and leaves the selection cleared.
                TraceMe.TraceException(1, TRACE_SOURCE, ex);
            }
            finally
            {
                TraceMe.Exit(1, TRACE_SOURCE);
            }
        }

        #region Main program...

        /// <summary>
        /// ClosePane runs only when disposing is true, and before the components and the base
        /// control are disposed, so the pane closes while its controls still exist. A call from the
        /// finalizer path skips it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Errors from ClosePane are ignored so that the components and the base class are
                // still disposed.
                try
                {                    
                    (this as IAgtVoyConsolePane).ClosePane();
                }
                catch
                {
                }
            }

            // components is created in InitializeComponent, so this null check covers a control
            // whose setup never ran.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs last and on both paths, so the base control is released even when ClosePane
            // failed.
            base.Dispose(disposing);
        }
        
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>        
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SampleRunControl));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook1 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            this.gbSample = new System.Windows.Forms.GroupBox();
            this.cbSamplePosition = new System.Windows.Forms.ComboBox();
            this.cbInjectionVol = new System.Windows.Forms.ComboBox();
            this.lblSampleInj = new System.Windows.Forms.Label();
            this.lblInjectionVolCaption = new System.Windows.Forms.Label();
            this.btnBrowseVial = new System.Windows.Forms.Button();
            this.txtSampleComments = new System.Windows.Forms.TextBox();
            this.lblSampleComments = new System.Windows.Forms.Label();
            this.txtSampleName = new System.Windows.Forms.TextBox();
            this.lblSamplePosition = new System.Windows.Forms.Label();
            this.lblSampleName = new System.Windows.Forms.Label();
            this.gbSampleDatafile = new System.Windows.Forms.GroupBox();
            this.txtSampleDataPath = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.btnViewData = new System.Windows.Forms.Button();
            this.cbSampleAutoIncrement = new System.Windows.Forms.CheckBox();
            this.txtSampleDataFileName = new System.Windows.Forms.TextBox();
            this.lblPath = new System.Windows.Forms.Label();
            this.lbldatafileName = new System.Windows.Forms.Label();
            this.gbAddColumn = new System.Windows.Forms.GroupBox();
            this.btnDeleteColumn = new System.Windows.Forms.Button();
            this.btnAddColumn = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.ultraGridSampleView = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.toolStrip1 = new Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition.CustomToolStrip();
            this.tsbSampleRun = new System.Windows.Forms.ToolStripButton();
            this.tsbSampleStop = new System.Windows.Forms.ToolStripButton();
            this.panelSampleRunPane = new System.Windows.Forms.Panel();
            this.gbAcquisitionStatus = new System.Windows.Forms.GroupBox();
            this.lblAcqStatus = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.gbSample.SuspendLayout();
            this.gbSampleDatafile.SuspendLayout();
            this.gbAddColumn.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridSampleView)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.panelSampleRunPane.SuspendLayout();
            this.gbAcquisitionStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbSample
            // 
            this.gbSample.Controls.Add(this.cbSamplePosition);
            this.gbSample.Controls.Add(this.cbInjectionVol);
            this.gbSample.Controls.Add(this.lblSampleInj);
            this.gbSample.Controls.Add(this.lblInjectionVolCaption);
            this.gbSample.Controls.Add(this.btnBrowseVial);
            this.gbSample.Controls.Add(this.txtSampleComments);
            this.gbSample.Controls.Add(this.lblSampleComments);
            this.gbSample.Controls.Add(this.txtSampleName);
            this.gbSample.Controls.Add(this.lblSamplePosition);
            this.gbSample.Controls.Add(this.lblSampleName);
            this.gbSample.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.gbSample, "gbSample");
            this.gbSample.Name = "gbSample";
            this.gbSample.TabStop = false;
            // 
            // cbSamplePosition
            // 
            resources.ApplyResources(this.cbSamplePosition, "cbSamplePosition");
            this.cbSamplePosition.FormattingEnabled = true;
            this.cbSamplePosition.Name = "cbSamplePosition";
            this.cbSamplePosition.Validating += new System.ComponentModel.CancelEventHandler(this.cbSamplePosition_Validating);
            this.cbSamplePosition.TextChanged += new System.EventHandler(this.cbSamplePosition_TextChanged);
            // 
            // cbInjectionVol
            // 
            resources.ApplyResources(this.cbInjectionVol, "cbInjectionVol");
            this.cbInjectionVol.FormattingEnabled = true;
            this.cbInjectionVol.Name = "cbInjectionVol";
            this.cbInjectionVol.TextChanged += new System.EventHandler(this.cbInjectionVol_TextChanged);
            // 
            // lblSampleInj
            // 
            resources.ApplyResources(this.lblSampleInj, "lblSampleInj");
            this.lblSampleInj.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblSampleInj.Name = "lblSampleInj";
            // 
            // lblInjectionVolCaption
            // 
            resources.ApplyResources(this.lblInjectionVolCaption, "lblInjectionVolCaption");
            this.lblInjectionVolCaption.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblInjectionVolCaption.Name = "lblInjectionVolCaption";
            // 
            // btnBrowseVial
            // 
            resources.ApplyResources(this.btnBrowseVial, "btnBrowseVial");
            this.btnBrowseVial.Name = "btnBrowseVial";
            this.btnBrowseVial.UseVisualStyleBackColor = true;
            // 
            // txtSampleComments
            // 
            resources.ApplyResources(this.txtSampleComments, "txtSampleComments");
            this.txtSampleComments.Name = "txtSampleComments";
            this.txtSampleComments.TextChanged += new System.EventHandler(this.txtSampleComments_TextChanged);
            // 
            // lblSampleComments
            // 
            resources.ApplyResources(this.lblSampleComments, "lblSampleComments");
            this.lblSampleComments.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblSampleComments.Name = "lblSampleComments";
            // 
            // txtSampleName
            // 
            resources.ApplyResources(this.txtSampleName, "txtSampleName");
            this.txtSampleName.Name = "txtSampleName";
            this.txtSampleName.TextChanged += new System.EventHandler(this.txtSampleName_TextChanged);
            // 
            // lblSamplePosition
            // 
            resources.ApplyResources(this.lblSamplePosition, "lblSamplePosition");
            this.lblSamplePosition.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblSamplePosition.Name = "lblSamplePosition";
            // 
            // lblSampleName
            // 
            resources.ApplyResources(this.lblSampleName, "lblSampleName");
            this.lblSampleName.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblSampleName.Name = "lblSampleName";
            // 
            // gbSampleDatafile
            // 
            this.gbSampleDatafile.Controls.Add(this.txtSampleDataPath);
            this.gbSampleDatafile.Controls.Add(this.btnBrowse);
            this.gbSampleDatafile.Controls.Add(this.btnViewData);
            this.gbSampleDatafile.Controls.Add(this.cbSampleAutoIncrement);
            this.gbSampleDatafile.Controls.Add(this.txtSampleDataFileName);
            this.gbSampleDatafile.Controls.Add(this.lblPath);
            this.gbSampleDatafile.Controls.Add(this.lbldatafileName);
            this.gbSampleDatafile.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.gbSampleDatafile, "gbSampleDatafile");
            this.gbSampleDatafile.Name = "gbSampleDatafile";
            this.gbSampleDatafile.TabStop = false;
            // 
            // txtSampleDataPath
            // 
            resources.ApplyResources(this.txtSampleDataPath, "txtSampleDataPath");
            this.txtSampleDataPath.Name = "txtSampleDataPath";
            this.txtSampleDataPath.TextChanged += new System.EventHandler(this.txtSampleDataPath_TextChanged);
            this.txtSampleDataPath.Leave += new System.EventHandler(this.txtSampleDataPath_Leave);
            // 
            // btnBrowse
            // 
            resources.ApplyResources(this.btnBrowse, "btnBrowse");
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // btnViewData
            // 
            resources.ApplyResources(this.btnViewData, "btnViewData");
            this.btnViewData.Name = "btnViewData";
            this.btnViewData.UseVisualStyleBackColor = true;
            this.btnViewData.Click += new System.EventHandler(this.btnViewData_Click);
            // 
            // cbSampleAutoIncrement
            // 
            resources.ApplyResources(this.cbSampleAutoIncrement, "cbSampleAutoIncrement");
            this.cbSampleAutoIncrement.Name = "cbSampleAutoIncrement";
            this.cbSampleAutoIncrement.UseVisualStyleBackColor = true;
            this.cbSampleAutoIncrement.CheckedChanged += new System.EventHandler(this.cbSampleAutoIncrement_CheckedChanged);
            // 
            // txtSampleDataFileName
            // 
            resources.ApplyResources(this.txtSampleDataFileName, "txtSampleDataFileName");
            this.txtSampleDataFileName.Name = "txtSampleDataFileName";
            this.txtSampleDataFileName.TextChanged += new System.EventHandler(this.txtSampleDataFileName_TextChanged);
            this.txtSampleDataFileName.Validating += new System.ComponentModel.CancelEventHandler(this.txtSampleDataFileName_Validating);
            // 
            // lblPath
            // 
            resources.ApplyResources(this.lblPath, "lblPath");
            this.lblPath.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblPath.Name = "lblPath";
            // 
            // lbldatafileName
            // 
            resources.ApplyResources(this.lbldatafileName, "lbldatafileName");
            this.lbldatafileName.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lbldatafileName.Name = "lbldatafileName";
            // 
            // gbAddColumn
            // 
            this.gbAddColumn.Controls.Add(this.btnDeleteColumn);
            this.gbAddColumn.Controls.Add(this.btnAddColumn);
            this.gbAddColumn.Controls.Add(this.btnDown);
            this.gbAddColumn.Controls.Add(this.btnUp);
            this.gbAddColumn.Controls.Add(this.ultraGridSampleView);
            this.gbAddColumn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.gbAddColumn, "gbAddColumn");
            this.gbAddColumn.Name = "gbAddColumn";
            this.gbAddColumn.TabStop = false;
            // 
            // btnDeleteColumn
            // 
            resources.ApplyResources(this.btnDeleteColumn, "btnDeleteColumn");
            this.btnDeleteColumn.Name = "btnDeleteColumn";
            this.toolTip1.SetToolTip(this.btnDeleteColumn, resources.GetString("btnDeleteColumn.ToolTip"));
            this.btnDeleteColumn.UseVisualStyleBackColor = true;
            this.btnDeleteColumn.Click += new System.EventHandler(this.btnDeleteColumn_Click);
            // 
            // btnAddColumn
            // 
            resources.ApplyResources(this.btnAddColumn, "btnAddColumn");
            this.btnAddColumn.Name = "btnAddColumn";
            this.toolTip1.SetToolTip(this.btnAddColumn, resources.GetString("btnAddColumn.ToolTip"));
            this.btnAddColumn.UseVisualStyleBackColor = true;
            this.btnAddColumn.Click += new System.EventHandler(this.btnAddColumn_Click);
            // 
            // btnDown
            // 
            resources.ApplyResources(this.btnDown, "btnDown");
            this.btnDown.Name = "btnDown";
            this.toolTip1.SetToolTip(this.btnDown, resources.GetString("btnDown.ToolTip"));
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnUp
            // 
            resources.ApplyResources(this.btnUp, "btnUp");
            this.btnUp.Name = "btnUp";
            this.toolTip1.SetToolTip(this.btnUp, resources.GetString("btnUp.ToolTip"));
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // ultraGridSampleView
            // 
            resources.ApplyResources(this.ultraGridSampleView, "ultraGridSampleView");
            this.ultraGridSampleView.CausesValidation = false;
            appearance1.BackColor = System.Drawing.SystemColors.Control;
            this.ultraGridSampleView.DisplayLayout.AddNewBox.Appearance = appearance1;
            appearance2.BackColor = System.Drawing.SystemColors.Control;
            this.ultraGridSampleView.DisplayLayout.AddNewBox.ButtonAppearance = appearance2;
            appearance3.BackColor = System.Drawing.SystemColors.Control;
            appearance3.BackColor2 = System.Drawing.Color.Gray;
            this.ultraGridSampleView.DisplayLayout.Appearance = appearance3;
            this.ultraGridSampleView.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            this.ultraGridSampleView.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance4.BackColor = System.Drawing.SystemColors.Control;
            this.ultraGridSampleView.DisplayLayout.CaptionAppearance = appearance4;
            this.ultraGridSampleView.DisplayLayout.MaxColScrollRegions = 1;
            this.ultraGridSampleView.DisplayLayout.MaxRowScrollRegions = 1;
            this.ultraGridSampleView.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.WithinBand;
            this.ultraGridSampleView.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ultraGridSampleView.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ultraGridSampleView.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.CellSelect;
            this.ultraGridSampleView.DisplayLayout.Override.ColumnSizingArea = Infragistics.Win.UltraWinGrid.ColumnSizingArea.EntireColumn;
            this.ultraGridSampleView.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.ultraGridSampleView.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.XPThemed;
            this.ultraGridSampleView.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            this.ultraGridSampleView.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            this.ultraGridSampleView.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            appearance5.BackColor = System.Drawing.SystemColors.Control;
            scrollBarLook1.Appearance = appearance5;
            this.ultraGridSampleView.DisplayLayout.ScrollBarLook = scrollBarLook1;
            this.ultraGridSampleView.Name = "ultraGridSampleView";
            this.ultraGridSampleView.SyncWithCurrencyManager = false;
            this.ultraGridSampleView.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.ultraGridSampleView.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            this.ultraGridSampleView.AfterCellActivate += new System.EventHandler(this.ultraGridSampleView_AfterCellActivate);
            this.ultraGridSampleView.ClickCellButton += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.ultraGridSampleView_ClickCellButton);
            this.ultraGridSampleView.BeforeRowsDeleted += new Infragistics.Win.UltraWinGrid.BeforeRowsDeletedEventHandler(this.ultraGridSampleView_BeforeRowsDeleted);
            this.ultraGridSampleView.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ultraGridSampleView_KeyPress);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbSampleRun,
            this.tsbSampleStop});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // tsbSampleRun
            // 
            this.tsbSampleRun.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbSampleRun, "tsbSampleRun");
            this.tsbSampleRun.Name = "tsbSampleRun";
            this.tsbSampleRun.EnabledChanged += new System.EventHandler(this.tsbSampleRun_EnabledChanged);
            this.tsbSampleRun.Click += new System.EventHandler(this.tsbSampleRun_Click);
            // 
            // tsbSampleStop
            // 
            this.tsbSampleStop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbSampleStop, "tsbSampleStop");
            this.tsbSampleStop.Name = "tsbSampleStop";
            this.tsbSampleStop.EnabledChanged += new System.EventHandler(this.tsbSampleStop_EnabledChanged);
            this.tsbSampleStop.Click += new System.EventHandler(this.tsbSampleStop_Click);
            // 
            // panelSampleRunPane
            // 
            resources.ApplyResources(this.panelSampleRunPane, "panelSampleRunPane");
            this.panelSampleRunPane.Controls.Add(this.gbAddColumn);
            this.panelSampleRunPane.Controls.Add(this.gbAcquisitionStatus);
            this.panelSampleRunPane.Controls.Add(this.gbSampleDatafile);
            this.panelSampleRunPane.Controls.Add(this.gbSample);
            this.panelSampleRunPane.Name = "panelSampleRunPane";
            // 
            // gbAcquisitionStatus
            // 
            this.gbAcquisitionStatus.Controls.Add(this.lblAcqStatus);
            this.gbAcquisitionStatus.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.gbAcquisitionStatus, "gbAcquisitionStatus");
            this.gbAcquisitionStatus.Name = "gbAcquisitionStatus";
            this.gbAcquisitionStatus.TabStop = false;
            // 
            // lblAcqStatus
            // 
            resources.ApplyResources(this.lblAcqStatus, "lblAcqStatus");
            this.lblAcqStatus.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblAcqStatus.Name = "lblAcqStatus";
            // 
            // SampleRunControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelSampleRunPane);
            this.Controls.Add(this.toolStrip1);
            this.Name = "SampleRunControl";
            this.Load += new System.EventHandler(this.UserControl1_Load);
            this.gbSample.ResumeLayout(false);
            this.gbSample.PerformLayout();
            this.gbSampleDatafile.ResumeLayout(false);
            this.gbSampleDatafile.PerformLayout();
            this.gbAddColumn.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridSampleView)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panelSampleRunPane.ResumeLayout(false);
            this.gbAcquisitionStatus.ResumeLayout(false);
            this.gbAcquisitionStatus.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion

        #region helper functions

        /// <summary>
        /// The comparison with m_samplerDeviceID is exact and case-sensitive, so "ALS1" does not
        /// match "als1". A null module throws NullReferenceException before any comparison.
        /// </summary>
        private bool IsSamplerModule(IVoyModule module)
        {
            // This is an ordinal string comparison. If both IDs are null it returns true.
            return string.Equals(module.DevID , m_samplerDeviceID);
        }

        /// <summary>
        /// A parameterless void delegate: any method that takes no arguments and returns nothing
        /// fits it.
        /// </summary>
        private delegate void DisplayControlForWkl();

        #endregion
    }
}
