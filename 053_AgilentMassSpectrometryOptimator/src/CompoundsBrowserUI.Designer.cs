using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinToolTip;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinGrid;
using System.IO;
using Agilent.MassSpectrometry.Optimator.Optimizer;
// using Agilent.MassSpectrometry.DataAccessManager; (no type of it is used here, and no part or registry holds it)
using Agilent.MassSpectrometry.Optimator.CompoundsBrowser.Properties;
using Agilent.MassSpectrometry.Optimator.Shared;
using System.Transactions;
// using Agilent.XMLExpressionParser; (no type of it is used here, and no part or registry holds it)

namespace Agilent.MassSpectrometry.Optimator.CompoundsBrowser
{
    partial class CompoundsBrowserUI
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance97 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
            Infragistics.Win.Appearance appearance98 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance99 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance100 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance101 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance102 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance103 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance104 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance105 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance106 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance107 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance108 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance109 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
            Infragistics.Win.Appearance appearance110 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance111 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance112 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance113 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance114 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance115 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance116 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance117 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance118 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance119 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance120 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance121 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand3 = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
            Infragistics.Win.Appearance appearance122 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance123 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance124 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance125 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance126 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance127 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance128 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance129 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance130 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance131 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance132 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance133 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand4 = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
            Infragistics.Win.Appearance appearance134 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance135 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance136 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance137 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance138 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance139 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance140 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance141 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance142 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance143 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance144 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance145 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance146 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance147 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance148 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinToolbars.RibbonTab ribbonTab10 = new Infragistics.Win.UltraWinToolbars.RibbonTab("ribbon1");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup10 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ribbonGroup1");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool49 = new Infragistics.Win.UltraWinToolbars.ButtonTool("OpenDatabase");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool50 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveAsDatabase");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbarDatabase = new Infragistics.Win.UltraWinToolbars.UltraToolbar("ultraToolbarDatabase");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool75 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveAsDatabase");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool10 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("SetDefaultDatabase", "");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool99 = new Infragistics.Win.UltraWinToolbars.ButtonTool("OpenDatabase");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool100 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveAsDatabase");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool11 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("SetDefaultDatabase", "");
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.ckShowAllRecords = new System.Windows.Forms.CheckBox();
            this.grpFilterCompounds = new System.Windows.Forms.GroupBox();
            this.ckEnableFilter = new System.Windows.Forms.CheckBox();
            this.panelFilters = new System.Windows.Forms.Panel();
            this.ultraComboModel = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.ckModel = new System.Windows.Forms.CheckBox();
            this.ckKnownPrecursorProductIons = new System.Windows.Forms.CheckBox();
            this.ultraComboProjectName = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.ckDate = new System.Windows.Forms.CheckBox();
            this.btnBrowseMethod = new System.Windows.Forms.Button();
            this.ckPolarity = new System.Windows.Forms.CheckBox();
            this.cmbPolarity = new System.Windows.Forms.ComboBox();
            this.dtpToDate = new System.Windows.Forms.DateTimePicker();
            this.lblFromDate = new System.Windows.Forms.Label();
            this.ckProjectName = new System.Windows.Forms.CheckBox();
            this.ultraComboMethod = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.ckGroupName = new System.Windows.Forms.CheckBox();
            this.dtpFromDate = new System.Windows.Forms.DateTimePicker();
            this.lblToDate = new System.Windows.Forms.Label();
            this.ckMethod = new System.Windows.Forms.CheckBox();
            this.ultraComboGroupName = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.grpSearchCompounds = new System.Windows.Forms.GroupBox();
            this.ultraGridSearchColumns = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.lblSearch = new System.Windows.Forms.Label();
            this.lblIn = new System.Windows.Forms.Label();
            this.txtSearchText = new System.Windows.Forms.RichTextBox();
            this.chlstSearchColumns = new System.Windows.Forms.CheckedListBox();
            this.ckMatchExactWord = new System.Windows.Forms.CheckBox();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.grpRefreshRecords = new System.Windows.Forms.GroupBox();
            this.rdoSelectTopNUseResponseFactor = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.rdoSelectSecondaryTransitions = new System.Windows.Forms.RadioButton();
            this.btnSelectNTransitions = new System.Windows.Forms.Button();
            this.rdoSelectPrimaryTransitions = new System.Windows.Forms.RadioButton();
            this.rdoSelectTopNTransitions = new System.Windows.Forms.RadioButton();
            this.txtTopNTransitions = new System.Windows.Forms.TextBox();
            this.rdoSelectTopNUseAbundance = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnSetPrimariesAndTrigger = new System.Windows.Forms.Button();
            this.txtSetTopNAsPrimary = new System.Windows.Forms.TextBox();
            this.lblAnd = new System.Windows.Forms.Label();
            this.grpCompoundInformation = new System.Windows.Forms.GroupBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btbCloseTab1 = new System.Windows.Forms.Button();
            this.btnImport = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.ultraGridSummaryView = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.lblCurrentDatabasePath = new System.Windows.Forms.Label();
            this.btnAddToImportList = new System.Windows.Forms.Button();
            this.ckSummaryView = new System.Windows.Forms.CheckBox();
            this.ultraGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.grpImportList = new System.Windows.Forms.GroupBox();
            this.btnCloseTab2 = new System.Windows.Forms.Button();
            this.btnRemoveRowsFromImportList = new System.Windows.Forms.Button();
            this.ultraGridImportList = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.btnImportFrImportListTable = new System.Windows.Forms.Button();
            this.lblColumns = new System.Windows.Forms.Label();
            this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.contextmenuGrid = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.CompoundsBrowserUI_Fill_Panel = new System.Windows.Forms.Panel();
            this._CompoundsBrowserUI_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraToolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._CompoundsBrowserUI_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._CompoundsBrowserUI_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._CompoundsBrowserUI_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.ultraTabPageControl1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.grpFilterCompounds.SuspendLayout();
            this.panelFilters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboModel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboProjectName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboMethod)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboGroupName)).BeginInit();
            this.grpSearchCompounds.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridSearchColumns)).BeginInit();
            this.grpRefreshRecords.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.grpCompoundInformation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridSummaryView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid)).BeginInit();
            this.ultraTabPageControl2.SuspendLayout();
            this.grpImportList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridImportList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
            this.ultraTabControl1.SuspendLayout();
            this.CompoundsBrowserUI_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.splitContainer1);
            this.ultraTabPageControl1.Location = new Point(2, 24);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new Size(1094, 634);
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = BorderStyle.FixedSingle;
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.FixedPanel = FixedPanel.Panel1;
            this.splitContainer1.Location = new Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.AutoScroll = true;
            this.splitContainer1.Panel1.Controls.Add(this.ckShowAllRecords);
            this.splitContainer1.Panel1.Controls.Add(this.grpFilterCompounds);
            this.splitContainer1.Panel1.Controls.Add(this.grpSearchCompounds);
            this.splitContainer1.Panel1.Controls.Add(this.btnRefresh);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.AutoScroll = true;
            this.splitContainer1.Panel2.Controls.Add(this.grpRefreshRecords);
            this.splitContainer1.Panel2.Controls.Add(this.grpCompoundInformation);
            this.splitContainer1.Size = new Size(1094, 634);
            this.splitContainer1.SplitterDistance = 237;
            this.splitContainer1.TabIndex = 0;
            // 
            // ckShowAllRecords
            // 
            this.ckShowAllRecords.AutoSize = true;
            this.ckShowAllRecords.Location = new Point(16, 8);
            this.ckShowAllRecords.Name = "ckShowAllRecords";
            this.ckShowAllRecords.Size = new Size(110, 17);
            this.ckShowAllRecords.TabIndex = 2;
            this.ckShowAllRecords.Text = "Show All Records";
            this.ckShowAllRecords.UseVisualStyleBackColor = true;

            // 
            // grpFilterCompounds
            // 
            this.grpFilterCompounds.Anchor = AnchorStyles.None;
            this.grpFilterCompounds.BackColor = Color.Transparent;
            this.grpFilterCompounds.Controls.Add(this.ckEnableFilter);
            this.grpFilterCompounds.Controls.Add(this.panelFilters);
            this.grpFilterCompounds.Location = new Point(4, 34);
            this.grpFilterCompounds.Name = "grpFilterCompounds";
            this.grpFilterCompounds.Size = new Size(563, 196);
            this.grpFilterCompounds.TabIndex = 0;
            this.grpFilterCompounds.TabStop = false;
            this.grpFilterCompounds.Text = "Filter Compounds";
            // 
            // ckEnableFilter
            // 
            this.ckEnableFilter.AutoSize = true;
            this.ckEnableFilter.Location = new Point(12, 19);
            this.ckEnableFilter.Name = "ckEnableFilter";
            this.ckEnableFilter.Size = new Size(89, 17);
            this.ckEnableFilter.TabIndex = 0;
            this.ckEnableFilter.Text = "Enable Filters";
            this.ckEnableFilter.UseVisualStyleBackColor = true;
            this.ckEnableFilter.CheckedChanged += new EventHandler(this.ckEnableFilters_CheckedChanged);
            // 
            // panelFilters
            // 
            this.panelFilters.Anchor = AnchorStyles.None;
            this.panelFilters.Controls.Add(this.ultraComboModel);
            this.panelFilters.Controls.Add(this.ckModel);
            this.panelFilters.Controls.Add(this.ckKnownPrecursorProductIons);
            this.panelFilters.Controls.Add(this.ultraComboProjectName);
            this.panelFilters.Controls.Add(this.ckDate);
            this.panelFilters.Controls.Add(this.btnBrowseMethod);
            this.panelFilters.Controls.Add(this.ckPolarity);
            this.panelFilters.Controls.Add(this.cmbPolarity);
            this.panelFilters.Controls.Add(this.dtpToDate);
            this.panelFilters.Controls.Add(this.lblFromDate);
            this.panelFilters.Controls.Add(this.ckProjectName);
            this.panelFilters.Controls.Add(this.ultraComboMethod);
            this.panelFilters.Controls.Add(this.ckGroupName);
            this.panelFilters.Controls.Add(this.dtpFromDate);
            this.panelFilters.Controls.Add(this.lblToDate);
            this.panelFilters.Controls.Add(this.ckMethod);
            this.panelFilters.Controls.Add(this.ultraComboGroupName);
            this.panelFilters.Location = new Point(10, 42);
            this.panelFilters.Name = "panelFilters";
            this.panelFilters.Size = new Size(532, 139);
            this.panelFilters.TabIndex = 55;
            // 
            // ultraComboModel
            // 
            this.ultraComboModel.CharacterCasing = CharacterCasing.Normal;
            appearance97.BackColor = SystemColors.Window;
            appearance97.BorderColor = SystemColors.InactiveCaption;
            this.ultraComboModel.DisplayLayout.Appearance = appearance97;
            this.ultraComboModel.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridBand1.ColHeadersVisible = false;
            this.ultraComboModel.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.ultraComboModel.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraComboModel.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance98.BackColor = SystemColors.ActiveBorder;
            appearance98.BackColor2 = SystemColors.ControlDark;
            appearance98.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance98.BorderColor = SystemColors.Window;
            this.ultraComboModel.DisplayLayout.GroupByBox.Appearance = appearance98;
            appearance99.ForeColor = SystemColors.GrayText;
            this.ultraComboModel.DisplayLayout.GroupByBox.BandLabelAppearance = appearance99;
            this.ultraComboModel.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance100.BackColor = SystemColors.ControlLightLight;
            appearance100.BackColor2 = SystemColors.Control;
            appearance100.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance100.ForeColor = SystemColors.GrayText;
            this.ultraComboModel.DisplayLayout.GroupByBox.PromptAppearance = appearance100;
            this.ultraComboModel.DisplayLayout.MaxColScrollRegions = 1;
            this.ultraComboModel.DisplayLayout.MaxRowScrollRegions = 1;
            appearance101.BackColor = SystemColors.Window;
            appearance101.ForeColor = SystemColors.ControlText;
            this.ultraComboModel.DisplayLayout.Override.ActiveCellAppearance = appearance101;
            appearance102.BackColor = SystemColors.Highlight;
            appearance102.ForeColor = SystemColors.HighlightText;
            this.ultraComboModel.DisplayLayout.Override.ActiveRowAppearance = appearance102;
            this.ultraComboModel.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            this.ultraComboModel.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            this.ultraComboModel.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.None;
            this.ultraComboModel.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
            appearance103.BackColor = SystemColors.Window;
            this.ultraComboModel.DisplayLayout.Override.CardAreaAppearance = appearance103;
            appearance104.BorderColor = Color.Silver;
            appearance104.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.ultraComboModel.DisplayLayout.Override.CellAppearance = appearance104;
            this.ultraComboModel.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.ultraComboModel.DisplayLayout.Override.CellPadding = 0;
            this.ultraComboModel.DisplayLayout.Override.FilterEvaluationTrigger = Infragistics.Win.UltraWinGrid.FilterEvaluationTrigger.OnCellValueChange;
            appearance105.BackColor = SystemColors.Control;
            appearance105.BackColor2 = SystemColors.ControlDark;
            appearance105.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance105.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance105.BorderColor = SystemColors.Window;
            this.ultraComboModel.DisplayLayout.Override.GroupByRowAppearance = appearance105;
            appearance106.TextHAlignAsString = "Left";
            this.ultraComboModel.DisplayLayout.Override.HeaderAppearance = appearance106;
            this.ultraComboModel.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.ultraComboModel.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance107.BackColor = SystemColors.Window;
            appearance107.BorderColor = Color.Silver;
            this.ultraComboModel.DisplayLayout.Override.RowAppearance = appearance107;
            this.ultraComboModel.DisplayLayout.Override.RowFilterAction = Infragistics.Win.UltraWinGrid.RowFilterAction.HideFilteredOutRows;
            this.ultraComboModel.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance108.BackColor = SystemColors.ControlLight;
            this.ultraComboModel.DisplayLayout.Override.TemplateAddRowAppearance = appearance108;
            this.ultraComboModel.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.ultraComboModel.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ultraComboModel.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.ultraComboModel.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Default;
            this.ultraComboModel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ultraComboModel.Location = new Point(367, 87);
            this.ultraComboModel.Name = "ultraComboModel";
            this.ultraComboModel.Size = new Size(120, 22);
            this.ultraComboModel.TabIndex = 40;
            this.ultraComboModel.TextChanged += new EventHandler(this.ultraComboModel_TextChanged);
            this.ultraComboModel.KeyDown += new KeyEventHandler(this.ultraComboModel_KeyDown);
            // 
            // ckModel
            // 
            this.ckModel.AutoSize = true;
            this.ckModel.Checked = true;
            this.ckModel.CheckState = CheckState.Checked;
            this.ckModel.Location = new Point(271, 89);
            this.ckModel.Name = "ckModel";
            this.ckModel.Size = new Size(55, 17);
            this.ckModel.TabIndex = 39;
            this.ckModel.Text = "Model";
            this.ckModel.UseVisualStyleBackColor = true;
            this.ckModel.CheckedChanged += new EventHandler(this.ckModel_CheckedChanged);
            // 
            // ckKnownPrecursorProductIons
            // 
            this.ckKnownPrecursorProductIons.AutoSize = true;
            this.ckKnownPrecursorProductIons.BackColor = Color.Transparent;
            this.ckKnownPrecursorProductIons.Checked = true;
            this.ckKnownPrecursorProductIons.CheckState = CheckState.Checked;
            this.ckKnownPrecursorProductIons.Location = new Point(5, 14);
            this.ckKnownPrecursorProductIons.Name = "ckKnownPrecursorProductIons";
            this.ckKnownPrecursorProductIons.Size = new Size(131, 17);
            this.ckKnownPrecursorProductIons.TabIndex = 0;
            this.ckKnownPrecursorProductIons.Text = "Optimized Compounds";
            this.ckKnownPrecursorProductIons.UseVisualStyleBackColor = false;
            this.ckKnownPrecursorProductIons.CheckedChanged += new EventHandler(this.ckPrecursorProductIons_CheckedChanged);
            // 
            // ultraComboProjectName
            // 
            this.ultraComboProjectName.CharacterCasing = CharacterCasing.Normal;
            appearance109.BackColor = SystemColors.Window;
            appearance109.BorderColor = SystemColors.InactiveCaption;
            this.ultraComboProjectName.DisplayLayout.Appearance = appearance109;
            this.ultraComboProjectName.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridBand2.ColHeadersVisible = false;
            this.ultraComboProjectName.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            this.ultraComboProjectName.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraComboProjectName.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance110.BackColor = SystemColors.ActiveBorder;
            appearance110.BackColor2 = SystemColors.ControlDark;
            appearance110.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance110.BorderColor = SystemColors.Window;
            this.ultraComboProjectName.DisplayLayout.GroupByBox.Appearance = appearance110;
            appearance111.ForeColor = SystemColors.GrayText;
            this.ultraComboProjectName.DisplayLayout.GroupByBox.BandLabelAppearance = appearance111;
            this.ultraComboProjectName.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance112.BackColor = SystemColors.ControlLightLight;
            appearance112.BackColor2 = SystemColors.Control;
            appearance112.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance112.ForeColor = SystemColors.GrayText;
            this.ultraComboProjectName.DisplayLayout.GroupByBox.PromptAppearance = appearance112;
            this.ultraComboProjectName.DisplayLayout.MaxColScrollRegions = 1;
            this.ultraComboProjectName.DisplayLayout.MaxRowScrollRegions = 1;
            appearance113.BackColor = SystemColors.Window;
            appearance113.ForeColor = SystemColors.ControlText;
            this.ultraComboProjectName.DisplayLayout.Override.ActiveCellAppearance = appearance113;
            appearance114.BackColor = SystemColors.Highlight;
            appearance114.ForeColor = SystemColors.HighlightText;
            this.ultraComboProjectName.DisplayLayout.Override.ActiveRowAppearance = appearance114;
            this.ultraComboProjectName.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            this.ultraComboProjectName.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            this.ultraComboProjectName.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.None;
            this.ultraComboProjectName.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
            appearance115.BackColor = SystemColors.Window;
            this.ultraComboProjectName.DisplayLayout.Override.CardAreaAppearance = appearance115;
            appearance116.BorderColor = Color.Silver;
            appearance116.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.ultraComboProjectName.DisplayLayout.Override.CellAppearance = appearance116;
            this.ultraComboProjectName.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.ultraComboProjectName.DisplayLayout.Override.CellPadding = 0;
            this.ultraComboProjectName.DisplayLayout.Override.FilterEvaluationTrigger = Infragistics.Win.UltraWinGrid.FilterEvaluationTrigger.OnCellValueChange;
            appearance117.BackColor = SystemColors.Control;
            appearance117.BackColor2 = SystemColors.ControlDark;
            appearance117.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance117.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance117.BorderColor = SystemColors.Window;
            this.ultraComboProjectName.DisplayLayout.Override.GroupByRowAppearance = appearance117;
            appearance118.TextHAlignAsString = "Left";
            this.ultraComboProjectName.DisplayLayout.Override.HeaderAppearance = appearance118;
            this.ultraComboProjectName.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.ultraComboProjectName.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance119.BackColor = SystemColors.Window;
            appearance119.BorderColor = Color.Silver;
            this.ultraComboProjectName.DisplayLayout.Override.RowAppearance = appearance119;
            this.ultraComboProjectName.DisplayLayout.Override.RowFilterAction = Infragistics.Win.UltraWinGrid.RowFilterAction.HideFilteredOutRows;
            this.ultraComboProjectName.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance120.BackColor = SystemColors.ControlLight;
            this.ultraComboProjectName.DisplayLayout.Override.TemplateAddRowAppearance = appearance120;
            this.ultraComboProjectName.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.ultraComboProjectName.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ultraComboProjectName.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.ultraComboProjectName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Default;
            this.ultraComboProjectName.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ultraComboProjectName.Location = new Point(367, 62);
            this.ultraComboProjectName.Name = "ultraComboProjectName";
            this.ultraComboProjectName.Size = new Size(120, 22);
            this.ultraComboProjectName.TabIndex = 7;
            this.ultraComboProjectName.TextChanged += new EventHandler(this.ultraComboProjectName_TextChanged);
            this.ultraComboProjectName.KeyDown += new KeyEventHandler(this.ultraComboProjectName_KeyDown);
            // 
            // ckDate
            // 
            this.ckDate.AutoSize = true;
            this.ckDate.Checked = true;
            this.ckDate.CheckState = CheckState.Checked;
            this.ckDate.Location = new Point(5, 39);
            this.ckDate.Name = "ckDate";
            this.ckDate.Size = new Size(49, 17);
            this.ckDate.TabIndex = 1;
            this.ckDate.Text = "Date";
            this.ckDate.UseVisualStyleBackColor = true;
            this.ckDate.CheckedChanged += new EventHandler(this.ckDate_CheckedChanged);
            // 
            // btnBrowseMethod
            // 
            this.btnBrowseMethod.Enabled = false;
            this.btnBrowseMethod.Location = new Point(238, 112);
            this.btnBrowseMethod.Name = "btnBrowseMethod";
            this.btnBrowseMethod.Size = new Size(27, 21);
            this.btnBrowseMethod.TabIndex = 6;
            this.btnBrowseMethod.Text = "...";
            this.btnBrowseMethod.UseVisualStyleBackColor = true;
            this.btnBrowseMethod.Visible = false;
            this.btnBrowseMethod.Click += new EventHandler(this.btnBrowseMethod_Click);
            // 
            // ckPolarity
            // 
            this.ckPolarity.AutoSize = true;
            this.ckPolarity.Checked = true;
            this.ckPolarity.CheckState = CheckState.Checked;
            this.ckPolarity.Location = new Point(5, 89);
            this.ckPolarity.Name = "ckPolarity";
            this.ckPolarity.Size = new Size(60, 17);
            this.ckPolarity.TabIndex = 10;
            this.ckPolarity.Text = "Polarity";
            this.ckPolarity.UseVisualStyleBackColor = true;
            this.ckPolarity.CheckedChanged += new EventHandler(this.ckPolarity_CheckedChanged);
            // 
            // cmbPolarity
            // 
            this.cmbPolarity.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbPolarity.FormattingEnabled = true;
            this.cmbPolarity.Location = new Point(117, 87);
            this.cmbPolarity.Name = "cmbPolarity";
            this.cmbPolarity.Size = new Size(120, 21);
            this.cmbPolarity.TabIndex = 11;
            this.cmbPolarity.KeyDown += new KeyEventHandler(this.cmbPolarity_KeyDown);
            // 
            // dtpToDate
            // 
            this.dtpToDate.CustomFormat = "MM/dd/yyyy";
            this.dtpToDate.Format = DateTimePickerFormat.Custom;
            this.dtpToDate.Location = new Point(271, 37);
            this.dtpToDate.Name = "dtpToDate";
            this.dtpToDate.Size = new Size(128, 20);
            this.dtpToDate.TabIndex = 3;
            this.dtpToDate.Value = new DateTime(2010, 6, 4, 10, 26, 0, 0);
            this.dtpToDate.ValueChanged += new EventHandler(this.dtpToDate_ValueChanged);
            this.dtpToDate.KeyDown += new KeyEventHandler(this.dtpDate_KeyDown);
            // 
            // lblFromDate
            // 
            this.lblFromDate.AutoSize = true;
            this.lblFromDate.BackColor = Color.Transparent;
            this.lblFromDate.Location = new Point(79, 40);
            this.lblFromDate.Name = "lblFromDate";
            this.lblFromDate.Size = new Size(30, 13);
            this.lblFromDate.TabIndex = 36;
            this.lblFromDate.Text = "From";
            // 
            // ckProjectName
            // 
            this.ckProjectName.AutoSize = true;
            this.ckProjectName.Checked = true;
            this.ckProjectName.CheckState = CheckState.Checked;
            this.ckProjectName.Location = new Point(271, 62);
            this.ckProjectName.Name = "ckProjectName";
            this.ckProjectName.Size = new Size(90, 17);
            this.ckProjectName.TabIndex = 6;
            this.ckProjectName.Text = "Project Name";
            this.ckProjectName.UseVisualStyleBackColor = true;
            this.ckProjectName.CheckedChanged += new EventHandler(this.ckProjectName_CheckedChanged);
            // 
            // ultraComboMethod
            // 
            this.ultraComboMethod.CharacterCasing = CharacterCasing.Normal;
            appearance121.BackColor = SystemColors.Window;
            appearance121.BorderColor = SystemColors.InactiveCaption;
            this.ultraComboMethod.DisplayLayout.Appearance = appearance121;
            this.ultraComboMethod.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridBand3.ColHeadersVisible = false;
            this.ultraComboMethod.DisplayLayout.BandsSerializer.Add(ultraGridBand3);
            this.ultraComboMethod.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraComboMethod.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance122.BackColor = SystemColors.ActiveBorder;
            appearance122.BackColor2 = SystemColors.ControlDark;
            appearance122.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance122.BorderColor = SystemColors.Window;
            this.ultraComboMethod.DisplayLayout.GroupByBox.Appearance = appearance122;
            appearance123.ForeColor = SystemColors.GrayText;
            this.ultraComboMethod.DisplayLayout.GroupByBox.BandLabelAppearance = appearance123;
            this.ultraComboMethod.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance124.BackColor = SystemColors.ControlLightLight;
            appearance124.BackColor2 = SystemColors.Control;
            appearance124.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance124.ForeColor = SystemColors.GrayText;
            this.ultraComboMethod.DisplayLayout.GroupByBox.PromptAppearance = appearance124;
            this.ultraComboMethod.DisplayLayout.MaxColScrollRegions = 1;
            this.ultraComboMethod.DisplayLayout.MaxRowScrollRegions = 1;
            appearance125.BackColor = SystemColors.Window;
            appearance125.ForeColor = SystemColors.ControlText;
            this.ultraComboMethod.DisplayLayout.Override.ActiveCellAppearance = appearance125;
            appearance126.BackColor = SystemColors.Highlight;
            appearance126.ForeColor = SystemColors.HighlightText;
            this.ultraComboMethod.DisplayLayout.Override.ActiveRowAppearance = appearance126;
            this.ultraComboMethod.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            this.ultraComboMethod.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            this.ultraComboMethod.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.None;
            this.ultraComboMethod.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
            appearance127.BackColor = SystemColors.Window;
            this.ultraComboMethod.DisplayLayout.Override.CardAreaAppearance = appearance127;
            appearance128.BorderColor = Color.Silver;
            appearance128.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.ultraComboMethod.DisplayLayout.Override.CellAppearance = appearance128;
            this.ultraComboMethod.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.ultraComboMethod.DisplayLayout.Override.CellPadding = 0;
            this.ultraComboMethod.DisplayLayout.Override.FilterEvaluationTrigger = Infragistics.Win.UltraWinGrid.FilterEvaluationTrigger.OnCellValueChange;
            appearance129.BackColor = SystemColors.Control;
            appearance129.BackColor2 = SystemColors.ControlDark;
            appearance129.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance129.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance129.BorderColor = SystemColors.Window;
            this.ultraComboMethod.DisplayLayout.Override.GroupByRowAppearance = appearance129;
            appearance130.TextHAlignAsString = "Left";
            this.ultraComboMethod.DisplayLayout.Override.HeaderAppearance = appearance130;
            this.ultraComboMethod.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.ultraComboMethod.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance131.BackColor = SystemColors.Window;
            appearance131.BorderColor = Color.Silver;
            this.ultraComboMethod.DisplayLayout.Override.RowAppearance = appearance131;
            this.ultraComboMethod.DisplayLayout.Override.RowFilterAction = Infragistics.Win.UltraWinGrid.RowFilterAction.HideFilteredOutRows;
            this.ultraComboMethod.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance132.BackColor = SystemColors.ControlLight;
            this.ultraComboMethod.DisplayLayout.Override.TemplateAddRowAppearance = appearance132;
            this.ultraComboMethod.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.ultraComboMethod.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ultraComboMethod.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.ultraComboMethod.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Default;
            this.ultraComboMethod.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ultraComboMethod.Location = new Point(117, 112);
            this.ultraComboMethod.Name = "ultraComboMethod";
            this.ultraComboMethod.Size = new Size(120, 22);
            this.ultraComboMethod.TabIndex = 9;
            this.ultraComboMethod.TextChanged += new EventHandler(this.ultraComboMethod_TextChanged);
            this.ultraComboMethod.KeyDown += new KeyEventHandler(this.ultraComboMethod_KeyDown);
            // 
            // ckGroupName
            // 
            this.ckGroupName.AutoSize = true;
            this.ckGroupName.Checked = true;
            this.ckGroupName.CheckState = CheckState.Checked;
            this.ckGroupName.Location = new Point(5, 64);
            this.ckGroupName.Name = "ckGroupName";
            this.ckGroupName.Size = new Size(86, 17);
            this.ckGroupName.TabIndex = 4;
            this.ckGroupName.Text = "Group Name";
            this.ckGroupName.UseVisualStyleBackColor = true;
            this.ckGroupName.CheckedChanged += new EventHandler(this.ckGroupName_CheckedChanged);
            // 
            // dtpFromDate
            // 
            this.dtpFromDate.CustomFormat = "MM/dd/yyyy";
            this.dtpFromDate.Format = DateTimePickerFormat.Custom;
            this.dtpFromDate.Location = new Point(117, 37);
            this.dtpFromDate.Name = "dtpFromDate";
            this.dtpFromDate.Size = new Size(120, 20);
            this.dtpFromDate.TabIndex = 2;
            this.dtpFromDate.ValueChanged += new EventHandler(this.dtpFromDate_ValueChanged);
            this.dtpFromDate.KeyDown += new KeyEventHandler(this.dtpDate_KeyDown);
            // 
            // lblToDate
            // 
            this.lblToDate.AutoSize = true;
            this.lblToDate.BackColor = Color.Transparent;
            this.lblToDate.Location = new Point(243, 40);
            this.lblToDate.Name = "lblToDate";
            this.lblToDate.Size = new Size(20, 13);
            this.lblToDate.TabIndex = 38;
            this.lblToDate.Text = "To";
            // 
            // ckMethod
            // 
            this.ckMethod.AutoSize = true;
            this.ckMethod.Checked = true;
            this.ckMethod.CheckState = CheckState.Checked;
            this.ckMethod.Location = new Point(5, 114);
            this.ckMethod.Name = "ckMethod";
            this.ckMethod.Size = new Size(62, 17);
            this.ckMethod.TabIndex = 8;
            this.ckMethod.Text = "Method";
            this.ckMethod.UseVisualStyleBackColor = true;
            this.ckMethod.CheckedChanged += new EventHandler(this.ckMethod_CheckedChanged);
            // 
            // ultraComboGroupName
            // 
            this.ultraComboGroupName.CharacterCasing = CharacterCasing.Normal;
            appearance133.BackColor = SystemColors.Window;
            appearance133.BorderColor = SystemColors.InactiveCaption;
            this.ultraComboGroupName.DisplayLayout.Appearance = appearance133;
            this.ultraComboGroupName.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridBand4.ColHeadersVisible = false;
            this.ultraComboGroupName.DisplayLayout.BandsSerializer.Add(ultraGridBand4);
            this.ultraComboGroupName.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraComboGroupName.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance134.BackColor = SystemColors.ActiveBorder;
            appearance134.BackColor2 = SystemColors.ControlDark;
            appearance134.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance134.BorderColor = SystemColors.Window;
            this.ultraComboGroupName.DisplayLayout.GroupByBox.Appearance = appearance134;
            appearance135.ForeColor = SystemColors.GrayText;
            this.ultraComboGroupName.DisplayLayout.GroupByBox.BandLabelAppearance = appearance135;
            this.ultraComboGroupName.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance136.BackColor = SystemColors.ControlLightLight;
            appearance136.BackColor2 = SystemColors.Control;
            appearance136.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance136.ForeColor = SystemColors.GrayText;
            this.ultraComboGroupName.DisplayLayout.GroupByBox.PromptAppearance = appearance136;
            this.ultraComboGroupName.DisplayLayout.MaxColScrollRegions = 1;
            this.ultraComboGroupName.DisplayLayout.MaxRowScrollRegions = 1;
            appearance137.BackColor = SystemColors.Window;
            appearance137.ForeColor = SystemColors.ControlText;
            this.ultraComboGroupName.DisplayLayout.Override.ActiveCellAppearance = appearance137;
            appearance138.BackColor = SystemColors.Highlight;
            appearance138.ForeColor = SystemColors.HighlightText;
            this.ultraComboGroupName.DisplayLayout.Override.ActiveRowAppearance = appearance138;
            this.ultraComboGroupName.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            this.ultraComboGroupName.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            this.ultraComboGroupName.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.None;
            this.ultraComboGroupName.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
            appearance139.BackColor = SystemColors.Window;
            this.ultraComboGroupName.DisplayLayout.Override.CardAreaAppearance = appearance139;
            appearance140.BorderColor = Color.Silver;
            appearance140.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.ultraComboGroupName.DisplayLayout.Override.CellAppearance = appearance140;
            this.ultraComboGroupName.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.ultraComboGroupName.DisplayLayout.Override.CellPadding = 0;
            this.ultraComboGroupName.DisplayLayout.Override.FilterEvaluationTrigger = Infragistics.Win.UltraWinGrid.FilterEvaluationTrigger.OnCellValueChange;
            appearance141.BackColor = SystemColors.Control;
            appearance141.BackColor2 = SystemColors.ControlDark;
            appearance141.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance141.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance141.BorderColor = SystemColors.Window;
            this.ultraComboGroupName.DisplayLayout.Override.GroupByRowAppearance = appearance141;
            appearance142.TextHAlignAsString = "Left";
            this.ultraComboGroupName.DisplayLayout.Override.HeaderAppearance = appearance142;
            this.ultraComboGroupName.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.ultraComboGroupName.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance143.BackColor = SystemColors.Window;
            appearance143.BorderColor = Color.Silver;
            this.ultraComboGroupName.DisplayLayout.Override.RowAppearance = appearance143;
            this.ultraComboGroupName.DisplayLayout.Override.RowFilterAction = Infragistics.Win.UltraWinGrid.RowFilterAction.HideFilteredOutRows;
            this.ultraComboGroupName.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance144.BackColor = SystemColors.ControlLight;
            this.ultraComboGroupName.DisplayLayout.Override.TemplateAddRowAppearance = appearance144;
            this.ultraComboGroupName.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.ultraComboGroupName.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ultraComboGroupName.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.ultraComboGroupName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Default;
            this.ultraComboGroupName.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ultraComboGroupName.Location = new Point(117, 62);
            this.ultraComboGroupName.Name = "ultraComboGroupName";
            this.ultraComboGroupName.Size = new Size(120, 22);
            this.ultraComboGroupName.TabIndex = 5;
            this.ultraComboGroupName.TextChanged += new EventHandler(this.ultraComboGroupName_TextChanged);
            this.ultraComboGroupName.KeyDown += new KeyEventHandler(this.ultraComboGroupName_KeyDown);
            // 
            // grpSearchCompounds
            // 
            this.grpSearchCompounds.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.grpSearchCompounds.BackColor = Color.Transparent;
            this.grpSearchCompounds.Controls.Add(this.ultraGridSearchColumns);
            this.grpSearchCompounds.Controls.Add(this.lblSearch);
            this.grpSearchCompounds.Controls.Add(this.lblIn);
            this.grpSearchCompounds.Controls.Add(this.txtSearchText);
            this.grpSearchCompounds.Controls.Add(this.chlstSearchColumns);
            this.grpSearchCompounds.Controls.Add(this.ckMatchExactWord);
            this.grpSearchCompounds.Location = new Point(606, 4);
            this.grpSearchCompounds.Name = "grpSearchCompounds";
            this.grpSearchCompounds.Size = new Size(482, 226);
            this.grpSearchCompounds.TabIndex = 1;
            this.grpSearchCompounds.TabStop = false;
            this.grpSearchCompounds.Text = "Search Compounds";
            // 
            // ultraGridSearchColumns
            // 
            this.ultraGridSearchColumns.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            appearance145.BackColor = Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            appearance145.BackColor2 = Color.Gray;
            this.ultraGridSearchColumns.DisplayLayout.Appearance = appearance145;
            this.ultraGridSearchColumns.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            this.ultraGridSearchColumns.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraGridSearchColumns.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.WithinBand;
            this.ultraGridSearchColumns.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ultraGridSearchColumns.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ultraGridSearchColumns.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.CellSelect;
            this.ultraGridSearchColumns.DisplayLayout.Override.ColumnSizingArea = Infragistics.Win.UltraWinGrid.ColumnSizingArea.EntireColumn;
            this.ultraGridSearchColumns.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.ultraGridSearchColumns.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.ultraGridSearchColumns.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            this.ultraGridSearchColumns.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            this.ultraGridSearchColumns.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            this.ultraGridSearchColumns.Location = new Point(261, 42);
            this.ultraGridSearchColumns.Name = "ultraGridSearchColumns";
            this.ultraGridSearchColumns.Size = new Size(204, 150);
            this.ultraGridSearchColumns.TabIndex = 2;
            this.ultraGridSearchColumns.CellChange += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.ultraGridSearchColumns_CellChange);
            this.ultraGridSearchColumns.KeyDown += new KeyEventHandler(this.ultraGridSearchColumns_KeyDown);
            this.ultraGridSearchColumns.KeyPress += new KeyPressEventHandler(this.ultraGridSearchColumns_KeyPress);
            this.ultraGridSearchColumns.MouseClick += new MouseEventHandler(this.ultraGridSearchColumns_MouseClick);
            // 
            // lblSearch
            // 
            this.lblSearch.AutoSize = true;
            this.lblSearch.BackColor = Color.Transparent;
            this.lblSearch.Location = new Point(75, 19);
            this.lblSearch.Name = "lblSearch";
            this.lblSearch.Size = new Size(65, 13);
            this.lblSearch.TabIndex = 50;
            this.lblSearch.Text = "Search Text";
            // 
            // lblIn
            // 
            this.lblIn.AutoSize = true;
            this.lblIn.BackColor = Color.Transparent;
            this.lblIn.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblIn.Location = new Point(234, 116);
            this.lblIn.Name = "lblIn";
            this.lblIn.Size = new Size(21, 16);
            this.lblIn.TabIndex = 48;
            this.lblIn.Text = "IN";
            // 
            // txtSearchText
            // 
            this.txtSearchText.Location = new Point(23, 42);
            this.txtSearchText.Name = "txtSearchText";
            this.txtSearchText.Size = new Size(205, 150);
            this.txtSearchText.TabIndex = 0;
            this.txtSearchText.Text = "";
            this.txtSearchText.KeyDown += new KeyEventHandler(this.txtSearchText_KeyDown);
            this.txtSearchText.KeyPress += new KeyPressEventHandler(this.txtSearchText_KeyPress);
            // 
            // chlstSearchColumns
            // 
            this.chlstSearchColumns.FormattingEnabled = true;
            this.chlstSearchColumns.Items.AddRange(new object[] {
            OPTCMPINFO_COMPOUND_NAME,
            OPTCMPINFO_FORMULA,
            OPTCMPINFO_MASS,
            "MolecularWeight",
            "GroupName",
            "CASNumber",
            "MethodName",
            OPTCMPINFO_PRECURSORION,
            OPTCMPINFO_PRODUCTION,
            "ChemSpider",
            "IUPAC Name",
            "AgilentID"});
            this.chlstSearchColumns.Location = new Point(177, 43);
            this.chlstSearchColumns.Name = "chlstSearchColumns";
            this.chlstSearchColumns.Size = new Size(205, 154);
            this.chlstSearchColumns.TabIndex = 47;
            this.chlstSearchColumns.Visible = false;
            // 
            // ckMatchExactWord
            // 
            this.ckMatchExactWord.AutoSize = true;
            this.ckMatchExactWord.Location = new Point(23, 198);
            this.ckMatchExactWord.Name = "ckMatchExactWord";
            this.ckMatchExactWord.Size = new Size(181, 17);
            this.ckMatchExactWord.TabIndex = 1;
            this.ckMatchExactWord.Text = "Match entire word for each string";
            this.ckMatchExactWord.UseVisualStyleBackColor = true;
            // 
            // btnRefresh
            // 
            this.btnRefresh.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnRefresh.Location = new Point(223, 8);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new Size(107, 21);
            this.btnRefresh.TabIndex = 7;
            this.btnRefresh.Text = "Search/Filter";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new EventHandler(this.btnRefresh_Click);
            // 
            // grpRefreshRecords
            // 
            this.grpRefreshRecords.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.grpRefreshRecords.BackColor = Color.Transparent;
            this.grpRefreshRecords.Controls.Add(this.groupBox2);
            this.grpRefreshRecords.Controls.Add(this.groupBox1);
            this.grpRefreshRecords.Controls.Add(this.lblAnd);
            this.grpRefreshRecords.Controls.Add(this.groupBox3);
            this.grpRefreshRecords.Location = new Point(4, -2);
            this.grpRefreshRecords.Name = "grpRefreshRecords";
            this.grpRefreshRecords.Size = new Size(1083, 105);
            this.grpRefreshRecords.TabIndex = 2;
            this.grpRefreshRecords.TabStop = false;
            // 
            // rdoSelectTopNUseResponseFactor
            // 
            this.rdoSelectTopNUseResponseFactor.AutoSize = true;
            this.rdoSelectTopNUseResponseFactor.Location = new Point(14, 39);
            this.rdoSelectTopNUseResponseFactor.Name = "rdoSelectTopNUseResponseFactor";
            this.rdoSelectTopNUseResponseFactor.Size = new Size(106, 17);
            this.rdoSelectTopNUseResponseFactor.TabIndex = 4;
            this.rdoSelectTopNUseResponseFactor.Text = "Response Factor";
            this.rdoSelectTopNUseResponseFactor.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.rdoSelectSecondaryTransitions);
            this.groupBox2.Controls.Add(this.btnSelectNTransitions);
            this.groupBox2.Controls.Add(this.rdoSelectPrimaryTransitions);
            this.groupBox2.Controls.Add(this.rdoSelectTopNTransitions);
            this.groupBox2.Controls.Add(this.txtTopNTransitions);
            this.groupBox2.Location = new Point(15, 17);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(548, 82);
            this.groupBox2.TabIndex = 53;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Select Transitions";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(160, 21);
            this.label2.Name = "label2";
            this.label2.Size = new Size(90, 13);
            this.label2.TabIndex = 56;
            this.label2.Text = "ranked transitions";
            // 
            // rdoSelectSecondaryTransitions
            // 
            this.rdoSelectSecondaryTransitions.AutoSize = true;
            this.rdoSelectSecondaryTransitions.Location = new Point(22, 56);
            this.rdoSelectSecondaryTransitions.Name = "rdoSelectSecondaryTransitions";
            this.rdoSelectSecondaryTransitions.Size = new Size(126, 17);
            this.rdoSelectSecondaryTransitions.TabIndex = 55;
            this.rdoSelectSecondaryTransitions.TabStop = true;
            this.rdoSelectSecondaryTransitions.Text = "Secondary transitions";
            this.rdoSelectSecondaryTransitions.UseVisualStyleBackColor = true;
            // 
            // btnSelectNTransitions
            // 
            this.btnSelectNTransitions.Location = new Point(343, 35);
            this.btnSelectNTransitions.Name = "btnSelectNTransitions";
            this.btnSelectNTransitions.Size = new Size(134, 21);
            this.btnSelectNTransitions.TabIndex = 5;
            this.btnSelectNTransitions.Text = "Select Transitions";
            this.btnSelectNTransitions.UseVisualStyleBackColor = true;
            this.btnSelectNTransitions.Click += new EventHandler(this.btnSelectTransitions_Click);
            // 
            // rdoSelectPrimaryTransitions
            // 
            this.rdoSelectPrimaryTransitions.AutoSize = true;
            this.rdoSelectPrimaryTransitions.Location = new Point(22, 37);
            this.rdoSelectPrimaryTransitions.Name = "rdoSelectPrimaryTransitions";
            this.rdoSelectPrimaryTransitions.Size = new Size(109, 17);
            this.rdoSelectPrimaryTransitions.TabIndex = 54;
            this.rdoSelectPrimaryTransitions.TabStop = true;
            this.rdoSelectPrimaryTransitions.Text = "Primary transitions";
            this.rdoSelectPrimaryTransitions.UseVisualStyleBackColor = true;
            // 
            // rdoSelectTopNTransitions
            // 
            this.rdoSelectTopNTransitions.AutoSize = true;
            this.rdoSelectTopNTransitions.Location = new Point(22, 19);
            this.rdoSelectTopNTransitions.Name = "rdoSelectTopNTransitions";
            this.rdoSelectTopNTransitions.Size = new Size(76, 17);
            this.rdoSelectTopNTransitions.TabIndex = 52;
            this.rdoSelectTopNTransitions.TabStop = true;
            this.rdoSelectTopNTransitions.Text = "Select top ";
            this.rdoSelectTopNTransitions.UseVisualStyleBackColor = true;
            // 
            // txtTopNTransitions
            // 
            this.txtTopNTransitions.Location = new Point(114, 16);
            this.txtTopNTransitions.Name = "txtTopNTransitions";
            this.txtTopNTransitions.Size = new Size(40, 20);
            this.txtTopNTransitions.TabIndex = 2;
            this.txtTopNTransitions.Text = "1";
            this.txtTopNTransitions.TextChanged += new EventHandler(this.txtTopNTransitions_TextChanged);
            this.txtTopNTransitions.KeyPress += new KeyPressEventHandler(this.txtTopNTransitions_KeyPress);
            // 
            // rdoSelectTopNUseAbundance
            // 
            this.rdoSelectTopNUseAbundance.AutoSize = true;
            this.rdoSelectTopNUseAbundance.Checked = true;
            this.rdoSelectTopNUseAbundance.Location = new Point(14, 19);
            this.rdoSelectTopNUseAbundance.Name = "rdoSelectTopNUseAbundance";
            this.rdoSelectTopNUseAbundance.Size = new Size(80, 17);
            this.rdoSelectTopNUseAbundance.TabIndex = 3;
            this.rdoSelectTopNUseAbundance.TabStop = true;
            this.rdoSelectTopNUseAbundance.Text = OPTCMPINFO_ABUNDANCE;
            this.rdoSelectTopNUseAbundance.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.btnSetPrimariesAndTrigger);
            this.groupBox1.Controls.Add(this.txtSetTopNAsPrimary);
            this.groupBox1.Location = new Point(602, 17);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(302, 82);
            this.groupBox1.TabIndex = 52;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Set primary and trigger flags";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(127, 28);
            this.label3.Name = "label3";
            this.label3.Size = new Size(140, 13);
            this.label3.TabIndex = 60;
            this.label3.Text = "ranked transitions as primary";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(26, 27);
            this.label1.Name = "label1";
            this.label1.Size = new Size(41, 13);
            this.label1.TabIndex = 59;
            this.label1.Text = "Set top";
            // 
            // btnSetPrimariesAndTrigger
            // 
            this.btnSetPrimariesAndTrigger.Location = new Point(29, 51);
            this.btnSetPrimariesAndTrigger.Name = "btnSetPrimariesAndTrigger";
            this.btnSetPrimariesAndTrigger.Size = new Size(190, 21);
            this.btnSetPrimariesAndTrigger.TabIndex = 58;
            this.btnSetPrimariesAndTrigger.Text = "Set Primaries and Trigger";
            this.btnSetPrimariesAndTrigger.UseVisualStyleBackColor = true;
            this.btnSetPrimariesAndTrigger.Click += new EventHandler(this.btnSetPrimariesAndTrigger_Click);
            // 
            // txtSetTopNAsPrimary
            // 
            this.txtSetTopNAsPrimary.Location = new Point(73, 25);
            this.txtSetTopNAsPrimary.Name = "txtSetTopNAsPrimary";
            this.txtSetTopNAsPrimary.Size = new Size(36, 20);
            this.txtSetTopNAsPrimary.TabIndex = 55;
            this.txtSetTopNAsPrimary.Text = "2";
            this.txtSetTopNAsPrimary.TextChanged += new EventHandler(this.txtSetTopNAsPrimary_TextChanged);
            // 
            // lblAnd
            // 
            this.lblAnd.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.lblAnd.AutoSize = true;
            this.lblAnd.BackColor = Color.Transparent;
            this.lblAnd.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblAnd.Location = new Point(569, 126);
            this.lblAnd.Name = "lblAnd";
            this.lblAnd.Size = new Size(37, 16);
            this.lblAnd.TabIndex = 49;
            this.lblAnd.Text = "AND";
            // 
            // grpCompoundInformation
            // 
            this.grpCompoundInformation.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.grpCompoundInformation.BackColor = Color.Transparent;
            this.grpCompoundInformation.Controls.Add(this.btnSave);
            this.grpCompoundInformation.Controls.Add(this.btbCloseTab1);
            this.grpCompoundInformation.Controls.Add(this.btnImport);
            this.grpCompoundInformation.Controls.Add(this.label6);
            this.grpCompoundInformation.Controls.Add(this.ultraGridSummaryView);
            this.grpCompoundInformation.Controls.Add(this.lblCurrentDatabasePath);
            this.grpCompoundInformation.Controls.Add(this.btnAddToImportList);
            this.grpCompoundInformation.Controls.Add(this.ckSummaryView);
            this.grpCompoundInformation.Controls.Add(this.ultraGrid);
            this.grpCompoundInformation.Location = new Point(4, 99);
            this.grpCompoundInformation.Name = "grpCompoundInformation";
            this.grpCompoundInformation.Size = new Size(1083, 287);
            this.grpCompoundInformation.TabIndex = 3;
            this.grpCompoundInformation.TabStop = false;
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnSave.Location = new Point(750, 253);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(107, 28);
            this.btnSave.TabIndex = 54;
            this.btnSave.TabStop = false;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Visible = false;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.btnSave.EnabledChanged += new EventHandler(this.btnSave_EnabledChanged);
            // 
            // btbCloseTab1
            // 
            this.btbCloseTab1.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btbCloseTab1.Location = new Point(972, 253);
            this.btbCloseTab1.Name = "btbCloseTab1";
            this.btbCloseTab1.Size = new Size(107, 28);
            this.btbCloseTab1.TabIndex = 3;
            this.btbCloseTab1.Text = "Close";
            this.btbCloseTab1.UseVisualStyleBackColor = true;
            this.btbCloseTab1.Click += new EventHandler(this.btbCloseTab1_Click);
            // 
            // btnImport
            // 
            this.btnImport.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnImport.Location = new Point(863, 253);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new Size(107, 28);
            this.btnImport.TabIndex = 2;
            this.btnImport.Text = "Import";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new EventHandler(this.btnImport_Click);
            // 
            // label6
            // 
            this.label6.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.label6.AutoSize = true;
            this.label6.BackColor = Color.Transparent;
            this.label6.Location = new Point(6, 264);
            this.label6.Name = "label6";
            this.label6.Size = new Size(96, 13);
            this.label6.TabIndex = 51;
            this.label6.Text = "Current Database :";
            // 
            // ultraGridSummaryView
            // 
            this.ultraGridSummaryView.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            appearance146.BackColor = Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            appearance146.BackColor2 = Color.Gray;
            this.ultraGridSummaryView.DisplayLayout.Appearance = appearance146;
            this.ultraGridSummaryView.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraGridSummaryView.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.WithinBand;
            this.ultraGridSummaryView.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ultraGridSummaryView.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ultraGridSummaryView.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.CellSelect;
            this.ultraGridSummaryView.DisplayLayout.Override.ColumnSizingArea = Infragistics.Win.UltraWinGrid.ColumnSizingArea.EntireColumn;
            this.ultraGridSummaryView.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.ultraGridSummaryView.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.ultraGridSummaryView.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            this.ultraGridSummaryView.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            this.ultraGridSummaryView.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            this.ultraGridSummaryView.Location = new Point(16, 14);
            this.ultraGridSummaryView.Name = "ultraGridSummaryView";
            this.ultraGridSummaryView.Size = new Size(1071, 204);
            this.ultraGridSummaryView.TabIndex = 1;
            this.ultraGridSummaryView.CellChange += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.ultraGridSummaryView_CellChange);
            this.ultraGridSummaryView.AfterSortChange += new Infragistics.Win.UltraWinGrid.BandEventHandler(this.ultraGridSummaryView_AfterSortChange);
            this.ultraGridSummaryView.BeforeColPosChanged += new Infragistics.Win.UltraWinGrid.BeforeColPosChangedEventHandler(this.ultraGridSummaryView_BeforeColPosChanged);
            this.ultraGridSummaryView.AfterColPosChanged += new Infragistics.Win.UltraWinGrid.AfterColPosChangedEventHandler(this.ultraGridSummaryView_AfterColPosChanged);
            this.ultraGridSummaryView.MouseEnterElement += new Infragistics.Win.UIElementEventHandler(this.ultraGridSummaryView_MouseEnterElement);
            this.ultraGridSummaryView.KeyDown += new KeyEventHandler(this.ultraGridSummaryView_KeyDown);
            this.ultraGridSummaryView.MouseDown += new MouseEventHandler(this.ultraGridSummaryView_MouseDown);
            // 
            // lblCurrentDatabasePath
            // 
            this.lblCurrentDatabasePath.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.lblCurrentDatabasePath.BackColor = Color.Transparent;
            this.lblCurrentDatabasePath.Location = new Point(103, 259);
            this.lblCurrentDatabasePath.Name = "lblCurrentDatabasePath";
            this.lblCurrentDatabasePath.Size = new Size(528, 25);
            this.lblCurrentDatabasePath.TabIndex = 10;
            this.lblCurrentDatabasePath.Text = "Optimizer Database Not Found";
            this.lblCurrentDatabasePath.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // btnAddToImportList
            // 
            this.btnAddToImportList.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnAddToImportList.Location = new Point(637, 253);
            this.btnAddToImportList.Name = "btnAddToImportList";
            this.btnAddToImportList.Size = new Size(107, 28);
            this.btnAddToImportList.TabIndex = 6;
            this.btnAddToImportList.Text = "Add to Import List";
            this.btnAddToImportList.UseVisualStyleBackColor = true;
            this.btnAddToImportList.Click += new EventHandler(this.btnAddToImportList_Click);
            // 
            // ckSummaryView
            // 
            this.ckSummaryView.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.ckSummaryView.AutoSize = true;
            this.ckSummaryView.BackColor = Color.Transparent;
            this.ckSummaryView.Checked = true;
            this.ckSummaryView.CheckState = CheckState.Checked;
            this.ckSummaryView.Location = new Point(9, 105);
            this.ckSummaryView.Name = "ckSummaryView";
            this.ckSummaryView.Size = new Size(130, 17);
            this.ckSummaryView.TabIndex = 3;
            this.ckSummaryView.Text = "Show results summary";
            this.ckSummaryView.UseVisualStyleBackColor = false;
            this.ckSummaryView.Visible = false;
            this.ckSummaryView.CheckedChanged += new EventHandler(this.ckSummaryView_CheckedChanged);
            // 
            // ultraGrid
            // 
            this.ultraGrid.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            appearance147.BackColor = Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            appearance147.BackColor2 = Color.Gray;
            this.ultraGrid.DisplayLayout.Appearance = appearance147;
            this.ultraGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.WithinBand;
            this.ultraGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ultraGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ultraGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.CellSelect;
            this.ultraGrid.DisplayLayout.Override.ColumnSizingArea = Infragistics.Win.UltraWinGrid.ColumnSizingArea.EntireColumn;
            this.ultraGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.ultraGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.ultraGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            this.ultraGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            this.ultraGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            this.ultraGrid.Location = new Point(6, 14);
            this.ultraGrid.Name = "ultraGrid";
            this.ultraGrid.Size = new Size(1071, 204);
            this.ultraGrid.TabIndex = 0;
            this.ultraGrid.AfterCellActivate += new EventHandler(this.ultraGrid_AfterCellActivate);
            this.ultraGrid.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.ultraGrid_AfterCellUpdate);
            this.ultraGrid.CellChange += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.ultraGrid_CellChange);
            this.ultraGrid.BeforeCellListDropDown += new Infragistics.Win.UltraWinGrid.CancelableCellEventHandler(this.ultraGrid_BeforeCellListDropDown);
            this.ultraGrid.BeforeCellDeactivate += new CancelEventHandler(this.ultraGrid_BeforeCellDeactivate);
            this.ultraGrid.BeforeCellUpdate += new Infragistics.Win.UltraWinGrid.BeforeCellUpdateEventHandler(this.ultraGrid_BeforeCellUpdate);
            this.ultraGrid.BeforeRowsDeleted += new Infragistics.Win.UltraWinGrid.BeforeRowsDeletedEventHandler(this.ultraGrid_BeforeRowsDeleted);
            this.ultraGrid.Error += new Infragistics.Win.UltraWinGrid.ErrorEventHandler(this.ultraGrid_Error);
            this.ultraGrid.CellDataError += new Infragistics.Win.UltraWinGrid.CellDataErrorEventHandler(this.ultraGrid_CellDataError);
            this.ultraGrid.DoubleClickCell += new Infragistics.Win.UltraWinGrid.DoubleClickCellEventHandler(this.ultraGrid_DoubleClickCell);
            this.ultraGrid.AfterSortChange += new Infragistics.Win.UltraWinGrid.BandEventHandler(this.ultraGrid_AfterSortChange);
            this.ultraGrid.KeyDown += new KeyEventHandler(this.ultraGrid_KeyDown);
            this.ultraGrid.KeyPress += new KeyPressEventHandler(this.ultraGrid_KeyPress);
            this.ultraGrid.KeyUp += new KeyEventHandler(this.ultraGrid_KeyUp);
            this.ultraGrid.MouseDown += new MouseEventHandler(this.ultraGrid_MouseDown);
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.grpImportList);
            this.ultraTabPageControl2.Location = new Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new Size(1094, 634);
            // 
            // grpImportList
            // 
            this.grpImportList.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.grpImportList.BackColor = Color.Transparent;
            this.grpImportList.Controls.Add(this.btnCloseTab2);
            this.grpImportList.Controls.Add(this.btnRemoveRowsFromImportList);
            this.grpImportList.Controls.Add(this.ultraGridImportList);
            this.grpImportList.Controls.Add(this.btnImportFrImportListTable);
            this.grpImportList.Location = new Point(4, -4);
            this.grpImportList.Name = "grpImportList";
            this.grpImportList.Size = new Size(1084, 527);
            this.grpImportList.TabIndex = 4;
            this.grpImportList.TabStop = false;
            // 
            // btnCloseTab2
            // 
            this.btnCloseTab2.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnCloseTab2.Location = new Point(973, 493);
            this.btnCloseTab2.Name = "btnCloseTab2";
            this.btnCloseTab2.Size = new Size(107, 28);
            this.btnCloseTab2.TabIndex = 2;
            this.btnCloseTab2.Text = "Close";
            this.btnCloseTab2.UseVisualStyleBackColor = true;
            this.btnCloseTab2.Click += new EventHandler(this.btnCloseTab2_Click);
            // 
            // btnRemoveRowsFromImportList
            // 
            this.btnRemoveRowsFromImportList.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnRemoveRowsFromImportList.Location = new Point(755, 493);
            this.btnRemoveRowsFromImportList.Name = "btnRemoveRowsFromImportList";
            this.btnRemoveRowsFromImportList.Size = new Size(107, 28);
            this.btnRemoveRowsFromImportList.TabIndex = 9;
            this.btnRemoveRowsFromImportList.TabStop = false;
            this.btnRemoveRowsFromImportList.Text = "Remove";
            this.btnRemoveRowsFromImportList.UseVisualStyleBackColor = true;
            this.btnRemoveRowsFromImportList.Visible = false;
            this.btnRemoveRowsFromImportList.Click += new EventHandler(this.btnRemoveRowsFromImportList_Click);
            // 
            // ultraGridImportList
            // 
            this.ultraGridImportList.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            appearance148.BackColor = Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            appearance148.BackColor2 = Color.Gray;
            this.ultraGridImportList.DisplayLayout.Appearance = appearance148;
            this.ultraGridImportList.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraGridImportList.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.WithinBand;
            this.ultraGridImportList.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ultraGridImportList.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ultraGridImportList.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.CellSelect;
            this.ultraGridImportList.DisplayLayout.Override.ColumnSizingArea = Infragistics.Win.UltraWinGrid.ColumnSizingArea.EntireColumn;
            this.ultraGridImportList.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.ultraGridImportList.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.ultraGridImportList.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            this.ultraGridImportList.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            this.ultraGridImportList.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            this.ultraGridImportList.Location = new Point(6, 19);
            this.ultraGridImportList.Name = "ultraGridImportList";
            this.ultraGridImportList.Size = new Size(1072, 470);
            this.ultraGridImportList.TabIndex = 3;
            this.ultraGridImportList.AfterSortChange += new Infragistics.Win.UltraWinGrid.BandEventHandler(this.ultraGridImportList_AfterSortChange);
            this.ultraGridImportList.AfterColPosChanged += new Infragistics.Win.UltraWinGrid.AfterColPosChangedEventHandler(this.ultraGridImportList_AfterColPosChanged);
            this.ultraGridImportList.KeyDown += new KeyEventHandler(this.ultraGridImportList_KeyDown);
            // 
            // btnImportFrImportListTable
            // 
            this.btnImportFrImportListTable.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnImportFrImportListTable.Location = new Point(864, 493);
            this.btnImportFrImportListTable.Name = "btnImportFrImportListTable";
            this.btnImportFrImportListTable.Size = new Size(107, 28);
            this.btnImportFrImportListTable.TabIndex = 1;
            this.btnImportFrImportListTable.Text = "Import";
            this.btnImportFrImportListTable.UseVisualStyleBackColor = true;
            this.btnImportFrImportListTable.Click += new EventHandler(this.btnImportFrImportListTable_Click);
            // 
            // lblColumns
            // 
            this.lblColumns.AutoSize = true;
            this.lblColumns.BackColor = Color.Transparent;
            this.lblColumns.Location = new Point(335, 19);
            this.lblColumns.Name = "lblColumns";
            this.lblColumns.Size = new Size(47, 13);
            this.lblColumns.TabIndex = 49;
            this.lblColumns.Text = "Columns";
            // 
            // ultraTabControl1
            // 
            this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl2);
            this.ultraTabControl1.Dock = DockStyle.Fill;
            this.ultraTabControl1.Location = new Point(0, 0);
            this.ultraTabControl1.Name = "ultraTabControl1";
            this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTabControl1.Size = new Size(1098, 660);
            this.ultraTabControl1.TabIndex = 48;
            ultraTab1.Key = TAB_SEARCHFILTER_KEY;
            ultraTab1.TabPage = this.ultraTabPageControl1;
            ultraTab1.Text = "Search/Filter";
            ultraTab2.Key = TAB_IMPORTLIST_KEY;
            ultraTab2.TabPage = this.ultraTabPageControl2;
            ultraTab2.Text = "Import List";
            this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2});
            this.ultraTabSharedControlsPage1.Location = new Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new Size(1094, 634);
            // 
            // contextmenuGrid
            // 
            this.contextmenuGrid.Name = "contextmenuGridRow";
            this.contextmenuGrid.Size = new Size(61, 4);
            this.contextmenuGrid.Opening += new CancelEventHandler(this.contextmenuGrid_Opening);
            // 
            // CompoundsBrowserUI_Fill_Panel
            // 
            this.CompoundsBrowserUI_Fill_Panel.Controls.Add(this.ultraTabControl1);
            this.CompoundsBrowserUI_Fill_Panel.Cursor = Cursors.Default;
            this.CompoundsBrowserUI_Fill_Panel.Dock = DockStyle.Fill;
            this.CompoundsBrowserUI_Fill_Panel.Location = new Point(0, 31);
            this.CompoundsBrowserUI_Fill_Panel.Name = "CompoundsBrowserUI_Fill_Panel";
            this.CompoundsBrowserUI_Fill_Panel.Size = new Size(1098, 660);
            this.CompoundsBrowserUI_Fill_Panel.TabIndex = 7;
            // 
            // _CompoundsBrowserUI_Toolbars_Dock_Area_Left
            // 
            this._CompoundsBrowserUI_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CompoundsBrowserUI_Toolbars_Dock_Area_Left.BackColor = SystemColors.Control;
            this._CompoundsBrowserUI_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._CompoundsBrowserUI_Toolbars_Dock_Area_Left.ForeColor = SystemColors.ControlText;
            this._CompoundsBrowserUI_Toolbars_Dock_Area_Left.Location = new Point(0, 31);
            this._CompoundsBrowserUI_Toolbars_Dock_Area_Left.Name = "_CompoundsBrowserUI_Toolbars_Dock_Area_Left";
            this._CompoundsBrowserUI_Toolbars_Dock_Area_Left.Size = new Size(0, 660);
            this._CompoundsBrowserUI_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager;
            // 
            // ultraToolbarsManager
            // 
            this.ultraToolbarsManager.DesignerFlags = 1;
            this.ultraToolbarsManager.DockWithinContainer = this;
            this.ultraToolbarsManager.DockWithinContainerBaseType = typeof(Form);
            this.ultraToolbarsManager.ImageTransparentColor = Color.Magenta;
            this.ultraToolbarsManager.LockToolbars = true;
            ribbonGroup10.Caption = "ribbonGroup1";
            buttonTool49.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool50.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup10.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool49,
            buttonTool50});
            ribbonTab10.Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] {
            ribbonGroup10});
            this.ultraToolbarsManager.Ribbon.NonInheritedRibbonTabs.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonTab[] {
            ribbonTab10});
            this.ultraToolbarsManager.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.None;
            this.ultraToolbarsManager.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2003;
            ultraToolbarDatabase.DockedColumn = 0;
            ultraToolbarDatabase.DockedRow = 0;
            ultraToolbarDatabase.FloatingLocation = new Point(275, 196);
            ultraToolbarDatabase.FloatingSize = new Size(360, 47);
            ultraToolbarDatabase.IsStockToolbar = false;
            stateButtonTool10.InstanceProps.IsFirstInGroup = true;
            stateButtonTool10.ToolbarDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonToolbarDisplayStyle.Glyph;
            ultraToolbarDatabase.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool75,
            stateButtonTool10});
            ultraToolbarDatabase.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbarDatabase.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbarDatabase.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbarDatabase.Settings.AllowDockTop = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbarDatabase.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbarDatabase.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbarDatabase.Text = "ultraToolbarDatabase";
            this.ultraToolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbarDatabase});
            this.ultraToolbarsManager.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            this.ultraToolbarsManager.ToolbarSettings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            this.ultraToolbarsManager.ToolbarSettings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            this.ultraToolbarsManager.ToolbarSettings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            this.ultraToolbarsManager.ToolbarSettings.AllowDockTop = Infragistics.Win.DefaultableBoolean.False;
            this.ultraToolbarsManager.ToolbarSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            this.ultraToolbarsManager.ToolbarSettings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            this.ultraToolbarsManager.ToolbarSettings.FillEntireRow = Infragistics.Win.DefaultableBoolean.False;
            this.ultraToolbarsManager.ToolbarSettings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.Standard;
            buttonTool99.SharedProps.Caption = "Open Database";
            buttonTool99.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool100.SharedProps.Caption = "SaveAs Database";
            buttonTool100.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            stateButtonTool11.SharedProps.Caption = "Set Default Database";
            stateButtonTool11.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            stateButtonTool11.ToolbarDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonToolbarDisplayStyle.Glyph;
            this.ultraToolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool99,
            buttonTool100,
            stateButtonTool11});
            this.ultraToolbarsManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager_ToolClick);
            // 
            // _CompoundsBrowserUI_Toolbars_Dock_Area_Right
            // 
            this._CompoundsBrowserUI_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CompoundsBrowserUI_Toolbars_Dock_Area_Right.BackColor = SystemColors.Control;
            this._CompoundsBrowserUI_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._CompoundsBrowserUI_Toolbars_Dock_Area_Right.ForeColor = SystemColors.ControlText;
            this._CompoundsBrowserUI_Toolbars_Dock_Area_Right.Location = new Point(1098, 31);
            this._CompoundsBrowserUI_Toolbars_Dock_Area_Right.Name = "_CompoundsBrowserUI_Toolbars_Dock_Area_Right";
            this._CompoundsBrowserUI_Toolbars_Dock_Area_Right.Size = new Size(0, 660);
            this._CompoundsBrowserUI_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager;
            // 
            // _CompoundsBrowserUI_Toolbars_Dock_Area_Top
            // 
            this._CompoundsBrowserUI_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CompoundsBrowserUI_Toolbars_Dock_Area_Top.BackColor = SystemColors.Control;
            this._CompoundsBrowserUI_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._CompoundsBrowserUI_Toolbars_Dock_Area_Top.ForeColor = SystemColors.ControlText;
            this._CompoundsBrowserUI_Toolbars_Dock_Area_Top.Location = new Point(0, 0);
            this._CompoundsBrowserUI_Toolbars_Dock_Area_Top.Name = "_CompoundsBrowserUI_Toolbars_Dock_Area_Top";
            this._CompoundsBrowserUI_Toolbars_Dock_Area_Top.Size = new Size(1098, 31);
            this._CompoundsBrowserUI_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager;
            // 
            // _CompoundsBrowserUI_Toolbars_Dock_Area_Bottom
            // 
            this._CompoundsBrowserUI_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CompoundsBrowserUI_Toolbars_Dock_Area_Bottom.BackColor = SystemColors.Control;
            this._CompoundsBrowserUI_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._CompoundsBrowserUI_Toolbars_Dock_Area_Bottom.ForeColor = SystemColors.ControlText;
            this._CompoundsBrowserUI_Toolbars_Dock_Area_Bottom.Location = new Point(0, 691);
            this._CompoundsBrowserUI_Toolbars_Dock_Area_Bottom.Name = "_CompoundsBrowserUI_Toolbars_Dock_Area_Bottom";
            this._CompoundsBrowserUI_Toolbars_Dock_Area_Bottom.Size = new Size(1098, 0);
            this._CompoundsBrowserUI_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.rdoSelectTopNUseResponseFactor);
            this.groupBox3.Controls.Add(this.rdoSelectTopNUseAbundance);
            this.groupBox3.Location = new Point(918, 17);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(148, 82);
            this.groupBox3.TabIndex = 54;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Rank transitions by";
            // 
            // CompoundsBrowserUI
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1098, 691);
            this.Controls.Add(this.CompoundsBrowserUI_Fill_Panel);
            this.Controls.Add(this._CompoundsBrowserUI_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._CompoundsBrowserUI_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._CompoundsBrowserUI_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._CompoundsBrowserUI_Toolbars_Dock_Area_Bottom);
            this.Name = "CompoundsBrowserUI";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Database Browser";
            this.Load += new EventHandler(this.CompoundsBrowserUI_Load);
            this.SizeChanged += new EventHandler(this.CompoundsBrowserUI_SizeChanged);
            this.FormClosing += new FormClosingEventHandler(this.CompoundsBrowserUI_FormClosing);
            this.ultraTabPageControl1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.grpFilterCompounds.ResumeLayout(false);
            this.grpFilterCompounds.PerformLayout();
            this.panelFilters.ResumeLayout(false);
            this.panelFilters.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboModel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboProjectName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboMethod)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboGroupName)).EndInit();
            this.grpSearchCompounds.ResumeLayout(false);
            this.grpSearchCompounds.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridSearchColumns)).EndInit();
            this.grpRefreshRecords.ResumeLayout(false);
            this.grpRefreshRecords.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.grpCompoundInformation.ResumeLayout(false);
            this.grpCompoundInformation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridSummaryView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid)).EndInit();
            this.ultraTabPageControl2.ResumeLayout(false);
            this.grpImportList.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridImportList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
            this.ultraTabControl1.ResumeLayout(false);
            this.CompoundsBrowserUI_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
        }
    }
        #endregion
}
