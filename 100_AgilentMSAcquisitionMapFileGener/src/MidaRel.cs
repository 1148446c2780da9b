/*
 * A Windows Forms editor that builds one tabbed grid per mapping supported by the chosen study
 * type, all backed by a shared DataSet. The constructor loads the mapping configuration, reads two
 * registry homes, builds the designer controls, fills the study type list and seeds a table from
 * display labels to internal column names. ChangeStudyType resets the DataSet, tabs and file name,
 * then calls AddMappingColumnsToDS before CreateUltraGrids, which binds each new grid to the
 * DataSet table with the same name as its mapping. It then recreates the lookup drop-downs,
 * filling some of them according to the study type, and restores the example import folder from a
 * settings XML file. ApplyStyleOrSettings gives each runtime-created grid a fixed look and
 * behaviour, with localized values taken from the form's resources.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Excel = Microsoft.Office.Interop.Excel;
using Infragistics.Win.Misc;
using Infragistics.Win;
using Agilent.MassSpectrometry.LCMSAcquisition;
using Microsoft.Win32;
using System.Xml;

using TraceMe = Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe;



namespace Agilent.MSAcquisition.MapFileGenerator
{
	public partial class MidaRel : System.Windows.Forms.Form
	{
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
		private System.Windows.Forms.Panel Form1_Fill_Panel;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _Form1_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _Form1_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _Form1_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _Form1_Toolbars_Dock_Area_Bottom;

		/// <summary>
		/// Shared data behind every grid; ChangeStudyType clears all its tables, and each grid
		/// binds to the table named after its mapping.
		/// </summary>
		MapDS m_MapDS = new MapDS();
		/// <summary>
		/// The drop-downs below are recreated on every study type change, so any earlier instance
		/// stops being referenced by these fields.
		/// </summary>
		Infragistics.Win.UltraWinGrid.UltraDropDown m_MapCategoryDropDown;
		Infragistics.Win.UltraWinGrid.UltraDropDown m_FieldTypeDropDown;
		Infragistics.Win.UltraWinGrid.UltraDropDown m_InputColumnDropDown;
		Infragistics.Win.UltraWinGrid.UltraDropDown m_WorksheetDropDown;
		Infragistics.Win.UltraWinGrid.UltraDropDown m_MapValues;
		Infragistics.Win.UltraWinGrid.UltraDropDown m_SystemColDropDown;
		Infragistics.Win.UltraWinGrid.UltraDropDown m_CustomColDropDown;
		Infragistics.Win.UltraWinGrid.UltraDropDown m_StudyColDropDown;
		Infragistics.Win.UltraWinGrid.UltraDropDown m_MSColDropDown;
		private System.Windows.Forms.Panel panelBottom;
		private System.Windows.Forms.Panel panelTop;
		/// <summary>
		/// Reset to empty on every study type change, when the title bar shows the default name
		/// again.
		/// </summary>
		private string m_MapFile;
		private string[] m_SelectedWorksheets;
		private string[] m_InputColumns;
		/// <summary>
		/// Read from the registry value "Home" under the acquisition key when the form is
		/// constructed.
		/// </summary>
		private string m_PicardHome;
		private bool m_IsDirty;
		/// <summary>
		/// Supplies the StudyTypes and AvailableMappings lists that CreateUltraGrids searches by
		/// name.
		/// </summary>
		private MapConfigRW m_MapConfigRW;
		/// <summary>
		/// Chooses which supported mappings get tabs in CreateUltraGrids and which data the
		/// drop-downs receive in ChangeStudyType.
		/// </summary>
		private string m_CurrentStudyType;
		private string m_CurrentMapType;
		/// <summary>
		/// Keys are display labels and values are internal column names, filled once in the
		/// constructor.
		/// </summary>
		Dictionary<string, string> mapColMapping = new Dictionary<string, string>();
		/// <summary>
		/// Keyed by mapping name and replaced with a new dictionary on each CreateUltraGrids call.
		/// </summary>
		Dictionary<string, Infragistics.Win.UltraWinGrid.UltraGrid> m_MappingGrids;
		/// <summary>
		/// Holds an entry only for mappings whose SupportSections is true, so a lookup by mapping
		/// name can find nothing for the other tabs.
		/// </summary>
		Dictionary<string, UserControl> m_WorksheetSelection;
		/// <summary>
		/// Base folder for the default "worklist_import" folder and the appstore settings file used
		/// in ChangeStudyType.
		/// </summary>
		string m_CustomerHome;


		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;
		private Infragistics.Win.Misc.UltraButton browseExampleFile;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtExImportPath;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor cboExImportFile;
		private System.Windows.Forms.Label label2;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem cutToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
		private Infragistics.Win.UltraWinTabControl.UltraTabControl gridsTabControl;
		private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;

		/// <summary>
		/// Any exception during setup is traced and rethrown, so the form is not created; the exit
		/// trace is written either way.
		/// </summary>
		public MidaRel()
		{

            TraceMe.Entry(1,"MidaRel::MidaRel()");

            try
            {
                // Init runs before anything reads the configuration, since CreateUltraGrids later
                // depends on its lists.
                m_MapConfigRW = new MapConfigRW();
                m_MapConfigRW.Init();
                // Both registry values are read once here; if a lookup yields null, the later
                // Path.Combine calls in ChangeStudyType throw ArgumentNullException.
                m_PicardHome = DataProvider.GetValueFromRegistry(@"SOFTWARE\Agilent\MassHunter\Workstation\Acq", "Home");
                m_CustomerHome = DataProvider.GetValueFromRegistry(@"SOFTWARE\Agilent\MassHunter", "CustomerHome");
                InitializeComponent();
                // Runs after InitializeComponent so the form's controls already exist.
                FillStudyTypeCombo();

                // Dictionary.Add throws on a repeated key, so each label may appear only once.
                mapColMapping.Add("Sample Position", "SamplePosition");
                mapColMapping.Add("Compound Name", "CompoundName");
                mapColMapping.Add("Compound Group", "CompoundGroup");
                mapColMapping.Add("Compound Formula", "Formula");
                mapColMapping.Add("Compound Mass", "NominalMass");
                mapColMapping.Add("ISTD Flag", "ISTDFlag");
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1,"MidaRel",ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1,"MidaRel::MidaRel()");
            }
		}

		/// <summary>
		/// Rebuilds the whole editing surface for a study type name, which is also stored in
		/// m_CurrentStudyType before the grids are built.
		/// </summary>
		private void ChangeStudyType(string studyType)
		{

            try
            {
                TraceMe.Entry(3, "MidaRel::ChangeStudyType");
                // Tables and tabs are cleared first so nothing from the previous study type
                // survives the rebuild.
                m_MapDS.Tables.Clear();
                gridsTabControl.Tabs.Clear();
                m_CurrentStudyType = studyType;
                m_MapFile = string.Empty;
                // Runs before CreateUltraGrids, because each grid binds to a DataSet table looked
                // up by its mapping name.
                AddMappingColumnsToDS();
                CreateUltraGrids();
                // Resets the title to the default file name to match the cleared m_MapFile.
                UpdateTitleBar("MapFile1.xml");
                m_MapCategoryDropDown = new UltraDropDown();
                m_MapCategoryDropDown.DisplayLayout.Bands[0].ColHeadersVisible = false;

                m_FieldTypeDropDown = new UltraDropDown();
                m_FieldTypeDropDown.DisplayLayout.Bands[0].ColHeadersVisible = false;


                m_SystemColDropDown = new UltraDropDown();
                // The system, custom, study and MS column lists are filled for every study type,
                // unlike those set in the switch below.
                m_SystemColDropDown.DataSource = DataProvider.GetSystemColumns();
                m_SystemColDropDown.DisplayLayout.Bands[0].ColHeadersVisible = false;

                m_CustomColDropDown = new UltraDropDown();
                m_CustomColDropDown.DataSource = DataProvider.GetCustomColumns();
                m_CustomColDropDown.DisplayLayout.Bands[0].ColHeadersVisible = false;

                m_StudyColDropDown = new UltraDropDown();
                m_StudyColDropDown.DataSource = DataProvider.GetStudyColumns();
                m_StudyColDropDown.DisplayLayout.Bands[0].ColHeadersVisible = false;

                m_MSColDropDown = new UltraDropDown();
                m_MSColDropDown.DataSource = DataProvider.GetMassColumns();
                m_MSColDropDown.DisplayLayout.Bands[0].ColHeadersVisible = false;

                // The input column, worksheet and, for some study types, map value drop-downs are
                // left without a data source here.
                m_InputColumnDropDown = new UltraDropDown();
                m_InputColumnDropDown.DisplayLayout.Bands[0].ColHeadersVisible = false;

                m_WorksheetDropDown = new UltraDropDown();
                m_WorksheetDropDown.DisplayLayout.Bands[0].ColHeadersVisible = false;

                m_MapValues = new UltraDropDown();
                m_MapValues.DisplayLayout.Bands[0].ColHeadersVisible = false;


                // Worklist sets categories and field types; DDS also sets compound map values;
                // "Optimizer Automation" sets categories and map values but no field types; any
                // other name fills none of the three.
                switch (m_CurrentStudyType)
                {
                    case "Worklist":
                         
                        m_MapCategoryDropDown.DataSource = DataProvider.GetMapCategories(MapApplication.Worklist);
                        m_FieldTypeDropDown.DataSource = DataProvider.GetFieldTypes(MapApplication.Worklist);
                        break;

                    case "DDS":
                         
                        m_MapCategoryDropDown.DataSource = DataProvider.GetMapCategories(MapApplication.DDS);
                        m_FieldTypeDropDown.DataSource = DataProvider.GetFieldTypes(MapApplication.DDS);
                        m_MapValues.DataSource = DataProvider.GetCompoundMapValues(MapApplication.DDS);
                        break;
                    case "Optimizer Automation":

                        m_MapCategoryDropDown.DataSource = DataProvider.GetMapCategories(MapApplication.OptimizerAutomation);
                        m_MapValues.DataSource = DataProvider.GetCompoundMapValues(MapApplication.OptimizerAutomation);
                        break;
                } // End Switch

                // Fill in webb import folder stuff
                string webbImportFolder = Path.Combine(m_CustomerHome, "worklist_import");
                // A null XmlResolver stops Load from fetching external resources such as DTDs
                // referenced by the settings file.
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                // Settings live in "appstore\MapGenSettings.xml" under the customer home folder.
                string exportPath = Path.Combine(m_CustomerHome,@"appstore\MapGenSettings.xml");
                // Without the file, an in-memory document with an empty ExampleImportPath element
                // takes its place, so the lookup below still finds the node.
                if (File.Exists(exportPath))
                    doc.Load(exportPath);
                else
                    doc.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\"?><MapGenSettings><ExampleImportPath></ExampleImportPath></MapGenSettings>");

                XmlNode node = doc.SelectSingleNode("MapGenSettings/ExampleImportPath");
                // Falls back to the import folder when the stored path is empty or names a folder
                // that does not exist; for example, a saved folder that was deleted yields
                // CustomerHome\worklist_import.
                if (string.IsNullOrEmpty(node.InnerText))
                    txtExImportPath.Text = webbImportFolder;
                else
                {
                    if (!Directory.Exists(node.InnerText))
                        txtExImportPath.Text = webbImportFolder;
                    else
                        txtExImportPath.Text = node.InnerText;
                }
                // Clears the file combo text and selects its first entry; any exception from this
                // is ignored, so the study type change still completes.
                try
                {
                    cboExImportFile.Text = string.Empty;
                    cboExImportFile.SelectedIndex = 0;
                }
                catch
                {
                }
            }
            catch (Exception ex)
            {
                // Traced with the method name and rethrown; the finally block writes the exit
                // trace on both paths.
                TraceMe.TracePrint(3, "MidaRel::ChangeStudyType", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "MidaRel::ChangeStudyType");
            }
        
		


		}

		/// <summary>
		/// Builds a tab for each supported mapping of the current study type, in the order the
		/// configuration lists them, each holding a split container with an optional worksheet
		/// selector above a grid.
		/// </summary>
		private void CreateUltraGrids()
		{
            try
            {
                TraceMe.Entry(5, "MidaRel::CreateUltraGrids");
                // New dictionaries each call, so entries for earlier tabs are dropped along with
                // those tabs.
                m_MappingGrids = new Dictionary<string, Infragistics.Win.UltraWinGrid.UltraGrid>();
                m_WorksheetSelection = new Dictionary<string, UserControl>();
                List<StudyType> studyTypes = m_MapConfigRW.StudyTypes;
                // Find returns null when no study type has this name, and the next line then
                // throws; the catch below traces and rethrows it.
                StudyType st = studyTypes.Find(sType => sType.Name == m_CurrentStudyType);
                List<SupportedMapping> supportedmappings = st.SupportedMappings;
                foreach (SupportedMapping supMap in supportedmappings)
                {
                    SplitContainer splitCont = new SplitContainer();
                    // Keeps the top panel's height fixed when the container resizes, so only the
                    // grid area grows or shrinks.
                    splitCont.FixedPanel = FixedPanel.Panel1;
                    splitCont.Orientation = System.Windows.Forms.Orientation.Horizontal;
                    List<Mapping> availableMappings = m_MapConfigRW.AvailableMappings;
                     
                    // Matches the supported mapping to its definition by name, which provides the
                    // display text and SupportSections.
                    Mapping mapping = availableMappings.Find(mapObj => mapObj.Name == supMap.MappingName);
                    // The tab key is the mapping name, which is also used as the grid name and the
                    // DataSet table name.
                    gridsTabControl.Tabs.Add().Key = supMap.MappingName;
                    gridsTabControl.Tabs[supMap.MappingName].Text = mapping.DisplayName;
                    WorksheetSelection wsSelection = new WorksheetSelection();
                    // Every selector's combo and button share the same two handlers, whichever tab
                    // they sit on.
                    wsSelection.cboWorksheet.TextChanged += new EventHandler(cboWorksheet_TextChanged);
                    wsSelection.btnAddAllCols.Click += new EventHandler(btnAddAllColsToGrid_Click);
                    // With sections, the selector fills a 45-pixel top panel and is recorded by
                    // mapping name; without them, the top panel is collapsed and nothing is
                    // recorded.
                    if (mapping.SupportSections)
                    {
                        splitCont.Panel1.Controls.Add(wsSelection);
                        wsSelection.Dock = DockStyle.Fill;
                        splitCont.SplitterDistance = 45;
                        m_WorksheetSelection.Add(supMap.MappingName, wsSelection);
                    }
                    else
                    {
                        splitCont.Panel1Collapsed = true;
                        splitCont.SplitterDistance = 0;
                    }
                    

                    // The name is set before styling because ApplyStyleOrSettings looks up
                    // localized resources by grid name.
                    Infragistics.Win.UltraWinGrid.UltraGrid ug = new Infragistics.Win.UltraWinGrid.UltraGrid();
                    ug.Name = supMap.MappingName;
                    ApplyStyleOrSettings(ug);

                    // All grids share these handlers, so a handler has to work out from its sender
                    // which grid raised the event.
                    ug.AfterCellUpdate += new CellEventHandler(ultraGridColumnMap_AfterCellUpdate);
                    ug.AfterExitEditMode += new EventHandler(ultraGridSampleListColumnMap_AfterExitEditMode);
                    ug.AfterRowsDeleted += new EventHandler(ultraGridSampleListColumnMap_AfterRowsDeleted);
                    ug.CellListSelect += new CellEventHandler(ultraGridColumnMap_CellListSelect);
                    ug.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(ultraGridColumnMap_InitializeLayout);
                    ug.KeyPress += new KeyPressEventHandler(ultraGrid_KeyPress);
                    ug.MouseUp += new System.Windows.Forms.MouseEventHandler(ultraGridColumnMap_MouseUp);
                    ug.DoubleClickCell += new Infragistics.Win.UltraWinGrid.DoubleClickCellEventHandler(ultraGrid_DoubleClickCell);
                    ug.BeforeCellListDropDown += new Infragistics.Win.UltraWinGrid.CancelableCellEventHandler(ultraGrid_BeforeCellListDropDown);
                    ug.BeforeSelectChange += new Infragistics.Win.UltraWinGrid.BeforeSelectChangeEventHandler(ultraGrid_BeforeSelectChange);
                  
                    // Dictionary.Add throws if two supported mappings share a name.
                    m_MappingGrids.Add(supMap.MappingName, ug);
                    // Bound after styling, to the table whose name matches the mapping.
                    ug.DataSource = m_MapDS.Tables[supMap.MappingName];
                    splitCont.Panel2.Controls.Add(ug);
                    ug.Dock = DockStyle.Fill;
                    // The split container fills the tab page, with the grid filling its lower
                    // panel.
                    gridsTabControl.Tabs[supMap.MappingName].TabPage.Controls.Add(splitCont);
                    splitCont.Dock = DockStyle.Fill;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(5, "MidaRel::CreateUltraGrids", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5,"MidaRel::CreateUltraGrids");
            }
          
		}

        /// <summary>
        /// Gives a grid created at run time the look and behaviour a designer-built grid would
        /// have, using system colours so it follows the Windows theme.
        /// </summary>
        private void ApplyStyleOrSettings(UltraGrid grid)
		{
            try
            {
                TraceMe.Entry(5, "MidaRel::ApplyStyleOrSettings");
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MidaRel));
                // BeginInit and EndInit bracket the settings so the grid applies them together.
                grid.BeginInit();
                // All grids share the form's single context menu with delete, cut, copy and paste.
                grid.ContextMenuStrip = contextMenuStrip1;
                Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
                appearance1.BackColor = System.Drawing.SystemColors.Window;
                appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
                grid.DisplayLayout.Appearance = appearance1;
                grid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
                grid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
                Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
                appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
                appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
                appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
                appearance2.BorderColor = System.Drawing.SystemColors.Window;
                grid.DisplayLayout.GroupByBox.Appearance = appearance2;
                Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
                appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
                grid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
                grid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
                Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
                appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
                appearance4.BackColor2 = System.Drawing.SystemColors.Control;
                appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
                appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
                grid.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
                grid.DisplayLayout.MaxColScrollRegions = 1;
                grid.DisplayLayout.MaxRowScrollRegions = 1;
                Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
                grid.DisplayLayout.Override.ActiveCellAppearance = appearance5;
                Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
                appearance6.BackColorDisabled = System.Drawing.SystemColors.Control;
                appearance6.BackColorDisabled2 = System.Drawing.SystemColors.Control;
                grid.DisplayLayout.Override.ActiveRowAppearance = appearance6;
                // Columns cannot be moved or swapped, so their order stays as the layout sets it.
                grid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
                grid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
                grid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Solid;
                grid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Solid;
                Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
                appearance7.BackColor = System.Drawing.SystemColors.Window;
                grid.DisplayLayout.Override.CardAreaAppearance = appearance7;
                Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
                appearance8.BackColorDisabled = System.Drawing.SystemColors.Control;
                appearance8.BackColorDisabled2 = System.Drawing.SystemColors.Control;
                appearance8.BorderColor = System.Drawing.Color.Silver;
                appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
                grid.DisplayLayout.Override.CellAppearance = appearance8;
                // Clicking a cell enters edit mode and selects its text at once.
                grid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
                grid.DisplayLayout.Override.CellPadding = 0;
                Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
                appearance9.BackColor = System.Drawing.SystemColors.Control;
                appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
                appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
                appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
                appearance9.BorderColor = System.Drawing.SystemColors.Window;
                grid.DisplayLayout.Override.GroupByRowAppearance = appearance9;
                Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
                // The header appearance is filled from the resource entry "appearance11".
                resources.ApplyResources(appearance10, "appearance11");
                grid.DisplayLayout.Override.HeaderAppearance = appearance10;
                // Header clicks sort, and several columns can be sorted together.
                grid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
                grid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
                Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
                appearance11.BackColor = System.Drawing.SystemColors.Control;
                appearance11.BackColor2 = System.Drawing.SystemColors.Control;
                grid.DisplayLayout.Override.ReadOnlyCellAppearance = appearance11;
                Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
                appearance12.BackColor = System.Drawing.SystemColors.Window;
                appearance12.BorderColor = System.Drawing.Color.Silver;
                grid.DisplayLayout.Override.RowAppearance = appearance12;
                grid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
                grid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
                // Only one cell can be selected at a time, while rows allow extended multi-row
                // selection.
                grid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
                grid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
                Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
                appearance13.BackColor = System.Drawing.SystemColors.ControlLight;
                grid.DisplayLayout.Override.TemplateAddRowAppearance = appearance13;
                // Vertical scrolling stops once the last row comes into view, and the grid scrolls
                // immediately while the thumb is dragged.
                grid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
                grid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
                // Applies localized resources from the MidaRel resource file, keyed by the grid
                // name.
                resources.ApplyResources(grid, grid.Name);
                grid.EndInit();
            }
            catch (Exception ex)
            {
                // Traced and rethrown, so a styling failure also stops CreateUltraGrids.
                TraceMe.TracePrint(5, "MidaRel::ApplyStyleOrSettings", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "MidaRel::ApplyStyleOrSettings");
            }
		}
	}
}
