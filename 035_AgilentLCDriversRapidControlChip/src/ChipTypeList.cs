/*
 * Shows the stored chip type definitions in a grid and lets the user import them from XML files,
 * export the selected ones to a file, or remove the selected ones. The constructor copies the
 * service's chip types into a private working copy, and the grid is bound to that copy. Import and
 * remove change only the working copy. OK copies it back into the service and saves it, while
 * Cancel hides the dialog without copying. The service is fetched from the configuration's service
 * provider on first use, and the button and context-menu handlers share the same import, export
 * and remove routines.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.DriverBase.DriverBaseBO;
using Agilent.LCDrivers.RapidControl.ChipCube.Resources;
using Infragistics.Win.UltraWinGrid;
using Agilent.LCDrivers.RapidControl.UIControls;
using Agilent.LCDrivers.ChipCube.BusinessObjects;

namespace Agilent.LCDrivers.RapidControl.ChipCube
{
    /// <summary>
    /// Dialog for viewing, importing, exporting and removing chip types.
    /// </summary>
    internal class ChipTypeList : CommonUIForm
    {
        /// <summary>
        /// Working copy edited by this dialog; it reaches the service only when OK is pressed.
        /// </summary>
        private readonly ChipTypeDefinitions m_chipDefinitions = new ChipTypeDefinitions();
        private readonly ChipCubeConfig m_config;
        /// <summary>
        /// Filled on first use by the ChipTypeDefinitionsService property, then reused.
        /// </summary>
        private IChipTypeDefinitionsService m_chipTypeDefinitionsService;
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.Misc.UltraButton ultraButtonOk;
        private Infragistics.Win.Misc.UltraButton ultraButtonCancel;
        public Infragistics.Win.UltraWinGrid.UltraGrid ChipUltraGrid;
        private Infragistics.Win.Misc.UltraButton ultraButtonExport;
        private Infragistics.Win.Misc.UltraButton ultraButtonImport;
        private Infragistics.Win.Misc.UltraButton ultraButtonRemove;
        private BindingSource bindingSource1;
        private BindingSource ChipTypeArrayBindingSource;
        private Infragistics.Win.Misc.UltraButton ultraButtonHelp;
        private HelpProvider helpProviderChipTypeListUI;
        private ContextMenu contextMenu;
        private MenuItem menuItemRemove;
        private MenuItem menuItem1;
        private MenuItem menuItemImport;
        private MenuItem menuItemExport;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChipTypeList"/> class.
        /// </summary>
        public ChipTypeList(ChipCubeConfig config)
        {
            InitializeComponent();
            InitHelp(helpProviderChipTypeListUI, "RC1200ChipCubeEnu.chm", "LC_ChipCube_Config_ConfigureChipTypes.htm");

            // Must be set before the service is first read on the next line, because the property
            // resolves the service through this configuration.
            m_config = config;

            // Copies the service's definitions so edits here leave the stored set alone until OK.
            m_chipDefinitions.CopyFrom((BusinessObject)ChipTypeDefinitionsService.ChipTypes);
            bindingSource1.DataSource = m_chipDefinitions;
            bindingSource1.DataMember = "ChipTypeArray";
            // Replaces the designer's binding to ChipTypeArrayBindingSource with a binding to the
            // working copy's ChipTypeArray list.
            ChipUltraGrid.DataSource = bindingSource1;
            ChipUltraGrid.AfterSelectChange += ChipUltraGrid_AfterSelectChange;

            //Making sure that CurrencyManager is refreshed whenever grid is refreshed
            ChipUltraGrid.SyncWithCurrencyManager = false;
            // Passing true tells bound controls that the list's shape changed too, so the grid
            // rebuilds its columns for the new data source.
            bindingSource1.ResetBindings(true);
            // Nothing is selected yet, so Remove and Export start disabled.
            UpdateEnableStates();
        }

        /// <summary>
        /// Resolves the service from m_config.ServiceProvider once and caches it; a null result is
        /// not cached, so the lookup is repeated on the next read.
        /// </summary>
        private IChipTypeDefinitionsService ChipTypeDefinitionsService
        {
            get
            {
                if (m_chipTypeDefinitionsService == null)
                {
                    // Get the chip type definitions service instance from the service provider of the configuration.
                    m_chipTypeDefinitionsService = (IChipTypeDefinitionsService)m_config.ServiceProvider.GetService(typeof(IChipTypeDefinitionsService));
                }
                return m_chipTypeDefinitionsService;
            }
        }
        /// <summary>
        /// Remove and Export, on both the buttons and the context menu, are enabled only while the
        /// active row maps to an item in the bound list.
        /// </summary>
        protected void UpdateEnableStates()
        {
            bool valid = false;
            if (ChipUltraGrid.ActiveRow != null)
            {
                // A ListIndex of -1 marks a grid row that stands for no item in the data list.
                valid = (ChipUltraGrid.ActiveRow.ListIndex != -1);
            }
            ultraButtonRemove.Enabled = valid;
            menuItemRemove.Enabled = valid;
            ultraButtonExport.Enabled = valid;
            menuItemExport.Enabled = valid;
        }

        /// <summary>
        /// Returns one definition per selected grid row, looked up in the working copy by the row's
        /// ChipId cell.
        /// </summary>
        private List<IChipTypeDefinition> GetSelectedChipTypes()
        {
            List<IChipTypeDefinition> selectedChips = new List<IChipTypeDefinition>();
            //Get the list of all the selected Chip Type from the grid
            foreach (UltraGridRow row in ChipUltraGrid.Selected.Rows)
            {
                selectedChips.Add(m_chipDefinitions.GetChipType((string) row.Cells["ChipId"].Value));
            }
            return selectedChips;
        }
        private void ImportChipType()
        {
            OpenFileDialog fileTreeView = new OpenFileDialog();

            //Calling the Open Dialog Box to show the Xml File list
            fileTreeView.Title = DriverResources.String_ImportChipTypeDialogTitle;
            fileTreeView.Filter = DriverResources.String_ChipFileOpenFilter;
            fileTreeView.Multiselect = true;
            fileTreeView.RestoreDirectory = true;

            // A canceled dialog skips the import, but the enable states are still refreshed below.
            if (fileTreeView.ShowDialog() == DialogResult.OK && fileTreeView.FileName != "")
            {
                ChipTypeDefinitions importChipDefinitions;
                List<ChipTypeDefinitionType> acceptedChipTypes;

                // Each file is read and imported on its own, so a bad file shows an error and the
                // remaining files are still processed.
                foreach (string fileName in fileTreeView.FileNames)
                {
                    try
                    {
                        importChipDefinitions = ChipTypeDefinitionsService.Deserialize(fileName);
                        acceptedChipTypes = new List<ChipTypeDefinitionType>();

                        // Example: the working copy holds A and B, and the file holds B and C. The
                        // user is asked about B; answering No leaves only C to pass to Import.
                        foreach (ChipTypeDefinitionType importChipType in importChipDefinitions.ChipTypeArray)
                        {
                            bool shouldSkip = false;

                            // Duplicate ChipType found
                            foreach (ChipTypeDefinitionType chipType in m_chipDefinitions.ChipTypeArray)
                            {
                                if (importChipType.ChipId == chipType.ChipId)
                                {
                                    string message = string.Format(DriverResources.string_ChipTypeAlreadyExist, importChipType.ChipId);
                                    // No is the default button, so pressing Enter skips the
                                    // duplicate.
                                    DialogResult result = MessageBox.Show(this, message, DriverResources.string_DuplicateChipType, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                                                          MessageBoxDefaultButton.Button2);

                                    // Yes keeps the duplicate and passes it on to Import; No
                                    // leaves it out.
                                    shouldSkip = (result == DialogResult.Yes) ? false : true;
                                    break;
                                }
                            }

                            if (!shouldSkip)
                                acceptedChipTypes.Add(importChipType);
                        }

                        // Called even when the accepted list is empty.
                        ChipTypeDefinitionsService.Import(m_chipDefinitions, acceptedChipTypes);
                    }
                    catch (InvalidOperationException ex)
                    {
                        // A schema validation failure arrives wrapped in an
                        // InvalidOperationException, so its inner message is shown because it is
                        // more specific. Other exception types are not caught here.
                        if (ex.InnerException != null && ex.InnerException is System.Xml.Schema.XmlSchemaValidationException)
                        {
                            MessageBox.Show(this, ex.InnerException.Message, DriverResources.string_ErrorInChipTypeXML, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            MessageBox.Show(this, ex.Message, DriverResources.string_ErrorInChipTypeXML, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
                // Reset bindings to refresh the grid view
                bindingSource1.DataSource = m_chipDefinitions;
                // False means only values changed, so the grid keeps its columns and reloads its
                // rows.
                bindingSource1.ResetBindings(false);
            }
            UpdateEnableStates();
        }

        private void ExportSelectedChipTypes()
        {
            // Export works on the selected rows only; with no selection it returns without opening
            // a dialog.
            if (ChipUltraGrid.Selected.Rows.Count == 0)
                return;

            List<IChipTypeDefinition> selectedChips = GetSelectedChipTypes();

            SaveFileDialog fileTreeView = new SaveFileDialog();
            //Calling the Save Dialog Box to choose the Xml File
            fileTreeView.Title = DriverResources.String_ExportChipTypeDialogTitle;
            fileTreeView.Filter = DriverResources.String_ChipFileOpenFilter;
            fileTreeView.RestoreDirectory = true;

            if (fileTreeView.ShowDialog() == DialogResult.OK && fileTreeView.FileName != "")
            {
                // Writes only the selected definitions to the chosen path; the working copy is not
                // changed.
                ChipTypeDefinitionsService.ExportXml(selectedChips, fileTreeView.FileName);
            }
            UpdateEnableStates();
        }

        private void RemoveChipType()
        {
            // Nothing is removed when no rows are selected.
            if (ChipUltraGrid.Selected.Rows.Count == 0)
                return;

            List<IChipTypeDefinition> selectedChips = GetSelectedChipTypes();

            if (selectedChips.Count > 0)
            {
                // One confirmation covers all the selected chips; any answer other than Yes
                // removes nothing.
                DialogResult result = MessageBox.Show(this, DriverResources.String_ConfirmRemove, DriverResources.String_ConfirmRemoveCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result != DialogResult.Yes)
                {
                    return;
                }

                foreach (IChipTypeDefinition chip in selectedChips)
                {
                    // Removes the instances returned by the lookup from the working list; the cast
                    // requires each definition to be a ChipTypeDefinitionType.
                    m_chipDefinitions.ChipTypeArray.Remove((ChipTypeDefinitionType)chip);
                }

                //refresh the grid too
                if (ChipUltraGrid.ActiveRow != null)
                {
                    // The index is captured before the refresh, because ActiveRow changes once the
                    // rows are rebuilt.
                    int row = ChipUltraGrid.ActiveRow.Index;
                    bindingSource1.ResetBindings(false);
                    // Moves the focus to the row above the removed one. Example: active index 3
                    // activates row 2 if it still exists; index 0 activates nothing.
                    if (row > 0 && row - 1 < ChipUltraGrid.Rows.Count)
                        ChipUltraGrid.Rows[row - 1].Activate();

                    // Raises the form's Validated event so that listeners see the changed list.
                    OnValidated(new EventArgs());
                    UpdateEnableStates();
                }
            }
        }

        #region Private Methods

        /// <summary>
        /// These settings override the designer's values: sorting is by a single column, and a
        /// click selects the whole row. Extended selection lets the user pick several rows for
        /// Export and Remove.
        /// </summary>
        private void ChipUltraGrid_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {
            // Set headerClickAction
            e.Layout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;

            e.Layout.Override.CellClickAction = CellClickAction.RowSelect;

            // Set SelectTypeRow
            e.Layout.Bands[0].Override.SelectTypeRow = SelectType.Extended;

            // Set AutoFitStyle
            e.Layout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
        }
        #endregion //Private Methods

        /// <summary>
        /// Only ChipId and ChipName stay visible and size to their visible rows; all other bound
        /// columns are hidden.
        /// </summary>
        private void ChipTypeList_Load(object sender, EventArgs e)
        {
            //Hide all the columns other than Chip Id and Name
            foreach (UltraGridColumn column in ChipUltraGrid.DisplayLayout.Bands[0].Columns)
            {
                if (column.Key == "ChipId" || column.Key == "ChipName")
                    column.AutoSizeMode = ColumnAutoSizeMode.VisibleRows;
                else
                    column.Hidden = true;
            }

            ChipUltraGrid.DisplayLayout.Bands[0].Columns["ChipId"].Header.Caption = DriverResources.String_ChipType;
            ChipUltraGrid.DisplayLayout.Bands[0].Columns["ChipName"].Header.Caption = DriverResources.String_ChipName;
            // Attaches the Remove, Import and Export menu to the whole form.
            ContextMenu = contextMenu;
        }

        private void ultraButtonHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        private void ultraButtonOk_Click(object sender, EventArgs e)
        {
            // Copies the working set back into the service's definitions before Save, so Save
            // writes the edited list.
            ChipTypeDefinitionsService.ChipTypes.CopyFrom(m_chipDefinitions);
            ChipTypeDefinitionsService.Save();
            ChipUltraGrid.Update();
            // The form is hidden rather than closed, so this handler does not dispose it.
            Hide();
        }

        private void ultraButtonCancel_Click(object sender, EventArgs e)
        {
            // Hides the form without copying the working set back, so the service's chip types
            // keep their earlier values.
            Hide();
        }

        private void ultraButtonImport_Click(object sender, EventArgs e)
        {
            ImportChipType();
        }

        private void ultraButtonExport_Click(object sender, EventArgs e)
        {
            ExportSelectedChipTypes();
        }

        private void ultraButtonRemove_Click(object sender, EventArgs e)
        {
            RemoveChipType();
        }

        private void menuItemRemove_Click(object sender, EventArgs e)
        {
            RemoveChipType();
        }

        private void menuItemImport_Click(object sender, EventArgs e)
        {
            ImportChipType();
        }

        private void menuItemExport_Click(object sender, EventArgs e)
        {
            ExportSelectedChipTypes();
        }

        private void ChipUltraGrid_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {
            // Re-checks whether the active row still maps to a list item after each selection
            // change.
            UpdateEnableStates();
        }


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit Dispose call, not during
            // finalization.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChipTypeList));
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("ChipTypeArray", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ChipId");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ChipName");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("TypeOfUse");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("AnalyticalColumn");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("EnrichmentColumn");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InnerValvePositionsSpecified");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("OuterValvePositionsSpecified");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InnerValvePositions");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("OuterValvePositions");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn10 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SupportsCarryOverReduction");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1_ = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ChipTypeName");
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("InnerValvePositions", 0);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2_ = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Position");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3_ = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand3 = new Infragistics.Win.UltraWinGrid.UltraGridBand("OuterValvePositions", 0);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4_ = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Position");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5_ = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            ultraButtonOk = new Infragistics.Win.Misc.UltraButton();
            ultraButtonCancel = new Infragistics.Win.Misc.UltraButton();
            ChipUltraGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            ChipTypeArrayBindingSource = new BindingSource(components);
            bindingSource1 = new BindingSource(components);
            ultraButtonExport = new Infragistics.Win.Misc.UltraButton();
            ultraButtonImport = new Infragistics.Win.Misc.UltraButton();
            ultraButtonRemove = new Infragistics.Win.Misc.UltraButton();
            ultraButtonHelp = new Infragistics.Win.Misc.UltraButton();
            helpProviderChipTypeListUI = new HelpProvider();
            this.contextMenu = new System.Windows.Forms.ContextMenu();
            this.menuItemRemove = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItemImport = new System.Windows.Forms.MenuItem();
            this.menuItemExport = new System.Windows.Forms.MenuItem();
            ((System.ComponentModel.ISupportInitialize)(ChipUltraGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ChipTypeArrayBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraButtonOk
            // 
            resources.ApplyResources(ultraButtonOk, "ultraButtonOk");
            helpProviderChipTypeListUI.SetHelpKeyword(this.ultraButtonOk, resources.GetString("ultraButtonOk.HelpKeyword"));
            helpProviderChipTypeListUI.SetHelpNavigator(this.ultraButtonOk, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraButtonOk.HelpNavigator"))));
            this.ultraButtonOk.Name = "ultraButtonOk";
            helpProviderChipTypeListUI.SetShowHelp(this.ultraButtonOk, ((bool)(resources.GetObject("ultraButtonOk.ShowHelp"))));
            this.ultraButtonOk.Click += new System.EventHandler(this.ultraButtonOk_Click);
            // 
            // ultraButtonCancel
            // 
            resources.ApplyResources(this.ultraButtonCancel, "ultraButtonCancel");
            helpProviderChipTypeListUI.SetHelpKeyword(this.ultraButtonCancel, resources.GetString("ultraButtonCancel.HelpKeyword"));
            helpProviderChipTypeListUI.SetHelpNavigator(this.ultraButtonCancel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraButtonCancel.HelpNavigator"))));
            this.ultraButtonCancel.Name = "ultraButtonCancel";
            helpProviderChipTypeListUI.SetShowHelp(this.ultraButtonCancel, ((bool)(resources.GetObject("ultraButtonCancel.ShowHelp"))));
            this.ultraButtonCancel.Click += new System.EventHandler(this.ultraButtonCancel_Click);
            // 
            // ChipUltraGrid
            // 
            resources.ApplyResources(this.ChipUltraGrid, "ChipUltraGrid");
            this.ChipUltraGrid.DataSource = this.ChipTypeArrayBindingSource;
            appearance2.BackColor = System.Drawing.SystemColors.Window;
            appearance2.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.ChipUltraGrid.DisplayLayout.Appearance = appearance2;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn2.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn2.Header.Caption = resources.GetString("resource.Caption");
            ultraGridColumn2.Header.VisiblePosition = 2;
            ultraGridColumn2.Width = 300;
            ultraGridColumn3.Header.VisiblePosition = 3;
            ultraGridColumn4.Header.VisiblePosition = 4;
            ultraGridColumn5.Header.VisiblePosition = 5;
            ultraGridColumn6.Header.VisiblePosition = 6;
            ultraGridColumn7.Header.VisiblePosition = 7;
            ultraGridColumn8.Header.VisiblePosition = 8;
            ultraGridColumn9.Header.VisiblePosition = 10;
            ultraGridColumn10.Header.VisiblePosition = 9;
            ultraGridColumn1_.Header.Caption = resources.GetString("resource.Caption1");
            ultraGridColumn1_.Header.VisiblePosition = 1;
            ultraGridColumn1_.Width = 125;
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
            ultraGridColumn1_});
            ultraGridBand1.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.Yes;
            ultraGridBand1.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.True;
            ultraGridBand1.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            ultraGridBand1.Override.ColumnAutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.None;
            ultraGridBand1.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            ultraGridColumn2_.Header.VisiblePosition = 0;
            ultraGridColumn3_.Header.VisiblePosition = 1;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn2_,
            ultraGridColumn3_});
            ultraGridColumn4_.Header.VisiblePosition = 0;
            ultraGridColumn5_.Header.VisiblePosition = 1;
            ultraGridBand3.Columns.AddRange(new object[] {
            ultraGridColumn4_,
            ultraGridColumn5_});
            this.ChipUltraGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.ChipUltraGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            this.ChipUltraGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand3);
            this.ChipUltraGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ChipUltraGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.ChipUltraGrid.DisplayLayout.EmptyRowSettings.Style = Infragistics.Win.UltraWinGrid.EmptyRowStyle.ExtendFirstCell;
            appearance4.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance4.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance4.BorderColor = System.Drawing.SystemColors.Window;
            this.ChipUltraGrid.DisplayLayout.GroupByBox.Appearance = appearance4;
            appearance5.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ChipUltraGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance5;
            this.ChipUltraGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded4;
            appearance6.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance6.BackColor2 = System.Drawing.SystemColors.Control;
            appearance6.BackGradientStyle = Infragistics.Win.GradientStyle.VerticalBump;
            appearance6.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ChipUltraGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance6;
            this.ChipUltraGrid.DisplayLayout.GroupByBox.Style = Infragistics.Win.UltraWinGrid.GroupByBoxStyle.Compact;
            this.ChipUltraGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.ChipUltraGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            appearance7.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ChipUltraGrid.DisplayLayout.Override.ActiveCellAppearance = appearance7;
            appearance8.BackColor = System.Drawing.SystemColors.Highlight;
            appearance8.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ChipUltraGrid.DisplayLayout.Override.ActiveRowAppearance = appearance8;
            this.ChipUltraGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ChipUltraGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance9.BackColor = System.Drawing.SystemColors.Window;
            this.ChipUltraGrid.DisplayLayout.Override.CardAreaAppearance = appearance9;
            appearance10.BorderColor = System.Drawing.Color.Silver;
            appearance10.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.ChipUltraGrid.DisplayLayout.Override.CellAppearance = appearance10;
            this.ChipUltraGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.ChipUltraGrid.DisplayLayout.Override.CellPadding = 0;
            appearance11.BackColor = System.Drawing.SystemColors.Control;
            appearance11.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance11.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance11.BackGradientStyle = Infragistics.Win.GradientStyle.VerticalBump;
            appearance11.BorderColor = System.Drawing.SystemColors.Window;
            this.ChipUltraGrid.DisplayLayout.Override.GroupByRowAppearance = appearance11;
            resources.ApplyResources(appearance12, "appearance10");
            this.ChipUltraGrid.DisplayLayout.Override.HeaderAppearance = appearance12;
            this.ChipUltraGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.ChipUltraGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance13.BackColor = System.Drawing.SystemColors.Window;
            appearance13.BorderColor = System.Drawing.Color.Silver;
            this.ChipUltraGrid.DisplayLayout.Override.RowAppearance = appearance13;
            this.ChipUltraGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.ChipUltraGrid.DisplayLayout.Override.SupportDataErrorInfo = Infragistics.Win.UltraWinGrid.SupportDataErrorInfo.RowsAndCells;
            appearance14.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ChipUltraGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance14;
            this.ChipUltraGrid.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.Solid;
            this.ChipUltraGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.ChipUltraGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ChipUltraGrid.DisplayLayout.UseFixedHeaders = true;
            this.ChipUltraGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            helpProviderChipTypeListUI.SetHelpKeyword(this.ChipUltraGrid, resources.GetString("ChipUltraGrid.HelpKeyword"));
            helpProviderChipTypeListUI.SetHelpNavigator(this.ChipUltraGrid, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ChipUltraGrid.HelpNavigator"))));
            this.ChipUltraGrid.Name = "ChipUltraGrid";
            helpProviderChipTypeListUI.SetShowHelp(this.ChipUltraGrid, ((bool)(resources.GetObject("ChipUltraGrid.ShowHelp"))));
            this.ChipUltraGrid.UpdateMode = Infragistics.Win.UltraWinGrid.UpdateMode.OnCellChangeOrLostFocus;
            this.ChipUltraGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.ChipUltraGrid_InitializeLayout);
            this.ChipUltraGrid.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.ChipUltraGrid_AfterSelectChange);
            // 
            // ChipTypeArrayBindingSource
            // 
            this.ChipTypeArrayBindingSource.DataMember = "ChipTypeArray";
            this.ChipTypeArrayBindingSource.DataSource = this.bindingSource1;
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(Agilent.LCDrivers.ChipCube.BusinessObjects.ChipTypeDefinitions);
            // 
            // ultraButtonExport
            // 
            resources.ApplyResources(this.ultraButtonExport, "ultraButtonExport");
            this.ultraButtonExport.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            helpProviderChipTypeListUI.SetHelpKeyword(this.ultraButtonExport, resources.GetString("ultraButtonExport.HelpKeyword"));
            helpProviderChipTypeListUI.SetHelpNavigator(this.ultraButtonExport, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraButtonExport.HelpNavigator"))));
            this.ultraButtonExport.Name = "ultraButtonExport";
            helpProviderChipTypeListUI.SetShowHelp(this.ultraButtonExport, ((bool)(resources.GetObject("ultraButtonExport.ShowHelp"))));
            this.ultraButtonExport.Click += new System.EventHandler(this.ultraButtonExport_Click);
            // 
            // ultraButtonImport
            // 
            resources.ApplyResources(this.ultraButtonImport, "ultraButtonImport");
            this.ultraButtonImport.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            helpProviderChipTypeListUI.SetHelpKeyword(this.ultraButtonImport, resources.GetString("ultraButtonImport.HelpKeyword"));
            helpProviderChipTypeListUI.SetHelpNavigator(this.ultraButtonImport, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraButtonImport.HelpNavigator"))));
            this.ultraButtonImport.Name = "ultraButtonImport";
            helpProviderChipTypeListUI.SetShowHelp(this.ultraButtonImport, ((bool)(resources.GetObject("ultraButtonImport.ShowHelp"))));
            this.ultraButtonImport.Click += new System.EventHandler(this.ultraButtonImport_Click);
            // 
            // ultraButtonRemove
            // 
            resources.ApplyResources(this.ultraButtonRemove, "ultraButtonRemove");
            this.ultraButtonRemove.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            helpProviderChipTypeListUI.SetHelpKeyword(this.ultraButtonRemove, resources.GetString("ultraButtonRemove.HelpKeyword"));
            helpProviderChipTypeListUI.SetHelpNavigator(this.ultraButtonRemove, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraButtonRemove.HelpNavigator"))));
            this.ultraButtonRemove.Name = "ultraButtonRemove";
            helpProviderChipTypeListUI.SetShowHelp(this.ultraButtonRemove, ((bool)(resources.GetObject("ultraButtonRemove.ShowHelp"))));
            this.ultraButtonRemove.Click += new System.EventHandler(this.ultraButtonRemove_Click);
            // 
            // ultraButtonHelp
            // 
            resources.ApplyResources(this.ultraButtonHelp, "ultraButtonHelp");
            helpProviderChipTypeListUI.SetHelpKeyword(this.ultraButtonHelp, resources.GetString("ultraButtonHelp.HelpKeyword"));
            helpProviderChipTypeListUI.SetHelpNavigator(this.ultraButtonHelp, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ultraButtonHelp.HelpNavigator"))));
            this.ultraButtonHelp.Name = "ultraButtonHelp";
            helpProviderChipTypeListUI.SetShowHelp(this.ultraButtonHelp, ((bool)(resources.GetObject("ultraButtonHelp.ShowHelp"))));
            this.ultraButtonHelp.Click += new System.EventHandler(this.ultraButtonHelp_Click);
            // 
            // helpProviderChipTypeListUI
            // 
            resources.ApplyResources(this.helpProviderChipTypeListUI, "helpProviderChipTypeListUI");
            // 
            // contextMenu
            // 
            this.contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemRemove,
            this.menuItem1,
            this.menuItemImport,
            this.menuItemExport});
            // 
            // menuItemRemove
            // 
            this.menuItemRemove.Index = 0;
            resources.ApplyResources(this.menuItemRemove, "menuItemRemove");
            this.menuItemRemove.Click += new System.EventHandler(this.menuItemRemove_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 1;
            resources.ApplyResources(this.menuItem1, "menuItem1");
            // 
            // menuItemImport
            // 
            this.menuItemImport.Index = 2;
            resources.ApplyResources(this.menuItemImport, "menuItemImport");
            this.menuItemImport.Click += new System.EventHandler(this.menuItemImport_Click);
            // 
            // menuItemExport
            // 
            this.menuItemExport.Index = 3;
            resources.ApplyResources(this.menuItemExport, "menuItemExport");
            this.menuItemExport.Click += new System.EventHandler(this.menuItemExport_Click);
            // 
            // ChipTypeList
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ultraButtonHelp);
            this.Controls.Add(this.ultraButtonExport);
            this.Controls.Add(this.ultraButtonImport);
            this.Controls.Add(this.ultraButtonRemove);
            this.Controls.Add(this.ultraButtonCancel);
            this.Controls.Add(this.ultraButtonOk);
            this.Controls.Add(this.ChipUltraGrid);
            helpProviderChipTypeListUI.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            helpProviderChipTypeListUI.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.MinimizeBox = false;
            this.Name = "ChipTypeList";
            helpProviderChipTypeListUI.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ChipTypeList_Load);
            ((System.ComponentModel.ISupportInitialize)(ChipUltraGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(ChipTypeArrayBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
