namespace Agilent.MassSpectrometry.LCMSAcquisition.DalriVik
{
    partial class TallalorVoyMigrateOffline
    {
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinToolbars.RibbonTab ribbonTab1 = new Infragistics.Win.UltraWinToolbars.RibbonTab("Home");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup1 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ribbonGroup1");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnStartMigration");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnCancel");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup2 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ribbonGroup2");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnSaveLog");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnCopyLog");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnPrintLog");
            Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool1 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("ControlContainerTool1");
            Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool2 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("ControlContainerTool2");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnSaveLog");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnCopyLog");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnPrintLog");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnCancel");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnStartMigration");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this.TallalorVoyMigrateOffline_Fill_Panel = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cbInPlaceMigration = new System.Windows.Forms.CheckBox();
            this.cbMigrateMultipleMethods = new System.Windows.Forms.CheckBox();
            this._TallalorVoyMigrateOffline_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._TallalorVoyMigrateOffline_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._TallalorVoyMigrateOffline_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._TallalorVoyMigrateOffline_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
            this.TallalorVoyMigrateOffline_Fill_Panel.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraToolbarsManager1
            // 
            this.ultraToolbarsManager1.DesignerFlags = 1;
            this.ultraToolbarsManager1.DockWithinContainer = this;
            this.ultraToolbarsManager1.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
            this.ultraToolbarsManager1.Ribbon.ApplicationMenuButtonImage = Properties.Resources.app_ui;
            ribbonGroup1.Caption = "Migration";
            ribbonGroup1.PreferredToolSize = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool2});
            ribbonGroup2.Caption = "Log";
            ribbonGroup2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool3,
            buttonTool4,
            buttonTool5});
            ribbonTab1.Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] {
            ribbonGroup1,
            ribbonGroup2});
            this.ultraToolbarsManager1.Ribbon.NonInheritedRibbonTabs.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonTab[] {
            ribbonTab1});
            this.ultraToolbarsManager1.Ribbon.Visible = true;
            this.ultraToolbarsManager1.ShowFullMenusDelay = 500;
            controlContainerTool1.ControlName = "panel1";
            controlContainerTool1.SharedProps.Width = 282;
            controlContainerTool2.SharedProps.Width = 328;
            appearance1.Image = Properties.Resources.saveHS;
            buttonTool6.SharedProps.AppearancesSmall.Appearance = appearance1;
            buttonTool6.SharedProps.Caption = "Save Log";
            buttonTool6.SharedProps.CustomizerCaption = "btnSaveLog";
            appearance2.Image = Properties.Resources.CopyHS;
            buttonTool7.SharedProps.AppearancesSmall.Appearance = appearance2;
            buttonTool7.SharedProps.Caption = "Copy Log";
            buttonTool7.SharedProps.CustomizerCaption = "btnCopyLog";
            appearance3.Image = Properties.Resources.PrintHS;
            buttonTool8.SharedProps.AppearancesSmall.Appearance = appearance3;
            buttonTool8.SharedProps.Caption = "Print Log";
            buttonTool8.SharedProps.CustomizerCaption = "btnPrintLog";
            appearance4.Image = Properties.Resources.Stop;
            buttonTool9.SharedProps.AppearancesSmall.Appearance = appearance4;
            buttonTool9.SharedProps.Caption = "Cancel Migration";
            appearance5.Image = Properties.Resources._32px_Start;
            buttonTool10.SharedProps.AppearancesSmall.Appearance = appearance5;
            buttonTool10.SharedProps.Caption = "Start Migration";
            this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            controlContainerTool1,
            controlContainerTool2,
            buttonTool6,
            buttonTool7,
            buttonTool8,
            buttonTool9,
            buttonTool10});
            this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager1_ToolClick);
            // 
            // TallalorVoyMigrateOffline_Fill_Panel
            // 
            this.TallalorVoyMigrateOffline_Fill_Panel.AutoSize = true;
            this.TallalorVoyMigrateOffline_Fill_Panel.Controls.Add(this.panel3);
            this.TallalorVoyMigrateOffline_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.TallalorVoyMigrateOffline_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TallalorVoyMigrateOffline_Fill_Panel.Location = new System.Drawing.Point(4, 148);
            this.TallalorVoyMigrateOffline_Fill_Panel.Name = "TallalorVoyMigrateOffline_Fill_Panel";
            this.TallalorVoyMigrateOffline_Fill_Panel.Size = new System.Drawing.Size(544, 624);
            this.TallalorVoyMigrateOffline_Fill_Panel.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.AutoSize = true;
            this.panel3.BackColor = System.Drawing.Color.Transparent;
            this.panel3.Controls.Add(this.ultraGroupBox1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(544, 624);
            this.panel3.TabIndex = 0;
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(544, 624);
            this.ultraGroupBox1.TabIndex = 0;
            this.ultraGroupBox1.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2003;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.cbInPlaceMigration);
            this.panel1.Controls.Add(this.cbMigrateMultipleMethods);
            this.panel1.Location = new System.Drawing.Point(583, 81);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(282, 67);
            this.panel1.TabIndex = 0;
            // 
            // cbInPlaceMigration
            // 
            this.cbInPlaceMigration.AutoSize = true;
            this.cbInPlaceMigration.BackColor = System.Drawing.Color.Transparent;
            this.cbInPlaceMigration.Location = new System.Drawing.Point(12, 46);
            this.cbInPlaceMigration.Name = "cbInPlaceMigration";
            this.cbInPlaceMigration.Size = new System.Drawing.Size(104, 17);
            this.cbInPlaceMigration.TabIndex = 1;
            this.cbInPlaceMigration.Text = "Migrate in place.";
            this.cbInPlaceMigration.UseVisualStyleBackColor = false;
            // 
            // cbMigrateMultipleMethods
            // 
            this.cbMigrateMultipleMethods.AutoSize = true;
            this.cbMigrateMultipleMethods.Location = new System.Drawing.Point(12, 14);
            this.cbMigrateMultipleMethods.Name = "cbMigrateMultipleMethods";
            this.cbMigrateMultipleMethods.Size = new System.Drawing.Size(145, 17);
            this.cbMigrateMultipleMethods.TabIndex = 0;
            this.cbMigrateMultipleMethods.Text = "Migrate multiple methods.";
            this.cbMigrateMultipleMethods.UseVisualStyleBackColor = true;
            // 
            // _TallalorVoyMigrateOffline_Toolbars_Dock_Area_Left
            // 
            this._TallalorVoyMigrateOffline_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._TallalorVoyMigrateOffline_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._TallalorVoyMigrateOffline_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._TallalorVoyMigrateOffline_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._TallalorVoyMigrateOffline_Toolbars_Dock_Area_Left.InitialResizeAreaExtent = 4;
            this._TallalorVoyMigrateOffline_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 148);
            this._TallalorVoyMigrateOffline_Toolbars_Dock_Area_Left.Name = "_TallalorVoyMigrateOffline_Toolbars_Dock_Area_Left";
            this._TallalorVoyMigrateOffline_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(4, 624);
            this._TallalorVoyMigrateOffline_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _TallalorVoyMigrateOffline_Toolbars_Dock_Area_Right
            // 
            this._TallalorVoyMigrateOffline_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._TallalorVoyMigrateOffline_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._TallalorVoyMigrateOffline_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._TallalorVoyMigrateOffline_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._TallalorVoyMigrateOffline_Toolbars_Dock_Area_Right.InitialResizeAreaExtent = 4;
            this._TallalorVoyMigrateOffline_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(548, 148);
            this._TallalorVoyMigrateOffline_Toolbars_Dock_Area_Right.Name = "_TallalorVoyMigrateOffline_Toolbars_Dock_Area_Right";
            this._TallalorVoyMigrateOffline_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(4, 624);
            this._TallalorVoyMigrateOffline_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _TallalorVoyMigrateOffline_Toolbars_Dock_Area_Top
            // 
            this._TallalorVoyMigrateOffline_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._TallalorVoyMigrateOffline_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._TallalorVoyMigrateOffline_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._TallalorVoyMigrateOffline_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._TallalorVoyMigrateOffline_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._TallalorVoyMigrateOffline_Toolbars_Dock_Area_Top.Name = "_TallalorVoyMigrateOffline_Toolbars_Dock_Area_Top";
            this._TallalorVoyMigrateOffline_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(552, 148);
            this._TallalorVoyMigrateOffline_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _TallalorVoyMigrateOffline_Toolbars_Dock_Area_Bottom
            // 
            this._TallalorVoyMigrateOffline_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._TallalorVoyMigrateOffline_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._TallalorVoyMigrateOffline_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._TallalorVoyMigrateOffline_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._TallalorVoyMigrateOffline_Toolbars_Dock_Area_Bottom.InitialResizeAreaExtent = 4;
            this._TallalorVoyMigrateOffline_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 772);
            this._TallalorVoyMigrateOffline_Toolbars_Dock_Area_Bottom.Name = "_TallalorVoyMigrateOffline_Toolbars_Dock_Area_Bottom";
            this._TallalorVoyMigrateOffline_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(552, 4);
            this._TallalorVoyMigrateOffline_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // TallalorVoyMigrateOffline
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(552, 776);
            this.Controls.Add(this.TallalorVoyMigrateOffline_Fill_Panel);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this._TallalorVoyMigrateOffline_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._TallalorVoyMigrateOffline_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._TallalorVoyMigrateOffline_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._TallalorVoyMigrateOffline_Toolbars_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "TallalorVoyMigrateOffline";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Agilent Masshunter Acquisition Method Migrator";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TallalorVoyMigrateOffline_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
            this.TallalorVoyMigrateOffline_Fill_Panel.ResumeLayout(false);
            this.TallalorVoyMigrateOffline_Fill_Panel.PerformLayout();
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
        private System.Windows.Forms.Panel TallalorVoyMigrateOffline_Fill_Panel;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _TallalorVoyMigrateOffline_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _TallalorVoyMigrateOffline_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _TallalorVoyMigrateOffline_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _TallalorVoyMigrateOffline_Toolbars_Dock_Area_Bottom;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox cbMigrateMultipleMethods;
        private System.Windows.Forms.CheckBox cbInPlaceMigration;
        private System.Windows.Forms.Panel panel3;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
    }
}
