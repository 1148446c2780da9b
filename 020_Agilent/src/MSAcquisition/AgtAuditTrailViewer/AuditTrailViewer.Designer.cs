using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;

namespace Agilent.MSAcquisition.AgtAuditTrailViewer
{
    /// <summary>
    /// Handles all functionalities of Audit Trail Viewer
    /// </summary>
    public partial class AuditTrailViewer
    {
        #region Generated Code Region

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AuditTrailViewer));
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            this.methodContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.viewMethodContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmpWithPrevVerContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmpWithAnotherVerContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.methodToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmpWithPrevVerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmpWithAnotherVerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.numofMethodsStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.objectTreeView = new System.Windows.Forms.TreeView();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.ultraGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnBrowseRootFolder = new System.Windows.Forms.Button();
            this.txtRootFolder = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.methodContextMenuStrip.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // methodContextMenuStrip
            // 
            this.methodContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewMethodContextMenuItem,
            this.cmpWithPrevVerContextMenuItem,
            this.cmpWithAnotherVerContextMenuItem});
            this.methodContextMenuStrip.Name = "contextMenuStrip1";
            resources.ApplyResources(this.methodContextMenuStrip, "methodContextMenuStrip");
            // 
            // viewMethodContextMenuItem
            // 
            this.viewMethodContextMenuItem.Name = "viewMethodContextMenuItem";
            resources.ApplyResources(this.viewMethodContextMenuItem, "viewMethodContextMenuItem");
            this.viewMethodContextMenuItem.Click += new System.EventHandler(this.viewMethodToolStripMenuItem_Click);
            // 
            // cmpWithPrevVerContextMenuItem
            // 
            this.cmpWithPrevVerContextMenuItem.Name = "cmpWithPrevVerContextMenuItem";
            resources.ApplyResources(this.cmpWithPrevVerContextMenuItem, "cmpWithPrevVerContextMenuItem");
            this.cmpWithPrevVerContextMenuItem.Click += new System.EventHandler(this.withPreviousVersionToolStripMenuItem1_Click);
            // 
            // cmpWithAnotherVerContextMenuItem
            // 
            this.cmpWithAnotherVerContextMenuItem.Name = "cmpWithAnotherVerContextMenuItem";
            resources.ApplyResources(this.cmpWithAnotherVerContextMenuItem, "cmpWithAnotherVerContextMenuItem");
            this.cmpWithAnotherVerContextMenuItem.Click += new System.EventHandler(this.withAnotherVersionToolStripMenuItem1_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.helpToolStripMenuItem});
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Name = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.methodToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            resources.ApplyResources(this.viewToolStripMenuItem, "viewToolStripMenuItem");
            // 
            // methodToolStripMenuItem
            // 
            this.methodToolStripMenuItem.Name = "methodToolStripMenuItem";
            resources.ApplyResources(this.methodToolStripMenuItem, "methodToolStripMenuItem");
            this.methodToolStripMenuItem.Click += new System.EventHandler(this.viewMethodToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmpWithPrevVerMenuItem,
            this.cmpWithAnotherVerMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            resources.ApplyResources(this.toolsToolStripMenuItem, "toolsToolStripMenuItem");
            this.toolsToolStripMenuItem.DropDownOpening += new System.EventHandler(this.toolsToolStripMenuItem_DropDownOpening);
            // 
            // cmpWithPrevVerMenuItem
            // 
            this.cmpWithPrevVerMenuItem.Name = "cmpWithPrevVerMenuItem";
            resources.ApplyResources(this.cmpWithPrevVerMenuItem, "cmpWithPrevVerMenuItem");
            this.cmpWithPrevVerMenuItem.Click += new System.EventHandler(this.withPreviousVersionToolStripMenuItem1_Click);
            // 
            // cmpWithAnotherVerMenuItem
            // 
            this.cmpWithAnotherVerMenuItem.Name = "cmpWithAnotherVerMenuItem";
            resources.ApplyResources(this.cmpWithAnotherVerMenuItem, "cmpWithAnotherVerMenuItem");
            this.cmpWithAnotherVerMenuItem.Click += new System.EventHandler(this.withAnotherVersionToolStripMenuItem1_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
            this.helpToolStripMenuItem.Click += new System.EventHandler(this.helpToolStripMenuItem_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.numofMethodsStatusLabel});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
            this.toolStripStatusLabel1.Spring = true;
            // 
            // numofMethodsStatusLabel
            // 
            this.numofMethodsStatusLabel.Name = "numofMethodsStatusLabel";
            resources.ApplyResources(this.numofMethodsStatusLabel, "numofMethodsStatusLabel");
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer1.Panel1.Controls.Add(this.objectTreeView);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            // 
            // objectTreeView
            // 
            this.objectTreeView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.objectTreeView, "objectTreeView");
            this.objectTreeView.Name = "objectTreeView";
            this.objectTreeView.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            ((System.Windows.Forms.TreeNode)(resources.GetObject("objectTreeView.Nodes")))});
            this.objectTreeView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.objectTreeView_MouseUp);
            this.objectTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.objectTreeView_AfterSelect);
            this.objectTreeView.Click += new System.EventHandler(this.objectTreeView_Click);
            // 
            // splitContainer2
            // 
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.ultraGrid);
            // 
            // ultraGrid
            // 
            appearance3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            appearance3.BackColor2 = System.Drawing.Color.Gray;
            this.ultraGrid.DisplayLayout.Appearance = appearance3;
            this.ultraGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.WithinGroup;
            this.ultraGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ultraGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ultraGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.CellSelect;
            this.ultraGrid.DisplayLayout.Override.ColumnSizingArea = Infragistics.Win.UltraWinGrid.ColumnSizingArea.EntireColumn;
            this.ultraGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.ultraGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.ultraGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.ultraGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            this.ultraGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            this.ultraGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            resources.ApplyResources(this.ultraGrid, "ultraGrid");
            this.ultraGrid.Name = "ultraGrid";
            this.ultraGrid.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ultraGrid_MouseUp);
            this.ultraGrid.Click += new System.EventHandler(this.ultraGrid_Click);
            this.ultraGrid.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.ultraGrid_AfterSelectChange);
            // 
            // splitContainer3
            // 
            resources.ApplyResources(this.splitContainer3, "splitContainer3");
            this.splitContainer3.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer3.Name = "splitContainer3";
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this.groupBox1);
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this.splitContainer1);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnBrowseRootFolder);
            this.groupBox1.Controls.Add(this.txtRootFolder);
            this.groupBox1.Controls.Add(this.label1);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // btnBrowseRootFolder
            // 
            resources.ApplyResources(this.btnBrowseRootFolder, "btnBrowseRootFolder");
            this.btnBrowseRootFolder.Name = "btnBrowseRootFolder";
            this.btnBrowseRootFolder.UseVisualStyleBackColor = true;
            this.btnBrowseRootFolder.Click += new System.EventHandler(this.btnBrowseRootFolder_Click);
            // 
            // txtRootFolder
            // 
            resources.ApplyResources(this.txtRootFolder, "txtRootFolder");
            this.txtRootFolder.Name = "txtRootFolder";
            this.txtRootFolder.TextChanged += new System.EventHandler(this.txtRootFolder_TextChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // AuditTrailViewer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer3);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.statusStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "AuditTrailViewer";
            this.Load += new System.EventHandler(this.AuditTrailViewer_Load);
            this.methodContextMenuStrip.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid)).EndInit();
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region Conditional  Properties

        /// <summary>
        /// Holds Method name to view
        /// </summary>
        public string Method
        {
            set
            {
                TraceMe.Entry(TraceMe.TL_All, "AuditTrailViewer : set_Method");
                m_Method = value;
                TraceMe.Exit(TraceMe.TL_All, "AuditTrailViewer : set_Method");
            }
        }
        #endregion Conditional Properties Ends Here

        #region Private Fields

        private string m_Method;
        

        #endregion Private Fields
        private System.Windows.Forms.MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem viewToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private StatusStrip statusStrip1;
        private ToolStripMenuItem toolsToolStripMenuItem;
        private ToolStripMenuItem cmpWithAnotherVerMenuItem;
        private SplitContainer splitContainer1;
        private TreeView objectTreeView;
        private SplitContainer splitContainer2;
        private UltraGrid ultraGrid;
        private SplitContainer splitContainer3;
        private GroupBox groupBox1;
        private Button btnBrowseRootFolder;
        private TextBox txtRootFolder;
        private Label label1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripStatusLabel numofMethodsStatusLabel;
        private ContextMenuStrip methodContextMenuStrip;
        private ToolStripMenuItem cmpWithPrevVerMenuItem;
        private ToolStripMenuItem methodToolStripMenuItem;
        private ToolStripMenuItem viewMethodContextMenuItem;
        private ToolStripMenuItem cmpWithPrevVerContextMenuItem;
        private ToolStripMenuItem cmpWithAnotherVerContextMenuItem;
        
    }
}
