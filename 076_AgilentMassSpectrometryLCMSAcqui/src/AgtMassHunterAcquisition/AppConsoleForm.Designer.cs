#region Using directives

using System;
using System.Windows.Forms;

#endregion

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition
{
    /// <summary>
    /// AppConsoleForm
    /// </summary>
    public partial class AppConsoleForm : Form
    {
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppConsoleForm));
            this.msConsoleApplication = new System.Windows.Forms.MenuStrip();
            this.ConsoleToolStrip = new Agilent.MassSpectrometry.LCMSAcquisition.TallalorMassHunterAcquisition.CustomToolStrip();
            this.lblContext = new System.Windows.Forms.ToolStripLabel();
            this.comboContext = new System.Windows.Forms.ToolStripComboBox();
            this.lblLayout = new System.Windows.Forms.ToolStripLabel();
            this.comboLayout = new System.Windows.Forms.ToolStripComboBox();
            this.tsBtnSaveLayout = new System.Windows.Forms.ToolStripSplitButton();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.tsBtnLockedMode = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.lblMRUMethod = new System.Windows.Forms.ToolStripLabel();
            this.ddlMethod = new Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition.CustomComboBox();
            this.lblMRUWorkList = new System.Windows.Forms.ToolStripLabel();
            this.ddlWorklist = new Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition.CustomComboBox();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbShowLogBook = new System.Windows.Forms.ToolStripButton();
            this.statusToolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.lblCAPS = new System.Windows.Forms.ToolStripLabel();
            this.lblSCROLL = new System.Windows.Forms.ToolStripLabel();
            this.lblNUM = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.lblDiskInfo = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.lblMethodInfo = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.lblWorklistInfo = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.lblForHelp = new System.Windows.Forms.ToolStripLabel();
            this.ConsoleToolStrip.SuspendLayout();
            this.statusToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // msConsoleApplication
            // 
            resources.ApplyResources(this.msConsoleApplication, "msConsoleApplication");
            this.msConsoleApplication.Name = "msConsoleApplication";
            // 
            // ConsoleToolStrip
            // 
            this.ConsoleToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblContext,
            this.comboContext,
            this.lblLayout,
            this.comboLayout,
            this.tsBtnSaveLayout,
            this.toolSeparator,
            this.tsBtnLockedMode,
            this.toolStripSeparator7,
            this.lblMRUMethod,
            this.ddlMethod,
            this.lblMRUWorkList,
            this.ddlWorklist,
            this.toolStripSeparator5,
            this.tsbShowLogBook});
            resources.ApplyResources(this.ConsoleToolStrip, "ConsoleToolStrip");
            this.ConsoleToolStrip.Name = "ConsoleToolStrip";
            this.ConsoleToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            // 
            // lblContext
            // 
            this.lblContext.Name = "lblContext";
            resources.ApplyResources(this.lblContext, "lblContext");
            // 
            // comboContext
            // 
            this.comboContext.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboContext, "comboContext");
            this.comboContext.Name = "comboContext";
            this.comboContext.SelectedIndexChanged += new System.EventHandler(this.comboContext_SelectedIndexChanged);
            // 
            // lblLayout
            // 
            this.lblLayout.Name = "lblLayout";
            resources.ApplyResources(this.lblLayout, "lblLayout");
            // 
            // comboLayout
            // 
            this.comboLayout.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboLayout, "comboLayout");
            this.comboLayout.Name = "comboLayout";
            this.comboLayout.SelectedIndexChanged += new System.EventHandler(this.comboLayout_SelectedIndexChanged);
            // 
            // tsBtnSaveLayout
            // 
            this.tsBtnSaveLayout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnSaveLayout.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem});
            this.tsBtnSaveLayout.Image = global::Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition.Properties.Resources.Floopy;
            resources.ApplyResources(this.tsBtnSaveLayout, "tsBtnSaveLayout");
            this.tsBtnSaveLayout.Name = "tsBtnSaveLayout";
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            resources.ApplyResources(this.saveToolStripMenuItem, "saveToolStripMenuItem");
            this.saveToolStripMenuItem.Text = global::Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition.Properties.Resources.LayoutSave;
            this.saveToolStripMenuItem.ToolTipText = global::Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition.Properties.Resources.LayoutSaveTooltip;
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            resources.ApplyResources(this.saveAsToolStripMenuItem, "saveAsToolStripMenuItem");
            this.saveAsToolStripMenuItem.Text = global::Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition.Properties.Resources.LayoutSaveAs;
            this.saveAsToolStripMenuItem.ToolTipText = global::Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition.Properties.Resources.LayoutSaveAsTooltip;
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // toolSeparator
            // 
            this.toolSeparator.Name = "toolSeparator";
            resources.ApplyResources(this.toolSeparator, "toolSeparator");
            // 
            // tsBtnLockedMode
            // 
            this.tsBtnLockedMode.CheckOnClick = true;
            this.tsBtnLockedMode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsBtnLockedMode, "tsBtnLockedMode");
            this.tsBtnLockedMode.Name = "tsBtnLockedMode";
            this.tsBtnLockedMode.Tag = "Console.LockedMode";
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            // 
            // lblMRUMethod
            // 
            this.lblMRUMethod.Name = "lblMRUMethod";
            resources.ApplyResources(this.lblMRUMethod, "lblMRUMethod");
            // 
            // ddlMethod
            // 
            resources.ApplyResources(this.ddlMethod, "ddlMethod");
            this.ddlMethod.DisplayText = null;
            this.ddlMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlMethod.MRUList = null;
            this.ddlMethod.Name = "ddlMethod";
            this.ddlMethod.ShowOnlyFileName = false;
            this.ddlMethod.Tag = "MethodPane";
            this.ddlMethod.SelectedIndexChanged += new System.EventHandler(this.ddlMethod_SelectedIndexChanged);
            // 
            // lblMRUWorkList
            // 
            this.lblMRUWorkList.Name = "lblMRUWorkList";
            resources.ApplyResources(this.lblMRUWorkList, "lblMRUWorkList");
            // 
            // ddlWorklist
            // 
            resources.ApplyResources(this.ddlWorklist, "ddlWorklist");
            this.ddlWorklist.DisplayText = null;
            this.ddlWorklist.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlWorklist.MRUList = null;
            this.ddlWorklist.Name = "ddlWorklist";
            this.ddlWorklist.ShowOnlyFileName = false;
            this.ddlWorklist.Tag = "WorklistPane";
            this.ddlWorklist.SelectedIndexChanged += new System.EventHandler(this.ddlWorklist_SelectedIndexChanged);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // tsbShowLogBook
            // 
            this.tsbShowLogBook.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbShowLogBook, "tsbShowLogBook");
            this.tsbShowLogBook.Name = "tsbShowLogBook";
            this.tsbShowLogBook.Click += new System.EventHandler(this.tsbShowLogBook_Click);
            // 
            // statusToolStrip
            // 
            this.statusToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.statusToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator6,
            this.lblCAPS,
            this.lblSCROLL,
            this.lblNUM,
            this.toolStripSeparator4,
            this.lblDiskInfo,
            this.toolStripSeparator3,
            this.lblMethodInfo,
            this.toolStripSeparator2,
            this.lblWorklistInfo,
            this.toolStripSeparator1,
            this.lblForHelp});
            resources.ApplyResources(this.statusToolStrip, "statusToolStrip");
            this.statusToolStrip.Name = "statusToolStrip";
            this.statusToolStrip.Stretch = true;
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // lblCAPS
            // 
            this.lblCAPS.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.lblCAPS.Name = "lblCAPS";
            resources.ApplyResources(this.lblCAPS, "lblCAPS");
            // 
            // lblSCROLL
            // 
            this.lblSCROLL.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.lblSCROLL.Name = "lblSCROLL";
            resources.ApplyResources(this.lblSCROLL, "lblSCROLL");
            // 
            // lblNUM
            // 
            this.lblNUM.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.lblNUM.Name = "lblNUM";
            resources.ApplyResources(this.lblNUM, "lblNUM");
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // lblDiskInfo
            // 
            this.lblDiskInfo.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.lblDiskInfo.DoubleClickEnabled = true;
            this.lblDiskInfo.Name = "lblDiskInfo";
            resources.ApplyResources(this.lblDiskInfo, "lblDiskInfo");
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // lblMethodInfo
            // 
            this.lblMethodInfo.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.lblMethodInfo.Name = "lblMethodInfo";
            resources.ApplyResources(this.lblMethodInfo, "lblMethodInfo");
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // lblWorklistInfo
            // 
            this.lblWorklistInfo.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.lblWorklistInfo.Name = "lblWorklistInfo";
            resources.ApplyResources(this.lblWorklistInfo, "lblWorklistInfo");
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // lblForHelp
            // 
            this.lblForHelp.Name = "lblForHelp";
            resources.ApplyResources(this.lblForHelp, "lblForHelp");
            // 
            // AppConsoleForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.statusToolStrip);
            this.Controls.Add(this.ConsoleToolStrip);
            this.Controls.Add(this.msConsoleApplication);
            this.MainMenuStrip = this.msConsoleApplication;
            this.Name = "AppConsoleForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.AppConsoleForm_Load);
            this.Activated += new System.EventHandler(this.AppConsoleForm_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AppConsoleForm_KeyDown);
            this.ConsoleToolStrip.ResumeLayout(false);
            this.ConsoleToolStrip.PerformLayout();
            this.statusToolStrip.ResumeLayout(false);
            this.statusToolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region Delegates & Events

        /// <summary>
        /// Delegate for LockStatusChanged event.
        /// </summary>
        /// <param name="readOnlyMode">true/false</param>
        private delegate void LockStatusChangedDelegate(bool readOnlyMode);
        /// <summary>
        /// Fires when acquisition engine notify changes.
        /// </summary>
        /// <param name="str1">State</param>
        /// <param name="str2">Notification Message</param>
        private delegate void OnAcqEngNotifyMsgChanges_Callback(string str1, string str2);
        /// <summary>
        /// Fires when worklist engine notify changes.
        /// </summary>
        /// <param name="str1">First String</param>
        /// <param name="str2">Second String</param>
        private delegate void OnWklsEngNotifyChange_Callback(string str1, string str2);

        #endregion
    }
}
