using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition;

namespace Agilent.MSAcquisition.DAReprocessing
{
    partial class frmReprocessingUtility
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private enum EventTypes
        {
            OnExecutionComplete = 1,
            OnJobRunStart = 2,
            OnRunStart = 3,
            OnDAJobRunStart = 4,
            OnDAJobRunEnd = 5
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmReprocessingUtility));
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolStripDAR = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonNew = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonOpen = new System.Windows.Forms.ToolStripButton();
            this.toolStripSplitButtonSave = new System.Windows.Forms.ToolStripSplitButton();
            this.saveWorklistToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveWorklistAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonLogBook = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonRun = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonStop = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPause = new System.Windows.Forms.ToolStripButton();
            this.tsMRUWorklistsCombo = new Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition.CustomComboBox();
            this.toolStripDAR.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // toolStripDAR
            // 
            this.toolStripDAR.BackColor = System.Drawing.SystemColors.ButtonFace;
            resources.ApplyResources(this.toolStripDAR, "toolStripDAR");
            this.toolStripDAR.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripDAR.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonNew,
            this.toolStripButtonOpen,
            this.toolStripSplitButtonSave,
            this.toolStripSeparator1,
            this.toolStripButtonLogBook,
            this.toolStripSeparator2,
            this.toolStripButtonRun,
            this.toolStripButtonStop,
            this.toolStripButtonPause,
            this.tsMRUWorklistsCombo});
            this.toolStripDAR.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStripDAR.Name = "toolStripDAR";
            // 
            // toolStripButtonNew
            // 
            this.toolStripButtonNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonNew.Image = global::Agilent.MSAcquisition.DAReprocessing.Properties.Resources.filenew_s;
            resources.ApplyResources(this.toolStripButtonNew, "toolStripButtonNew");
            this.toolStripButtonNew.Name = "toolStripButtonNew";
            this.toolStripButtonNew.Click += new System.EventHandler(this.toolStripButtonNew_Click);
            // 
            // toolStripButtonOpen
            // 
            this.toolStripButtonOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonOpen.Image = global::Agilent.MSAcquisition.DAReprocessing.Properties.Resources.openwklst;
            resources.ApplyResources(this.toolStripButtonOpen, "toolStripButtonOpen");
            this.toolStripButtonOpen.Name = "toolStripButtonOpen";
            this.toolStripButtonOpen.Click += new System.EventHandler(this.toolStripButtonOpen_Click);
            // 
            // toolStripSplitButtonSave
            // 
            this.toolStripSplitButtonSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripSplitButtonSave.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveWorklistToolStripMenuItem,
            this.saveWorklistAsToolStripMenuItem});
            this.toolStripSplitButtonSave.Image = global::Agilent.MSAcquisition.DAReprocessing.Properties.Resources.savewklst;
            resources.ApplyResources(this.toolStripSplitButtonSave, "toolStripSplitButtonSave");
            this.toolStripSplitButtonSave.Name = "toolStripSplitButtonSave";
            this.toolStripSplitButtonSave.ButtonClick += new System.EventHandler(this.toolStripSplitButtonSave_ButtonClick);
            // 
            // saveWorklistToolStripMenuItem
            // 
            this.saveWorklistToolStripMenuItem.Name = "saveWorklistToolStripMenuItem";
            resources.ApplyResources(this.saveWorklistToolStripMenuItem, "saveWorklistToolStripMenuItem");
            this.saveWorklistToolStripMenuItem.Click += new System.EventHandler(this.saveWorklistToolStripMenuItem_Click);
            // 
            // saveWorklistAsToolStripMenuItem
            // 
            this.saveWorklistAsToolStripMenuItem.Name = "saveWorklistAsToolStripMenuItem";
            resources.ApplyResources(this.saveWorklistAsToolStripMenuItem, "saveWorklistAsToolStripMenuItem");
            this.saveWorklistAsToolStripMenuItem.Click += new System.EventHandler(this.saveWorklistAsToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripButtonLogBook
            // 
            this.toolStripButtonLogBook.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonLogBook.Image = global::Agilent.MSAcquisition.DAReprocessing.Properties.Resources.log;
            resources.ApplyResources(this.toolStripButtonLogBook, "toolStripButtonLogBook");
            this.toolStripButtonLogBook.Name = "toolStripButtonLogBook";
            this.toolStripButtonLogBook.Click += new System.EventHandler(this.toolStripButtonLogBook_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // toolStripButtonRun
            // 
            this.toolStripButtonRun.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRun.Image = global::Agilent.MSAcquisition.DAReprocessing.Properties.Resources.runwl_u;
            resources.ApplyResources(this.toolStripButtonRun, "toolStripButtonRun");
            this.toolStripButtonRun.Name = "toolStripButtonRun";
            this.toolStripButtonRun.Click += new System.EventHandler(this.toolStripButtonRun_Click);
            // 
            // toolStripButtonStop
            // 
            this.toolStripButtonStop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonStop, "toolStripButtonStop");
            this.toolStripButtonStop.Image = global::Agilent.MSAcquisition.DAReprocessing.Properties.Resources.stop_u;
            this.toolStripButtonStop.Name = "toolStripButtonStop";
            this.toolStripButtonStop.Click += new System.EventHandler(this.toolStripButtonStop_Click);
            // 
            // toolStripButtonPause
            // 
            this.toolStripButtonPause.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonPause, "toolStripButtonPause");
            this.toolStripButtonPause.Image = global::Agilent.MSAcquisition.DAReprocessing.Properties.Resources.pause_u;
            this.toolStripButtonPause.Name = "toolStripButtonPause";
            this.toolStripButtonPause.Click += new System.EventHandler(this.toolStripButtonPause_Click);
            // 
            // tsMRUWorklistsCombo
            // 
            this.tsMRUWorklistsCombo.DisplayText = null;
            this.tsMRUWorklistsCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tsMRUWorklistsCombo.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.tsMRUWorklistsCombo.MRUList = null;
            this.tsMRUWorklistsCombo.Name = "tsMRUWorklistsCombo";
            this.tsMRUWorklistsCombo.ShowOnlyFileName = false;
            this.tsMRUWorklistsCombo.Size = new System.Drawing.Size(250, 23);
            this.tsMRUWorklistsCombo.ToolTipText = "Recently Used Worklists";
            this.tsMRUWorklistsCombo.SelectedIndexChanged += new System.EventHandler(this.tsMRUWorklistsCombo_SelectedIndexChanged);
            // 
            // frmReprocessingUtility
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.toolStripDAR);
            this.Controls.Add(this.panel1);
            this.Name = "frmReprocessingUtility";
            this.Load += new System.EventHandler(this.frmReprocessingUtility_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmReprocessingUtility_FormClosing);
            this.toolStripDAR.ResumeLayout(false);
            this.toolStripDAR.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private AgtVoyWklsEngLib.AgtVoyWklsEng _agtVoyWklsEng = null;
        private AGTPICWORKLISTLib.AgtPicWklDataManager _wklDataManager = null;
        private AGTPICWORKLISTUILib.IAgtPicWorklistUI _agtPicWklUI = null;
        private AGTPICAPPPLUGINIFCLib.IAgtPicContext _agtPicCntxt = null;
        private AxControl _worklstCtrl = null;
        private AGTPICAPPPLUGINIFCLib.IApplicationContextInfo _contextInfo = null;
        private AgtPicLayout.IAgtPicLayout _agtPicLayout = null;

        private String _customerHome = null;
        private String _defaultSavePath = null;
        private bool _worklistSaved;
        private string _worklistName;
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, Int32 nCmdShow);
        private Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.IPelriBex _sysHelper;
        private string _helpFilePath = string.Empty;

        private ToolStrip toolStripDAR;
        private ToolStripButton toolStripButtonNew;
        private ToolStripButton toolStripButtonOpen;
        private ToolStripSplitButton toolStripSplitButtonSave;
        private ToolStripMenuItem saveWorklistToolStripMenuItem;
        private ToolStripMenuItem saveWorklistAsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripButtonLogBook;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton toolStripButtonRun;
        private ToolStripButton toolStripButtonStop;
        private ToolStripButton toolStripButtonPause;
        private Panel panel1;
        private Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition.CustomComboBox tsMRUWorklistsCombo;
        private List<string> m_MRUWorklists;
        private Dictionary<Control, String> _helpIDMappings = null;


    }
}
