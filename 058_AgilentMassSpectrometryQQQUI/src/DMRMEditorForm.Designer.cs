namespace Agilent.MassSpectrometry.QQQ.UI
{
    partial class DMRMEditorForm
    {
        private System.ComponentModel.IContainer components = null;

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
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("DynamicMRMMethod", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CompoundGroup");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CompoundName");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ISTD?");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("PrecursorIon");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("MS1Res");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ProductIon");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("MS2Res");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("RetentionTime");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn10 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("RetentionTimeWindow");
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn11 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("IsPrimary");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn12 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("IsTrigger");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn13 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("TriggerEntrance");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn14 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("TriggerDelay");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn15 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("TriggerWindow");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn16 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Threshold");
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn17 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Fragmentor");
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn18 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CollisionEnergy");
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn19 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CellAccelerator");
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn20 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FaimsCF");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn21 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FaimsDF");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn22 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Polarity");
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn23 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("AverageDwell");
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn24 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("MethodID");
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("DynamicMRMStatistics", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn25 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn26 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Value");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn27 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("_error");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DMRMEditorForm));
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            this.contextMenuStrip_ScanSegment = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuDefault = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSep4 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuSort = new System.Windows.Forms.ToolStripMenuItem();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnAddCompounds = new System.Windows.Forms.Button();
            this.btnSplitMethod = new System.Windows.Forms.Button();
            this.contextMenuStrip_Header = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.btnResetDefault = new System.Windows.Forms.Button();
            this.ultraGridScanSegments = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.dataTableDynamicMRMBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.dataSet = new DataSet();
            this.ultraGridStatistics = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.dataSetBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.pnlBottom = new Infragistics.Win.Misc.UltraPanel();
            this.pnlTop = new Infragistics.Win.Misc.UltraPanel();
            this.pnlTopLeft = new Infragistics.Win.Misc.UltraPanel();
            this.btnPreviousGroup = new System.Windows.Forms.Button();
            this.btnNextGroup = new System.Windows.Forms.Button();
            this.cmbCompoundGroup = new System.Windows.Forms.ComboBox();
            this.lblCompoundGroup = new System.Windows.Forms.Label();
            this.btnPreviousCompound = new System.Windows.Forms.Button();
            this.btnNextCompound = new System.Windows.Forms.Button();
            this.cmbCompound = new System.Windows.Forms.ComboBox();
            this.lblCompound = new System.Windows.Forms.Label();
            this.ultraSplitter2 = new Infragistics.Win.Misc.UltraSplitter();
            this.pnlRight = new Infragistics.Win.Misc.UltraPanel();
            this.pnlMidRight = new Infragistics.Win.Misc.UltraPanel();
            this.ultraGBSplitMethod = new Infragistics.Win.Misc.UltraGroupBox();
            this.cmbSelectedSplit = new System.Windows.Forms.ComboBox();
            this.lblSelectedSplit = new System.Windows.Forms.Label();
            this.txtMinDwell = new System.Windows.Forms.TextBox();
            this.txtMaxMRMs = new System.Windows.Forms.TextBox();
            this.txtNumMethods = new System.Windows.Forms.TextBox();
            this.lblNumMethods = new System.Windows.Forms.Label();
            this.lblMaxMRMs = new System.Windows.Forms.Label();
            this.lblMinDwell = new System.Windows.Forms.Label();
            this.lblSplitBy = new System.Windows.Forms.Label();
            this.cmbSplitBy = new System.Windows.Forms.ComboBox();
            this.chkSplitMethod = new System.Windows.Forms.CheckBox();
            this.ultraGBTools = new Infragistics.Win.Misc.UltraGroupBox();
            this.chkOverrideRT = new System.Windows.Forms.CheckBox();
            this.lblPoints = new System.Windows.Forms.Label();
            this.txtOverrideRT = new System.Windows.Forms.TextBox();
            this.txtMinPts = new System.Windows.Forms.TextBox();
            this.lblOverrideRT = new System.Windows.Forms.Label();
            this.chkMinPts = new System.Windows.Forms.CheckBox();
            this.ultraGBParameters = new Infragistics.Win.Misc.UltraGroupBox();
            this.lblCalcs = new System.Windows.Forms.Label();
            this.rbPrimariesOnly = new System.Windows.Forms.RadioButton();
            this.rbAllTransitions = new System.Windows.Forms.RadioButton();
            this.lblCycleTimeUnits = new System.Windows.Forms.Label();
            this.txtCycleTime = new System.Windows.Forms.TextBox();
            this.lblCycleTime = new System.Windows.Forms.Label();
            this.ultraSplitter3 = new Infragistics.Win.Misc.UltraSplitter();
            this.ultraSplitter1 = new Infragistics.Win.Misc.UltraSplitter();
            this.pnlMiddle = new Infragistics.Win.Misc.UltraPanel();
            this.chkClickSelect = new System.Windows.Forms.CheckBox();
            this.lblPlotType = new System.Windows.Forms.Label();
            this.cmbPlotType = new System.Windows.Forms.ComboBox();
            this.stepPlotControl = new StepPlotControl();
            this.contextMenuStrip_ScanSegment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridScanSegments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTableDynamicMRMBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridStatistics)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSetBindingSource)).BeginInit();
            this.pnlBottom.ClientArea.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.pnlTop.ClientArea.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.pnlTopLeft.ClientArea.SuspendLayout();
            this.pnlTopLeft.SuspendLayout();
            this.pnlRight.ClientArea.SuspendLayout();
            this.pnlRight.SuspendLayout();
            this.pnlMidRight.ClientArea.SuspendLayout();
            this.pnlMidRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGBSplitMethod)).BeginInit();
            this.ultraGBSplitMethod.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGBTools)).BeginInit();
            this.ultraGBTools.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGBParameters)).BeginInit();
            this.ultraGBParameters.SuspendLayout();
            this.pnlMiddle.ClientArea.SuspendLayout();
            this.pnlMiddle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stepPlotControl)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenuStrip_ScanSegment
            // 
            this.contextMenuStrip_ScanSegment.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuDefault,
            this.mnuSep4,
            this.mnuSort});
            this.contextMenuStrip_ScanSegment.Name = "contextMenuStrip_ScanSegment";
            this.contextMenuStrip_ScanSegment.Size = new System.Drawing.Size(157, 54);
            // 
            // mnuDefault
            // 
            this.mnuDefault.Name = "mnuDefault";
            this.mnuDefault.Size = new System.Drawing.Size(156, 22);
            this.mnuDefault.Text = "Default Layout";
            this.mnuDefault.Click += new System.EventHandler(this.mnuDefault_Click);
            // 
            // mnuSep4
            // 
            this.mnuSep4.Name = "mnuSep4";
            this.mnuSep4.Size = new System.Drawing.Size(153, 6);
            // 
            // mnuSort
            // 
            this.mnuSort.Name = "mnuSort";
            this.mnuSort.Size = new System.Drawing.Size(156, 22);
            this.mnuSort.Text = "Sort";
            this.mnuSort.Click += new System.EventHandler(this.mnuSort_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnCancel.Location = new System.Drawing.Point(1092, 11);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Close";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnAddCompounds
            // 
            this.btnAddCompounds.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAddCompounds.Location = new System.Drawing.Point(12, 10);
            this.btnAddCompounds.Name = "btnAddCompounds";
            this.btnAddCompounds.Size = new System.Drawing.Size(120, 26);
            this.btnAddCompounds.TabIndex = 3;
            this.btnAddCompounds.Text = "Add Compounds...";
            this.btnAddCompounds.UseVisualStyleBackColor = true;
            this.btnAddCompounds.Click += new System.EventHandler(this.btnAddCompounds_Click);
            // 
            // btnSplitMethod
            // 
            this.btnSplitMethod.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSplitMethod.Location = new System.Drawing.Point(138, 12);
            this.btnSplitMethod.Name = "btnSplitMethod";
            this.btnSplitMethod.Size = new System.Drawing.Size(120, 26);
            this.btnSplitMethod.TabIndex = 7;
            this.btnSplitMethod.Text = "Save Split Methods...";
            this.btnSplitMethod.UseVisualStyleBackColor = true;
            this.btnSplitMethod.Click += new System.EventHandler(this.btnSplitMethod_Click);
            // 
            // contextMenuStrip_Header
            // 
            this.contextMenuStrip_Header.Name = "contextMenuStrip_Header";
            this.contextMenuStrip_Header.Size = new System.Drawing.Size(61, 4);
            // 
            // btnResetDefault
            // 
            this.btnResetDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnResetDefault.Location = new System.Drawing.Point(987, 11);
            this.btnResetDefault.Name = "btnResetDefault";
            this.btnResetDefault.Size = new System.Drawing.Size(99, 25);
            this.btnResetDefault.TabIndex = 8;
            this.btnResetDefault.Text = "Reset Default";
            this.btnResetDefault.UseVisualStyleBackColor = true;
            this.btnResetDefault.Click += new System.EventHandler(this.btnResetDefault_Click);
            // 
            // ultraGridScanSegments
            // 
            this.ultraGridScanSegments.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraGridScanSegments.ContextMenuStrip = this.contextMenuStrip_ScanSegment;
            this.ultraGridScanSegments.DataSource = this.dataTableDynamicMRMBindingSource;
            ultraGridBand1.ColHeaderLines = 2;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Hidden = true;
            ultraGridColumn1.Width = 40;
            ultraGridColumn2.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            ultraGridColumn2.Header.Caption = "Compound Group";
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn3.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            ultraGridColumn3.Header.Caption = "Compound Name";
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridColumn4.Header.VisiblePosition = 3;
            ultraGridColumn4.Hidden = true;
            ultraGridColumn4.Width = 45;
            appearance1.TextHAlignAsString = "Right";
            ultraGridColumn5.CellAppearance = appearance1;
            ultraGridColumn5.Format = "####.#0";
            ultraGridColumn5.Header.Caption = "Precursor Ion";
            ultraGridColumn5.Header.VisiblePosition = 4;
            ultraGridColumn5.Width = 70;
            appearance2.TextHAlignAsString = "Center";
            ultraGridColumn6.CellAppearance = appearance2;
            ultraGridColumn6.Header.Caption = "MS1 Res";
            ultraGridColumn6.Header.VisiblePosition = 5;
            ultraGridColumn6.Hidden = true;
            ultraGridColumn6.Width = 60;
            appearance3.TextHAlignAsString = "Right";
            ultraGridColumn7.CellAppearance = appearance3;
            ultraGridColumn7.Format = "####.#0";
            ultraGridColumn7.Header.Caption = "Product Ion";
            ultraGridColumn7.Header.VisiblePosition = 6;
            ultraGridColumn7.Width = 60;
            appearance4.TextHAlignAsString = "Center";
            ultraGridColumn8.CellAppearance = appearance4;
            ultraGridColumn8.Header.Caption = "MS2 Res";
            ultraGridColumn8.Header.VisiblePosition = 7;
            ultraGridColumn8.Hidden = true;
            ultraGridColumn8.Width = 60;
            appearance5.TextHAlignAsString = "Right";
            ultraGridColumn9.CellAppearance = appearance5;
            ultraGridColumn9.Format = "####.##0";
            ultraGridColumn9.Header.Caption = "RT";
            ultraGridColumn9.Header.VisiblePosition = 8;
            ultraGridColumn9.Width = 60;
            appearance6.TextHAlignAsString = "Right";
            ultraGridColumn10.CellAppearance = appearance6;
            ultraGridColumn10.Format = "####.##0";
            ultraGridColumn10.Header.Caption = "RT Window";
            ultraGridColumn10.Header.VisiblePosition = 9;
            ultraGridColumn10.Width = 63;
            ultraGridColumn11.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            ultraGridColumn11.Header.Caption = "Primary";
            ultraGridColumn11.Header.VisiblePosition = 10;
            ultraGridColumn11.Width = 50;
            ultraGridColumn12.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            ultraGridColumn12.Header.Caption = "Trigger";
            ultraGridColumn12.Header.VisiblePosition = 11;
            ultraGridColumn12.Width = 64;
            ultraGridColumn13.Header.Caption = "Trig Ent Delay";
            ultraGridColumn13.Header.ToolTipText = "Trigger Entrance Delay";
            ultraGridColumn13.Header.VisiblePosition = 14;
            ultraGridColumn13.Hidden = true;
            ultraGridColumn14.Header.Caption = "Trig Delay";
            ultraGridColumn14.Header.ToolTipText = "Trigger Delay";
            ultraGridColumn14.Header.VisiblePosition = 15;
            ultraGridColumn14.Hidden = true;
            ultraGridColumn15.Header.Caption = "Trig Window";
            ultraGridColumn15.Header.ToolTipText = "Trigger Window";
            ultraGridColumn15.Header.VisiblePosition = 13;
            ultraGridColumn15.Hidden = true;
            appearance7.TextHAlignAsString = "Right";
            ultraGridColumn16.CellAppearance = appearance7;
            ultraGridColumn16.Header.VisiblePosition = 12;
            appearance8.TextHAlignAsString = "Right";
            ultraGridColumn17.CellAppearance = appearance8;
            ultraGridColumn17.Header.Caption = "Frag";
            ultraGridColumn17.Header.VisiblePosition = 16;
            ultraGridColumn17.Width = 60;
            appearance9.TextHAlignAsString = "Right";
            ultraGridColumn18.CellAppearance = appearance9;
            ultraGridColumn18.Header.Caption = "CE";
            ultraGridColumn18.Header.VisiblePosition = 17;
            ultraGridColumn18.Width = 45;
            appearance10.TextHAlignAsString = "Right";
            ultraGridColumn19.CellAppearance = appearance10;
            ultraGridColumn19.Header.Caption = "CAV";
            ultraGridColumn19.Header.VisiblePosition = 18;
            ultraGridColumn19.Width = 55;
            ultraGridColumn20.Header.Caption = "CF";
            ultraGridColumn20.Header.VisiblePosition = 19;
            ultraGridColumn20.Hidden = true;
            ultraGridColumn21.Header.Caption = "DF";
            ultraGridColumn21.Header.VisiblePosition = 20;
            ultraGridColumn21.Hidden = true;
            appearance11.TextHAlignAsString = "Center";
            ultraGridColumn22.CellAppearance = appearance11;
            ultraGridColumn22.Header.VisiblePosition = 21;
            ultraGridColumn22.Hidden = true;
            ultraGridColumn22.Width = 60;
            appearance12.TextHAlignAsString = "Right";
            ultraGridColumn23.CellAppearance = appearance12;
            ultraGridColumn23.Format = "####.#0";
            ultraGridColumn23.Header.Caption = "Average Dwell";
            ultraGridColumn23.Header.VisiblePosition = 22;
            ultraGridColumn23.Width = 65;
            ultraGridColumn24.Header.VisiblePosition = 23;
            ultraGridColumn24.Hidden = true;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn5,
            ultraGridColumn6,
            ultraGridColumn7,
            ultraGridColumn8,
            ultraGridColumn9,
            ultraGridColumn10,
            ultraGridColumn11,
            ultraGridColumn12,
            ultraGridColumn13,
            ultraGridColumn14,
            ultraGridColumn15,
            ultraGridColumn16,
            ultraGridColumn17,
            ultraGridColumn18,
            ultraGridColumn19,
            ultraGridColumn20,
            ultraGridColumn21,
            ultraGridColumn22,
            ultraGridColumn23,
            ultraGridColumn24});
            ultraGridBand1.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGridScanSegments.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.ultraGridScanSegments.DisplayLayout.MaxColScrollRegions = 1;
            this.ultraGridScanSegments.DisplayLayout.MaxRowScrollRegions = 1;
            this.ultraGridScanSegments.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.ultraGridScanSegments.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.ultraGridScanSegments.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGridScanSegments.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.True;
            this.ultraGridScanSegments.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            this.ultraGridScanSegments.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGridScanSegments.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.ultraGridScanSegments.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.ultraGridScanSegments.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFree;
            this.ultraGridScanSegments.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.ultraGridScanSegments.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.ultraGridScanSegments.DisplayLayout.Override.SelectTypeGroupByRow = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.ultraGridScanSegments.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            this.ultraGridScanSegments.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ultraGridScanSegments.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControlOnLastCell;
            this.ultraGridScanSegments.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraGridScanSegments.Location = new System.Drawing.Point(7, 44);
            this.ultraGridScanSegments.Name = "ultraGridScanSegments";
            this.ultraGridScanSegments.Size = new System.Drawing.Size(870, 556);
            this.ultraGridScanSegments.TabIndex = 0;
            this.ultraGridScanSegments.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ultraGrid_ScanSegments_MouseDown);
            this.ultraGridScanSegments.AfterRowFilterChanged += new Infragistics.Win.UltraWinGrid.AfterRowFilterChangedEventHandler(this.ultraGridScanSegments_AfterRowFilterChanged);
            this.ultraGridScanSegments.AfterRowActivate += new System.EventHandler(this.ultraGrid_ScanSegments_AfterRowActivate);
            // 
            // dataTableDynamicMRMBindingSource
            // 
            this.dataTableDynamicMRMBindingSource.DataMember = "DynamicMRMMethod";
            this.dataTableDynamicMRMBindingSource.DataSource = this.dataSet;
            // 
            // dataSet
            // 
            this.dataSet.DataSetName = "DataSet";
            this.dataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // ultraGridStatistics
            // 
            this.ultraGridStatistics.DataMember = "DynamicMRMStatistics";
            this.ultraGridStatistics.DataSource = this.dataSetBindingSource;
            ultraGridBand2.ColHeadersVisible = false;
            ultraGridColumn25.Header.VisiblePosition = 0;
            ultraGridColumn25.Width = 180;
            ultraGridColumn26.Header.VisiblePosition = 1;
            ultraGridColumn26.Width = 80;
            ultraGridColumn27.Header.VisiblePosition = 2;
            ultraGridColumn27.Hidden = true;
            ultraGridColumn27.Width = 10;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn25,
            ultraGridColumn26,
            ultraGridColumn27});
            ultraGridBand2.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.ultraGridStatistics.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            this.ultraGridStatistics.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.ultraGridStatistics.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.ultraGridStatistics.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.ultraGridStatistics.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGridStatistics.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGridStatistics.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGridStatistics.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGridStatistics.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.ultraGridStatistics.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.ultraGridStatistics.Dock = System.Windows.Forms.DockStyle.Top;
            this.ultraGridStatistics.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraGridStatistics.Location = new System.Drawing.Point(0, 0);
            this.ultraGridStatistics.Name = "ultraGridStatistics";
            this.ultraGridStatistics.Size = new System.Drawing.Size(279, 173);
            this.ultraGridStatistics.TabIndex = 4;
            this.ultraGridStatistics.Text = "Dynamic MRM Statistics";
            this.ultraGridStatistics.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.ultraGrid_Statistics_InitializeRow);
            this.ultraGridStatistics.Resize += new System.EventHandler(this.ultraGrid_Statistics_Resize);
            // 
            // dataSetBindingSource
            // 
            this.dataSetBindingSource.DataSource = this.dataSet;
            this.dataSetBindingSource.Position = 0;
            // 
            // pnlBottom
            // 
            // 
            // pnlBottom.ClientArea
            // 
            this.pnlBottom.ClientArea.Controls.Add(this.btnCancel);
            this.pnlBottom.ClientArea.Controls.Add(this.btnResetDefault);
            this.pnlBottom.ClientArea.Controls.Add(this.btnAddCompounds);
            this.pnlBottom.ClientArea.Controls.Add(this.btnSplitMethod);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 820);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(1179, 46);
            this.pnlBottom.TabIndex = 9;
            // 
            // pnlTop
            // 
            // 
            // pnlTop.ClientArea
            // 
            this.pnlTop.ClientArea.Controls.Add(this.pnlTopLeft);
            this.pnlTop.ClientArea.Controls.Add(this.ultraSplitter2);
            this.pnlTop.ClientArea.Controls.Add(this.pnlRight);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(1179, 610);
            this.pnlTop.TabIndex = 10;
            // 
            // pnlTopLeft
            // 
            // 
            // pnlTopLeft.ClientArea
            // 
            this.pnlTopLeft.ClientArea.Controls.Add(this.btnPreviousGroup);
            this.pnlTopLeft.ClientArea.Controls.Add(this.btnNextGroup);
            this.pnlTopLeft.ClientArea.Controls.Add(this.cmbCompoundGroup);
            this.pnlTopLeft.ClientArea.Controls.Add(this.lblCompoundGroup);
            this.pnlTopLeft.ClientArea.Controls.Add(this.btnPreviousCompound);
            this.pnlTopLeft.ClientArea.Controls.Add(this.btnNextCompound);
            this.pnlTopLeft.ClientArea.Controls.Add(this.cmbCompound);
            this.pnlTopLeft.ClientArea.Controls.Add(this.lblCompound);
            this.pnlTopLeft.ClientArea.Controls.Add(this.ultraGridScanSegments);
            this.pnlTopLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTopLeft.Location = new System.Drawing.Point(0, 0);
            this.pnlTopLeft.Name = "pnlTopLeft";
            this.pnlTopLeft.Size = new System.Drawing.Size(890, 610);
            this.pnlTopLeft.TabIndex = 14;
            // 
            // btnPreviousGroup
            // 
            this.btnPreviousGroup.Image = ((System.Drawing.Image)(resources.GetObject("btnPreviousGroup.Image")));
            this.btnPreviousGroup.Location = new System.Drawing.Point(558, 9);
            this.btnPreviousGroup.Name = "btnPreviousGroup";
            this.btnPreviousGroup.Size = new System.Drawing.Size(17, 21);
            this.btnPreviousGroup.TabIndex = 8;
            this.btnPreviousGroup.Text = "^";
            this.btnPreviousGroup.UseVisualStyleBackColor = true;
            this.btnPreviousGroup.Click += new System.EventHandler(this.btnPreviousGroup_Click);
            // 
            // btnNextGroup
            // 
            this.btnNextGroup.Image = ((System.Drawing.Image)(resources.GetObject("btnNextGroup.Image")));
            this.btnNextGroup.Location = new System.Drawing.Point(537, 9);
            this.btnNextGroup.Name = "btnNextGroup";
            this.btnNextGroup.Size = new System.Drawing.Size(17, 21);
            this.btnNextGroup.TabIndex = 7;
            this.btnNextGroup.UseVisualStyleBackColor = true;
            this.btnNextGroup.Click += new System.EventHandler(this.btnNextGroup_Click);
            // 
            // cmbCompoundGroup
            // 
            this.cmbCompoundGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCompoundGroup.FormattingEnabled = true;
            this.cmbCompoundGroup.Location = new System.Drawing.Point(396, 9);
            this.cmbCompoundGroup.Name = "cmbCompoundGroup";
            this.cmbCompoundGroup.Size = new System.Drawing.Size(131, 21);
            this.cmbCompoundGroup.TabIndex = 6;
            this.cmbCompoundGroup.SelectedIndexChanged += new System.EventHandler(this.cmbCompoundGroup_SelectedIndexChanged);
            // 
            // lblCompoundGroup
            // 
            this.lblCompoundGroup.AutoSize = true;
            this.lblCompoundGroup.Location = new System.Drawing.Point(297, 13);
            this.lblCompoundGroup.Name = "lblCompoundGroup";
            this.lblCompoundGroup.Size = new System.Drawing.Size(93, 13);
            this.lblCompoundGroup.TabIndex = 5;
            this.lblCompoundGroup.Text = "Compound Group:";
            // 
            // btnPreviousCompound
            // 
            this.btnPreviousCompound.Image = ((System.Drawing.Image)(resources.GetObject("btnPreviousCompound.Image")));
            this.btnPreviousCompound.Location = new System.Drawing.Point(255, 9);
            this.btnPreviousCompound.Name = "btnPreviousCompound";
            this.btnPreviousCompound.Size = new System.Drawing.Size(17, 21);
            this.btnPreviousCompound.TabIndex = 4;
            this.btnPreviousCompound.UseVisualStyleBackColor = true;
            this.btnPreviousCompound.Click += new System.EventHandler(this.btnPreviousCompound_Click);
            // 
            // btnNextCompound
            // 
            this.btnNextCompound.Image = ((System.Drawing.Image)(resources.GetObject("btnNextCompound.Image")));
            this.btnNextCompound.Location = new System.Drawing.Point(234, 9);
            this.btnNextCompound.Name = "btnNextCompound";
            this.btnNextCompound.Size = new System.Drawing.Size(17, 21);
            this.btnNextCompound.TabIndex = 3;
            this.btnNextCompound.UseVisualStyleBackColor = true;
            this.btnNextCompound.Click += new System.EventHandler(this.btnNextCompound_Click);
            // 
            // cmbCompound
            // 
            this.cmbCompound.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCompound.FormattingEnabled = true;
            this.cmbCompound.Location = new System.Drawing.Point(88, 9);
            this.cmbCompound.Name = "cmbCompound";
            this.cmbCompound.Size = new System.Drawing.Size(131, 21);
            this.cmbCompound.TabIndex = 2;
            this.cmbCompound.SelectedIndexChanged += new System.EventHandler(this.cmbCompound_SelectedIndexChanged);
            // 
            // lblCompound
            // 
            this.lblCompound.AutoSize = true;
            this.lblCompound.Location = new System.Drawing.Point(21, 13);
            this.lblCompound.Name = "lblCompound";
            this.lblCompound.Size = new System.Drawing.Size(61, 13);
            this.lblCompound.TabIndex = 1;
            this.lblCompound.Text = "Compound:";
            // 
            // ultraSplitter2
            // 
            this.ultraSplitter2.BackColor = System.Drawing.SystemColors.Control;
            appearance13.BackColor = System.Drawing.SystemColors.MenuHighlight;
            this.ultraSplitter2.ButtonAppearance = appearance13;
            this.ultraSplitter2.Dock = System.Windows.Forms.DockStyle.Right;
            this.ultraSplitter2.Location = new System.Drawing.Point(890, 0);
            this.ultraSplitter2.Name = "ultraSplitter2";
            this.ultraSplitter2.RestoreExtent = 279;
            this.ultraSplitter2.Size = new System.Drawing.Size(10, 610);
            this.ultraSplitter2.TabIndex = 13;
            // 
            // pnlRight
            // 
            // 
            // pnlRight.ClientArea
            // 
            this.pnlRight.ClientArea.Controls.Add(this.pnlMidRight);
            this.pnlRight.ClientArea.Controls.Add(this.ultraSplitter3);
            this.pnlRight.ClientArea.Controls.Add(this.ultraGridStatistics);
            this.pnlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlRight.Location = new System.Drawing.Point(900, 0);
            this.pnlRight.Name = "pnlRight";
            this.pnlRight.Size = new System.Drawing.Size(279, 610);
            this.pnlRight.TabIndex = 1;
            // 
            // pnlMidRight
            // 
            // 
            // pnlMidRight.ClientArea
            // 
            this.pnlMidRight.ClientArea.Controls.Add(this.ultraGBSplitMethod);
            this.pnlMidRight.ClientArea.Controls.Add(this.ultraGBTools);
            this.pnlMidRight.ClientArea.Controls.Add(this.ultraGBParameters);
            this.pnlMidRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMidRight.Location = new System.Drawing.Point(0, 183);
            this.pnlMidRight.Name = "pnlMidRight";
            this.pnlMidRight.Size = new System.Drawing.Size(279, 427);
            this.pnlMidRight.TabIndex = 0;
            // 
            // ultraGBSplitMethod
            // 
            this.ultraGBSplitMethod.Controls.Add(this.cmbSelectedSplit);
            this.ultraGBSplitMethod.Controls.Add(this.lblSelectedSplit);
            this.ultraGBSplitMethod.Controls.Add(this.txtMinDwell);
            this.ultraGBSplitMethod.Controls.Add(this.txtMaxMRMs);
            this.ultraGBSplitMethod.Controls.Add(this.txtNumMethods);
            this.ultraGBSplitMethod.Controls.Add(this.lblNumMethods);
            this.ultraGBSplitMethod.Controls.Add(this.lblMaxMRMs);
            this.ultraGBSplitMethod.Controls.Add(this.lblMinDwell);
            this.ultraGBSplitMethod.Controls.Add(this.lblSplitBy);
            this.ultraGBSplitMethod.Controls.Add(this.cmbSplitBy);
            this.ultraGBSplitMethod.Controls.Add(this.chkSplitMethod);
            this.ultraGBSplitMethod.Location = new System.Drawing.Point(3, 205);
            this.ultraGBSplitMethod.Name = "ultraGBSplitMethod";
            this.ultraGBSplitMethod.Size = new System.Drawing.Size(267, 205);
            this.ultraGBSplitMethod.TabIndex = 7;
            this.ultraGBSplitMethod.Text = "Split Method";
            // 
            // cmbSelectedSplit
            // 
            this.cmbSelectedSplit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSelectedSplit.FormattingEnabled = true;
            this.cmbSelectedSplit.Location = new System.Drawing.Point(84, 167);
            this.cmbSelectedSplit.Name = "cmbSelectedSplit";
            this.cmbSelectedSplit.Size = new System.Drawing.Size(159, 21);
            this.cmbSelectedSplit.TabIndex = 10;
            this.cmbSelectedSplit.SelectedIndexChanged += new System.EventHandler(this.cmbSelectedSplit_SelectedIndexChanged);
            // 
            // lblSelectedSplit
            // 
            this.lblSelectedSplit.AutoSize = true;
            this.lblSelectedSplit.Location = new System.Drawing.Point(15, 170);
            this.lblSelectedSplit.Name = "lblSelectedSplit";
            this.lblSelectedSplit.Size = new System.Drawing.Size(69, 13);
            this.lblSelectedSplit.TabIndex = 9;
            this.lblSelectedSplit.Text = "Split Method:";
            // 
            // txtMinDwell
            // 
            this.txtMinDwell.Location = new System.Drawing.Point(160, 137);
            this.txtMinDwell.Name = "txtMinDwell";
            this.txtMinDwell.Size = new System.Drawing.Size(62, 20);
            this.txtMinDwell.TabIndex = 8;
            this.txtMinDwell.Text = "5";
            this.txtMinDwell.Validating += new System.ComponentModel.CancelEventHandler(this.txtMinDwell_Validating);
            // 
            // txtMaxMRMs
            // 
            this.txtMaxMRMs.Location = new System.Drawing.Point(160, 111);
            this.txtMaxMRMs.Name = "txtMaxMRMs";
            this.txtMaxMRMs.Size = new System.Drawing.Size(62, 20);
            this.txtMaxMRMs.TabIndex = 7;
            this.txtMaxMRMs.Text = "500";
            this.txtMaxMRMs.Validating += new System.ComponentModel.CancelEventHandler(this.txtMaxMRMs_Validating);
            // 
            // txtNumMethods
            // 
            this.txtNumMethods.Location = new System.Drawing.Point(160, 85);
            this.txtNumMethods.Name = "txtNumMethods";
            this.txtNumMethods.Size = new System.Drawing.Size(62, 20);
            this.txtNumMethods.TabIndex = 6;
            this.txtNumMethods.Text = "2";
            this.txtNumMethods.Validating += new System.ComponentModel.CancelEventHandler(this.txtNumMethods_Validating);
            // 
            // lblNumMethods
            // 
            this.lblNumMethods.AutoSize = true;
            this.lblNumMethods.Location = new System.Drawing.Point(33, 88);
            this.lblNumMethods.Name = "lblNumMethods";
            this.lblNumMethods.Size = new System.Drawing.Size(99, 13);
            this.lblNumMethods.TabIndex = 5;
            this.lblNumMethods.Text = "Number of methods";
            // 
            // lblMaxMRMs
            // 
            this.lblMaxMRMs.AutoSize = true;
            this.lblMaxMRMs.Location = new System.Drawing.Point(33, 114);
            this.lblMaxMRMs.Name = "lblMaxMRMs";
            this.lblMaxMRMs.Size = new System.Drawing.Size(115, 13);
            this.lblMaxMRMs.TabIndex = 4;
            this.lblMaxMRMs.Text = "Max concurrent MRMs";
            // 
            // lblMinDwell
            // 
            this.lblMinDwell.AutoSize = true;
            this.lblMinDwell.Location = new System.Drawing.Point(33, 140);
            this.lblMinDwell.Name = "lblMinDwell";
            this.lblMinDwell.Size = new System.Drawing.Size(73, 13);
            this.lblMinDwell.TabIndex = 3;
            this.lblMinDwell.Text = "Min dwell time";
            // 
            // lblSplitBy
            // 
            this.lblSplitBy.AutoSize = true;
            this.lblSplitBy.Location = new System.Drawing.Point(15, 56);
            this.lblSplitBy.Name = "lblSplitBy";
            this.lblSplitBy.Size = new System.Drawing.Size(44, 13);
            this.lblSplitBy.TabIndex = 2;
            this.lblSplitBy.Text = "Split by:";
            // 
            // cmbSplitBy
            // 
            this.cmbSplitBy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSplitBy.FormattingEnabled = true;
            this.cmbSplitBy.Location = new System.Drawing.Point(84, 53);
            this.cmbSplitBy.Name = "cmbSplitBy";
            this.cmbSplitBy.Size = new System.Drawing.Size(159, 21);
            this.cmbSplitBy.TabIndex = 1;
            this.cmbSplitBy.SelectedIndexChanged += new System.EventHandler(this.cmbSplitBy_SelectedIndexChanged);
            // 
            // chkSplitMethod
            // 
            this.chkSplitMethod.AutoSize = true;
            this.chkSplitMethod.Location = new System.Drawing.Point(12, 24);
            this.chkSplitMethod.Name = "chkSplitMethod";
            this.chkSplitMethod.Size = new System.Drawing.Size(84, 17);
            this.chkSplitMethod.TabIndex = 0;
            this.chkSplitMethod.Text = "Split method";
            this.chkSplitMethod.UseVisualStyleBackColor = true;
            this.chkSplitMethod.CheckedChanged += new System.EventHandler(this.chkSplitMethod_CheckedChanged);
            // 
            // ultraGBTools
            // 
            this.ultraGBTools.Controls.Add(this.chkOverrideRT);
            this.ultraGBTools.Controls.Add(this.lblPoints);
            this.ultraGBTools.Controls.Add(this.txtOverrideRT);
            this.ultraGBTools.Controls.Add(this.txtMinPts);
            this.ultraGBTools.Controls.Add(this.lblOverrideRT);
            this.ultraGBTools.Controls.Add(this.chkMinPts);
            this.ultraGBTools.Location = new System.Drawing.Point(3, 108);
            this.ultraGBTools.Name = "ultraGBTools";
            this.ultraGBTools.Size = new System.Drawing.Size(267, 93);
            this.ultraGBTools.TabIndex = 6;
            this.ultraGBTools.Text = "Review Tools";
            // 
            // chkOverrideRT
            // 
            this.chkOverrideRT.AutoSize = true;
            this.chkOverrideRT.Location = new System.Drawing.Point(12, 31);
            this.chkOverrideRT.Name = "chkOverrideRT";
            this.chkOverrideRT.Size = new System.Drawing.Size(123, 17);
            this.chkOverrideRT.TabIndex = 0;
            this.chkOverrideRT.Text = "Override RT window";
            this.chkOverrideRT.UseVisualStyleBackColor = true;
            this.chkOverrideRT.CheckedChanged += new System.EventHandler(this.chkOverrideRT_CheckedChanged);
            // 
            // lblPoints
            // 
            this.lblPoints.AutoSize = true;
            this.lblPoints.Location = new System.Drawing.Point(208, 60);
            this.lblPoints.Name = "lblPoints";
            this.lblPoints.Size = new System.Drawing.Size(21, 13);
            this.lblPoints.TabIndex = 8;
            this.lblPoints.Text = "pts";
            // 
            // txtOverrideRT
            // 
            this.txtOverrideRT.Location = new System.Drawing.Point(159, 29);
            this.txtOverrideRT.Name = "txtOverrideRT";
            this.txtOverrideRT.Size = new System.Drawing.Size(46, 20);
            this.txtOverrideRT.TabIndex = 1;
            this.txtOverrideRT.Text = "1.0";
            this.txtOverrideRT.Validating += new System.ComponentModel.CancelEventHandler(this.txtOverrideRT_Validating);
            // 
            // txtMinPts
            // 
            this.txtMinPts.Location = new System.Drawing.Point(159, 57);
            this.txtMinPts.Name = "txtMinPts";
            this.txtMinPts.Size = new System.Drawing.Size(46, 20);
            this.txtMinPts.TabIndex = 7;
            this.txtMinPts.Text = "64";
            this.txtMinPts.Validating += new System.ComponentModel.CancelEventHandler(this.txtMinPts_Validating);
            // 
            // lblOverrideRT
            // 
            this.lblOverrideRT.AutoSize = true;
            this.lblOverrideRT.Location = new System.Drawing.Point(208, 32);
            this.lblOverrideRT.Name = "lblOverrideRT";
            this.lblOverrideRT.Size = new System.Drawing.Size(23, 13);
            this.lblOverrideRT.TabIndex = 2;
            this.lblOverrideRT.Text = "min";
            // 
            // chkMinPts
            // 
            this.chkMinPts.AutoSize = true;
            this.chkMinPts.Location = new System.Drawing.Point(12, 59);
            this.chkMinPts.Name = "chkMinPts";
            this.chkMinPts.Size = new System.Drawing.Size(141, 17);
            this.chkMinPts.TabIndex = 6;
            this.chkMinPts.Text = "Check minimum data pts";
            this.chkMinPts.UseVisualStyleBackColor = true;
            this.chkMinPts.CheckedChanged += new System.EventHandler(this.chkMinPts_CheckedChanged);
            // 
            // ultraGBParameters
            // 
            this.ultraGBParameters.Controls.Add(this.lblCalcs);
            this.ultraGBParameters.Controls.Add(this.rbPrimariesOnly);
            this.ultraGBParameters.Controls.Add(this.rbAllTransitions);
            this.ultraGBParameters.Controls.Add(this.lblCycleTimeUnits);
            this.ultraGBParameters.Controls.Add(this.txtCycleTime);
            this.ultraGBParameters.Controls.Add(this.lblCycleTime);
            this.ultraGBParameters.Location = new System.Drawing.Point(3, 6);
            this.ultraGBParameters.Name = "ultraGBParameters";
            this.ultraGBParameters.Size = new System.Drawing.Size(267, 96);
            this.ultraGBParameters.TabIndex = 5;
            this.ultraGBParameters.Text = "Parameters";
            // 
            // lblCalcs
            // 
            this.lblCalcs.AutoSize = true;
            this.lblCalcs.Location = new System.Drawing.Point(9, 51);
            this.lblCalcs.Name = "lblCalcs";
            this.lblCalcs.Size = new System.Drawing.Size(104, 13);
            this.lblCalcs.TabIndex = 10;
            this.lblCalcs.Text = "Calculations include:";
            // 
            // rbPrimariesOnly
            // 
            this.rbPrimariesOnly.AutoSize = true;
            this.rbPrimariesOnly.Checked = true;
            this.rbPrimariesOnly.Location = new System.Drawing.Point(21, 67);
            this.rbPrimariesOnly.Name = "rbPrimariesOnly";
            this.rbPrimariesOnly.Size = new System.Drawing.Size(89, 17);
            this.rbPrimariesOnly.TabIndex = 9;
            this.rbPrimariesOnly.TabStop = true;
            this.rbPrimariesOnly.Text = "Primaries only";
            this.rbPrimariesOnly.UseVisualStyleBackColor = true;
            this.rbPrimariesOnly.CheckedChanged += new System.EventHandler(this.rbPrimariesOnly_CheckedChanged);
            // 
            // rbAllTransitions
            // 
            this.rbAllTransitions.AutoSize = true;
            this.rbAllTransitions.Location = new System.Drawing.Point(145, 67);
            this.rbAllTransitions.Name = "rbAllTransitions";
            this.rbAllTransitions.Size = new System.Drawing.Size(86, 17);
            this.rbAllTransitions.TabIndex = 6;
            this.rbAllTransitions.Text = "All transitions";
            this.rbAllTransitions.UseVisualStyleBackColor = true;
            // 
            // lblCycleTimeUnits
            // 
            this.lblCycleTimeUnits.AutoSize = true;
            this.lblCycleTimeUnits.Location = new System.Drawing.Point(190, 25);
            this.lblCycleTimeUnits.Name = "lblCycleTimeUnits";
            this.lblCycleTimeUnits.Size = new System.Drawing.Size(20, 13);
            this.lblCycleTimeUnits.TabIndex = 5;
            this.lblCycleTimeUnits.Text = "ms";
            // 
            // txtCycleTime
            // 
            this.txtCycleTime.BackColor = System.Drawing.SystemColors.Window;
            this.txtCycleTime.Location = new System.Drawing.Point(141, 22);
            this.txtCycleTime.Name = "txtCycleTime";
            this.txtCycleTime.Size = new System.Drawing.Size(46, 20);
            this.txtCycleTime.TabIndex = 4;
            this.txtCycleTime.Validating += new System.ComponentModel.CancelEventHandler(this.txtCycleTime_Validating);
            // 
            // lblCycleTime
            // 
            this.lblCycleTime.AutoSize = true;
            this.lblCycleTime.Location = new System.Drawing.Point(9, 25);
            this.lblCycleTime.Name = "lblCycleTime";
            this.lblCycleTime.Size = new System.Drawing.Size(55, 13);
            this.lblCycleTime.TabIndex = 3;
            this.lblCycleTime.Text = "Cycle time";
            // 
            // ultraSplitter3
            // 
            this.ultraSplitter3.BackColor = System.Drawing.SystemColors.Control;
            appearance14.BackColor = System.Drawing.SystemColors.MenuHighlight;
            appearance14.ForeColor = System.Drawing.Color.Transparent;
            this.ultraSplitter3.ButtonAppearance = appearance14;
            this.ultraSplitter3.Dock = System.Windows.Forms.DockStyle.Top;
            this.ultraSplitter3.Location = new System.Drawing.Point(0, 173);
            this.ultraSplitter3.Name = "ultraSplitter3";
            this.ultraSplitter3.RestoreExtent = 173;
            this.ultraSplitter3.Size = new System.Drawing.Size(279, 10);
            this.ultraSplitter3.TabIndex = 0;
            // 
            // ultraSplitter1
            // 
            this.ultraSplitter1.BackColor = System.Drawing.SystemColors.Control;
            appearance15.BackColor = System.Drawing.SystemColors.MenuHighlight;
            this.ultraSplitter1.ButtonAppearance = appearance15;
            this.ultraSplitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ultraSplitter1.Location = new System.Drawing.Point(0, 610);
            this.ultraSplitter1.Name = "ultraSplitter1";
            this.ultraSplitter1.RestoreExtent = 200;
            this.ultraSplitter1.Size = new System.Drawing.Size(1179, 10);
            this.ultraSplitter1.TabIndex = 11;
            // 
            // pnlMiddle
            // 
            // 
            // pnlMiddle.ClientArea
            // 
            this.pnlMiddle.ClientArea.Controls.Add(this.chkClickSelect);
            this.pnlMiddle.ClientArea.Controls.Add(this.lblPlotType);
            this.pnlMiddle.ClientArea.Controls.Add(this.cmbPlotType);
            this.pnlMiddle.ClientArea.Controls.Add(this.stepPlotControl);
            this.pnlMiddle.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlMiddle.Location = new System.Drawing.Point(0, 620);
            this.pnlMiddle.Name = "pnlMiddle";
            this.pnlMiddle.Size = new System.Drawing.Size(1179, 200);
            this.pnlMiddle.TabIndex = 12;
            // 
            // chkClickSelect
            // 
            this.chkClickSelect.AutoSize = true;
            this.chkClickSelect.Location = new System.Drawing.Point(273, 5);
            this.chkClickSelect.Name = "chkClickSelect";
            this.chkClickSelect.Size = new System.Drawing.Size(147, 17);
            this.chkClickSelect.TabIndex = 4;
            this.chkClickSelect.Text = "Select transitions on Click";
            this.chkClickSelect.UseVisualStyleBackColor = true;
            this.chkClickSelect.CheckedChanged += new System.EventHandler(this.chkClickSelect_CheckedChanged);
            // 
            // lblPlotType
            // 
            this.lblPlotType.AutoSize = true;
            this.lblPlotType.Location = new System.Drawing.Point(12, 6);
            this.lblPlotType.Name = "lblPlotType";
            this.lblPlotType.Size = new System.Drawing.Size(48, 13);
            this.lblPlotType.TabIndex = 2;
            this.lblPlotType.Text = "Plot type";
            // 
            // cmbPlotType
            // 
            this.cmbPlotType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPlotType.FormattingEnabled = true;
            this.cmbPlotType.Location = new System.Drawing.Point(66, 3);
            this.cmbPlotType.Name = "cmbPlotType";
            this.cmbPlotType.Size = new System.Drawing.Size(173, 21);
            this.cmbPlotType.TabIndex = 1;
            this.cmbPlotType.SelectedIndexChanged += new System.EventHandler(this.cmbPlotType_SelectedIndexChanged);
            // 
            // stepPlotControl
            // 
            this.stepPlotControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.stepPlotControl.IsZeroBaseline = true;
            this.stepPlotControl.Location = new System.Drawing.Point(0, 25);
            this.stepPlotControl.Name = "stepPlotControl";
            this.stepPlotControl.NumColumnsPerPage = ((short)(1));
            this.stepPlotControl.NumRowsPerPage = ((short)(1));
            this.stepPlotControl.Size = new System.Drawing.Size(1179, 175);
            this.stepPlotControl.TabIndex = 0;
            this.stepPlotControl.Text = "DMRMEditorPlotControl";
            this.stepPlotControl.OnPlotClicked += new OnPlotAreaClicked(this.stepPlotControl_OnPlotClicked);
            // 
            // DMRMEditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(1179, 866);
            this.Controls.Add(this.pnlTop);
            this.Controls.Add(this.ultraSplitter1);
            this.Controls.Add(this.pnlMiddle);
            this.Controls.Add(this.pnlBottom);
            this.HelpButton = true;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(800, 700);
            this.Name = "DMRMEditorForm";
            this.Text = "Dynamic MRM Viewer";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DMRMEditorForm_FormClosing);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.DMRMEditorForm_HelpRequested);
            this.contextMenuStrip_ScanSegment.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridScanSegments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTableDynamicMRMBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridStatistics)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSetBindingSource)).EndInit();
            this.pnlBottom.ClientArea.ResumeLayout(false);
            this.pnlBottom.ResumeLayout(false);
            this.pnlTop.ClientArea.ResumeLayout(false);
            this.pnlTop.ResumeLayout(false);
            this.pnlTopLeft.ClientArea.ResumeLayout(false);
            this.pnlTopLeft.ClientArea.PerformLayout();
            this.pnlTopLeft.ResumeLayout(false);
            this.pnlRight.ClientArea.ResumeLayout(false);
            this.pnlRight.ResumeLayout(false);
            this.pnlMidRight.ClientArea.ResumeLayout(false);
            this.pnlMidRight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGBSplitMethod)).EndInit();
            this.ultraGBSplitMethod.ResumeLayout(false);
            this.ultraGBSplitMethod.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGBTools)).EndInit();
            this.ultraGBTools.ResumeLayout(false);
            this.ultraGBTools.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGBParameters)).EndInit();
            this.ultraGBParameters.ResumeLayout(false);
            this.ultraGBParameters.PerformLayout();
            this.pnlMiddle.ClientArea.ResumeLayout(false);
            this.pnlMiddle.ClientArea.PerformLayout();
            this.pnlMiddle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.stepPlotControl)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DataSet dataSet;
        private System.Windows.Forms.BindingSource dataTableDynamicMRMBindingSource;
        private System.Windows.Forms.BindingSource dataSetBindingSource;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnAddCompounds;
        private System.Windows.Forms.Button btnSplitMethod;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip_ScanSegment;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip_Header;
        private System.Windows.Forms.Button btnResetDefault;
        private Infragistics.Win.UltraWinGrid.UltraGrid ultraGridScanSegments;
        private Infragistics.Win.UltraWinGrid.UltraGrid ultraGridStatistics;
        private StepPlotControl stepPlotControl;
        private Infragistics.Win.Misc.UltraPanel pnlBottom;
        private Infragistics.Win.Misc.UltraPanel pnlTop;
        private Infragistics.Win.Misc.UltraSplitter ultraSplitter2;
        private Infragistics.Win.Misc.UltraPanel pnlRight;
        private Infragistics.Win.Misc.UltraPanel pnlMidRight;
        private Infragistics.Win.Misc.UltraSplitter ultraSplitter3;
        private Infragistics.Win.Misc.UltraSplitter ultraSplitter1;
        private System.Windows.Forms.ToolStripSeparator mnuSep4;
        private Infragistics.Win.Misc.UltraGroupBox ultraGBParameters;
        private System.Windows.Forms.CheckBox chkOverrideRT;
        private System.Windows.Forms.Label lblOverrideRT;
        private System.Windows.Forms.TextBox txtOverrideRT;
        private System.Windows.Forms.Label lblCycleTimeUnits;
        private System.Windows.Forms.TextBox txtCycleTime;
        private System.Windows.Forms.Label lblCycleTime;
        private System.Windows.Forms.Label lblPoints;
        private System.Windows.Forms.TextBox txtMinPts;
        private System.Windows.Forms.CheckBox chkMinPts;
        private Infragistics.Win.Misc.UltraPanel pnlTopLeft;
        private Infragistics.Win.Misc.UltraPanel pnlMiddle;
        private System.Windows.Forms.ComboBox cmbPlotType;
        private System.Windows.Forms.Label lblPlotType;
        private Infragistics.Win.Misc.UltraGroupBox ultraGBTools;
        private System.Windows.Forms.ToolStripMenuItem mnuSort;
        private System.Windows.Forms.ToolStripMenuItem mnuDefault;
        private System.Windows.Forms.Button btnPreviousGroup;
        private System.Windows.Forms.Button btnNextGroup;
        private System.Windows.Forms.ComboBox cmbCompoundGroup;
        private System.Windows.Forms.Label lblCompoundGroup;
        private System.Windows.Forms.Button btnPreviousCompound;
        private System.Windows.Forms.Button btnNextCompound;
        private System.Windows.Forms.ComboBox cmbCompound;
        private System.Windows.Forms.Label lblCompound;
        private System.Windows.Forms.CheckBox chkClickSelect;
        private Infragistics.Win.Misc.UltraGroupBox ultraGBSplitMethod;
        private System.Windows.Forms.CheckBox chkSplitMethod;
        private System.Windows.Forms.Label lblSplitBy;
        private System.Windows.Forms.ComboBox cmbSplitBy;
        private System.Windows.Forms.TextBox txtMinDwell;
        private System.Windows.Forms.TextBox txtMaxMRMs;
        private System.Windows.Forms.TextBox txtNumMethods;
        private System.Windows.Forms.Label lblNumMethods;
        private System.Windows.Forms.Label lblMaxMRMs;
        private System.Windows.Forms.Label lblMinDwell;
        private System.Windows.Forms.ComboBox cmbSelectedSplit;
        private System.Windows.Forms.Label lblSelectedSplit;
        private System.Windows.Forms.RadioButton rbAllTransitions;
        private System.Windows.Forms.RadioButton rbPrimariesOnly;
        private System.Windows.Forms.Label lblCalcs;
    }
}
