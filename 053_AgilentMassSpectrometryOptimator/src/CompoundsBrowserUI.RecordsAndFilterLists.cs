/*
 * Sets up the compound browser form and moves checked rows out of its grids.
 * InitilizeVariableValues must run first: it gets the instrument adaptor, sets the global mass
 * limits, builds the schema, configuration and help paths, and reads the column lists from the
 * configuration file. InitializedFilterControls fills the project, method, group, model and
 * polarity combos from data-access tables through the static list builders. The two enable/disable
 * methods read the row checkboxes to switch the import buttons.
 * GenerateXmlStringForSelectedCoumpounds walks the four-level compound, method, precursor ion and
 * product ion hierarchy and uses the Copy helpers to merge each checked path into one flat record.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.Text;
using System.Xml;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinTabControl;

using Agilent.MassSpectrometry.Optimator.Shared;
using Agilent.MassSpectrometry.Optimator.Optimizer;
using Agilent.MassSpectrometry.Optimator.DataAccessManager;

using AGTQQQSHAREDTYPESLib;

namespace Agilent.MassSpectrometry.Optimator.CompoundsBrowser
{
    internal partial class CompoundsBrowserUI : System.Windows.Forms.Form
    {
    	/// <summary>
    	/// Copies method-level cells from a band-1 grid row into a flat record. A column is copied
    	/// only if it is in the import column list and its cell text is not empty, so an empty cell
    	/// leaves whatever the record already holds.
    	/// </summary>
    	private static void CopyMethodInfoToOptCompoundRecord(ref DataRowView dataRow, ref UltraGridRow methodGridRow, ref List<string> arrGridColumnImport)
        {
            // An exception from any lookup or assignment, such as a column the grid or the record
            // lacks, is swallowed and ends the copy there, so columns assigned before it stay set.
            try
            {
                // Rows from any other band are ignored, so passing a compound or ion row by
                // mistake changes nothing.
                if (1 != methodGridRow.Band.Index)
                {
                    return;
                }

                if (arrGridColumnImport.Contains("DateOptimized") && !string.IsNullOrEmpty(methodGridRow.Cells["DateOptimized"].Text))
                {
                    dataRow["DateOptimized"] = methodGridRow.Cells["DateOptimized"].Text;
                }

                if (arrGridColumnImport.Contains("Flagged") && !string.IsNullOrEmpty(methodGridRow.Cells["Flagged"].Text))
                {
                    // Flagged is the only column copied from the cell's Value rather than its
                    // Text, so the record gets the cell's typed value instead of its display
                    // string.
                    dataRow["Flagged"] = methodGridRow.Cells["Flagged"].Value;
                }

                if (arrGridColumnImport.Contains("FlagID") && !string.IsNullOrEmpty(methodGridRow.Cells["FlagID"].Text))
                {
                    dataRow["FlagID"] = methodGridRow.Cells["FlagID"].Text;
                }

                if (arrGridColumnImport.Contains("InstrumentID") && !string.IsNullOrEmpty(methodGridRow.Cells["InstrumentID"].Text))
                {
                    dataRow["InstrumentID"] = methodGridRow.Cells["InstrumentID"].Text;
                }

                if (arrGridColumnImport.Contains("InstrumentModel") && !string.IsNullOrEmpty(methodGridRow.Cells["InstrumentModel"].Text))
                {
                    dataRow["InstrumentModel"] = methodGridRow.Cells["InstrumentModel"].Text;
                }

                if (arrGridColumnImport.Contains("IonSource") && !string.IsNullOrEmpty(methodGridRow.Cells["IonSource"].Text))
                {
                    dataRow["IonSource"] = methodGridRow.Cells["IonSource"].Text;
                }

                if (arrGridColumnImport.Contains("MethodName") && !string.IsNullOrEmpty(methodGridRow.Cells["MethodName"].Text))
                {
                    dataRow["MethodName"] = methodGridRow.Cells["MethodName"].Text;
                }

                if (arrGridColumnImport.Contains("Polarity") && !string.IsNullOrEmpty(methodGridRow.Cells["Polarity"].Text))
                {
                    dataRow["Polarity"] = methodGridRow.Cells["Polarity"].Text;
                }

                if (arrGridColumnImport.Contains(OPTCMPINFO_METHODID) && !string.IsNullOrEmpty(methodGridRow.Cells[OPTCMPINFO_METHODID].Text))
                {
                    dataRow[OPTCMPINFO_METHODID] = methodGridRow.Cells[OPTCMPINFO_METHODID].Text;
                }

                if (arrGridColumnImport.Contains(OPTCMPINFO_RETENSIONTIME) && !string.IsNullOrEmpty(methodGridRow.Cells[OPTCMPINFO_RETENSIONTIME].Text))
                {
                    dataRow[OPTCMPINFO_RETENSIONTIME] = methodGridRow.Cells[OPTCMPINFO_RETENSIONTIME].Text;
                }

                if (arrGridColumnImport.Contains(OPTCMPINFO_RTWINDOW) && !string.IsNullOrEmpty(methodGridRow.Cells[OPTCMPINFO_RTWINDOW].Text))
                {
                    dataRow[OPTCMPINFO_RTWINDOW] = methodGridRow.Cells[OPTCMPINFO_RTWINDOW].Text;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same pattern as the method copy, for the two precursor-level columns of a band-2 row.
        /// </summary>
        private static void CopyPrecursorIonInfoToOptCompoundRecord(ref DataRowView dataRow, ref UltraGridRow precursorIonGridRow, ref List<string> arrGridColumnImport)
        {
            try
            {
                if (2 != precursorIonGridRow.Band.Index)
                {
                    return;
                }

                if (arrGridColumnImport.Contains(OPTCMPINFO_FRAGMENTOR) && !string.IsNullOrEmpty(precursorIonGridRow.Cells[OPTCMPINFO_FRAGMENTOR].Text))
                {
                    dataRow[OPTCMPINFO_FRAGMENTOR] = precursorIonGridRow.Cells[OPTCMPINFO_FRAGMENTOR].Text;
                }

                if (arrGridColumnImport.Contains(OPTCMPINFO_PRECURSORION) && !string.IsNullOrEmpty(precursorIonGridRow.Cells[OPTCMPINFO_PRECURSORION].Text))
                {
                    dataRow[OPTCMPINFO_PRECURSORION] = precursorIonGridRow.Cells[OPTCMPINFO_PRECURSORION].Text;
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Same pattern for the product-ion-level columns of a band-3 row, including the trigger
        /// settings and the name and terminus columns.
        /// </summary>
        private static void CopyProductIonInfoToOptCompoundRecord(ref DataRowView dataRow, ref UltraGridRow productIonGridRow, ref List<string> arrGridColumnImport)
        {
            try
            {
                if (3 != productIonGridRow.Band.Index)
                {
                    return;
                }

                if (arrGridColumnImport.Contains(OPTCMPINFO_ABUNDANCE) && !string.IsNullOrEmpty(productIonGridRow.Cells[OPTCMPINFO_ABUNDANCE].Text))
                {
                    dataRow[OPTCMPINFO_ABUNDANCE] = productIonGridRow.Cells[OPTCMPINFO_ABUNDANCE].Text;
                }

                if (arrGridColumnImport.Contains(OPTCMPINFO_CE) && !string.IsNullOrEmpty(productIonGridRow.Cells[OPTCMPINFO_CE].Text))
                {
                    dataRow[OPTCMPINFO_CE] = productIonGridRow.Cells[OPTCMPINFO_CE].Text;
                }

                if (arrGridColumnImport.Contains(OPTCMPINFO_PRODUCTION) && !string.IsNullOrEmpty(productIonGridRow.Cells[OPTCMPINFO_PRODUCTION].Text))
                {
                    dataRow[OPTCMPINFO_PRODUCTION] = productIonGridRow.Cells[OPTCMPINFO_PRODUCTION].Text;
                }

                if (arrGridColumnImport.Contains(OPTCMPINFO_CELLACCELV) && !string.IsNullOrEmpty(productIonGridRow.Cells[OPTCMPINFO_CELLACCELV].Text))
                {
                    dataRow[OPTCMPINFO_CELLACCELV] = productIonGridRow.Cells[OPTCMPINFO_CELLACCELV].Text;
                }

                if (arrGridColumnImport.Contains(OPTCMPINFO_ISPRIMARYMRM) && !string.IsNullOrEmpty(productIonGridRow.Cells[OPTCMPINFO_ISPRIMARYMRM].Text))
                {
                    dataRow[OPTCMPINFO_ISPRIMARYMRM] = productIonGridRow.Cells[OPTCMPINFO_ISPRIMARYMRM].Text;
                }

                if (arrGridColumnImport.Contains(OPTCMPINFO_TRIGGERENTRANCEDELAYTIME) && !string.IsNullOrEmpty(productIonGridRow.Cells[OPTCMPINFO_TRIGGERENTRANCEDELAYTIME].Text))
                {
                    dataRow[OPTCMPINFO_TRIGGERENTRANCEDELAYTIME] = productIonGridRow.Cells[OPTCMPINFO_TRIGGERENTRANCEDELAYTIME].Text;
                }

                if (arrGridColumnImport.Contains(OPTCMPINFO_TRIGGERDELAYTIME) && !string.IsNullOrEmpty(productIonGridRow.Cells[OPTCMPINFO_TRIGGERDELAYTIME].Text))
                {
                    dataRow[OPTCMPINFO_TRIGGERDELAYTIME] = productIonGridRow.Cells[OPTCMPINFO_TRIGGERDELAYTIME].Text;
                }

                if (arrGridColumnImport.Contains(OPTCMPINFO_TRIGGERWINDOW) && !string.IsNullOrEmpty(productIonGridRow.Cells[OPTCMPINFO_TRIGGERWINDOW].Text))
                {
                    dataRow[OPTCMPINFO_TRIGGERWINDOW] = productIonGridRow.Cells[OPTCMPINFO_TRIGGERWINDOW].Text;
                }

                if (arrGridColumnImport.Contains(OPTCMPINFO_TRIGGERMRMTHRESHOLD) && !string.IsNullOrEmpty(productIonGridRow.Cells[OPTCMPINFO_TRIGGERMRMTHRESHOLD].Text))
                {
                    dataRow[OPTCMPINFO_TRIGGERMRMTHRESHOLD] = productIonGridRow.Cells[OPTCMPINFO_TRIGGERMRMTHRESHOLD].Text;
                }

                if (arrGridColumnImport.Contains(OPTCMPINFO_ISTRIGGERMRM) && !string.IsNullOrEmpty(productIonGridRow.Cells[OPTCMPINFO_ISTRIGGERMRM].Text))
                {
                    dataRow[OPTCMPINFO_ISTRIGGERMRM] = productIonGridRow.Cells[OPTCMPINFO_ISTRIGGERMRM].Text;
                }

                if (arrGridColumnImport.Contains("ProductIonName") && !string.IsNullOrEmpty(productIonGridRow.Cells["ProductIonName"].Text))
                {
                    dataRow["ProductIonName"] = productIonGridRow.Cells["ProductIonName"].Text;
                }

                if (arrGridColumnImport.Contains("AACTerm") && !string.IsNullOrEmpty(productIonGridRow.Cells["AACTerm"].Text))
                {
                    dataRow["AACTerm"] = productIonGridRow.Cells["AACTerm"].Text;
                }

                if (arrGridColumnImport.Contains("AANTerm") && !string.IsNullOrEmpty(productIonGridRow.Cells["AANTerm"].Text))
                {
                    dataRow["AANTerm"] = productIonGridRow.Cells["AANTerm"].Text;
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Sets the adaptor, the global mass range, file paths and configured column lists. Any
        /// failure switches the browser to read-only and rethrows, so the caller gets both the
        /// exception and the restricted mode.
        /// </summary>
        private void InitilizeVariableValues()
        {
            try
            {
                Optimizer.Optimizer optimizerObj = new Optimizer.Optimizer();    // get instance of Optimizer
                // Offline mode has no instrument to ask, so the mass limits are opened to the full
                // range 0 to int.MaxValue.
                if (m_optimatorMode == OPTIMATOR_MODE.OFFLINE)
                {
                    optimizerObj.InitOffline(m_OptimizerAppMode);
                    m_voyagerAdaptor = optimizerObj.GetVoyagerAdapter();
                    Globals.MAX_MASS = int.MaxValue;
                    Globals.MIN_MASS = 0;
                }
                else
                {
                    // Online, the adaptor is initialised and the instrument's mass range is read.
                    // The range is applied only in small-molecule mode; other modes keep the
                    // current global limits.
                    m_voyagerAdaptor = optimizerObj.GetVoyagerAdapter();
                    m_voyagerAdaptor.Init();
                    SteppedRange ranges = m_voyagerAdaptor.InstrumentMassRange;
                    if (m_OptimizerAppMode == OPTIMIZER_APPMODE.SMALL_MOLECULE)
                    {
                        Globals.MAX_MASS = ranges.high;
                        Globals.MIN_MASS = ranges.low;
                    }
                }

                m_voyagerAdaptor = optimizerObj.GetVoyagerAdapter();

                // Plain concatenation adds no separator, so the home directories returned by the
                // adaptor must already end with a backslash for these paths to be valid.
                m_compoundBrowserSchemaPath = m_voyagerAdaptor.GetMHInstallHome() + "Schemas\\QQQ\\Optimizer\\CompoundsBrowser.xsd";
                m_configurationFilePath = m_voyagerAdaptor.VoyagerCustomerHome + "Configuration\\Optimizer\\OptCompoundBrowserConfig.xml";

                string sOptimatorInstallHome = m_voyagerAdaptor.GetOptimatorInstallHome();
                // Fallback when the adaptor gives no install home: read HOME from the registry. If
                // the key is missing, OpenSubKey returns null and the resulting exception is
                // swallowed, so the home stays empty.
                if (string.IsNullOrEmpty(sOptimatorInstallHome))
				{
					try
					{
						// The local machine hive (Mono has no OpenRemoteBaseKey, which gave it for an empty machine name).
						var machineKey = Microsoft.Win32.Registry.LocalMachine;
						var accKey = machineKey.OpenSubKey(@"SOFTWARE\Agilent\MassHunter\Workstation\Acq");
						sOptimatorInstallHome = (string)accKey.GetValue("HOME");
					}
					catch (Exception)
					{
					}
				}
                // With an empty install home this becomes a relative path.
                m_helpFilePath = sOptimatorInstallHome + @"Help\EN-US\Optimizer.chm";


                m_helpID = 56912;

                // Check if the voyager DB is available
                try
                {
                    // Any exception from this probe is ignored, so initialisation goes on whether
                    // or not the database answers.
                    m_voyagerAdaptor.ValidateVialPositionString("1");
                }
                catch
                {
                }

                // Check if config xml file exists, if not create it
                if (!File.Exists(m_configurationFilePath))
                {
                    // A missing configuration file is created first, so the load below and the
                    // setting reads find a file.
                    CreateConfigurationFile(m_configurationFilePath);
                }
                XmlDocument xmlDoc = new XmlDocument();
                // Load throws on malformed XML, which sends control to the read-only catch below.
                xmlDoc.Load(m_configurationFilePath);

                // Get sequence of columns to show
                m_arrGridColumns = ExtractList(GetConfigDefaultSettingValue("GridColumns"), ',');
                m_arrGridColumnVisible = ExtractList(GetConfigDefaultSettingValue("ShowGridColumns"), ',');
                m_arrGridColumnVisibleSammaryTable = ExtractList(GetConfigDefaultSettingValue("ShowGridColumnsSummaryView"), ',');
                m_arrGridColumnVisibleImportList = ExtractList(GetConfigDefaultSettingValue("ShowGridColumnsImportList"), ',');
                m_arrGridColumnSequence = ExtractList(GetConfigDefaultSettingValue("ColumnSequence"), ',');
                m_arrGridColumnSequenceSummaryView = ExtractList(GetConfigDefaultSettingValue("ColumnSequenceSummaryView"), ',');
                m_arrGridColumnSequenceImportList = ExtractList(GetConfigDefaultSettingValue("ColumnSequenceImportList"), ',');
                m_arrMergeCellsInColumns = ExtractList(GetConfigDefaultSettingValue("MergeCellsInColumns"), ',');
                m_arrGridSearchColumns = ExtractList(GetConfigDefaultSettingValue("GridSearchColumn"), ',');
                m_arrCompTableColumnForFillmenu = ExtractList(GetConfigDefaultSettingValue("ColumnsForFillMenuCompoundTable"), ',');
                m_arrSummaryTableColumnForFillmenu = ExtractList(GetConfigDefaultSettingValue("SummaryTableColumnsForFillMenu"), ',');
                                                
                int precision;
                // The global precision changes only when the setting parses as an integer;
                // otherwise its existing value stays.
                if (int.TryParse(GetConfigDefaultSettingValue("MassDecimalPrecision"), out precision))
                {
                    Globals.MASS_DECIMALPRECISION = precision;
                }                

                m_mapColKeyVsColCaption = GetHeaderMapping();

                // These names are appended to the existing multi-valued column list rather than
                // replacing it.
                m_arrMultiValueColumns.Add("ChemicalClass");
                m_arrMultiValueColumns.Add("Synonym");
                m_arrMultiValueColumns.Add("UserDefinedList");
                m_arrMultiValueColumns.Add("GroupName");
                m_arrMultiValueColumns.Add("TradeName");
                m_arrMultiValueColumns.Add("OtherNames");
                m_arrMultiValueColumns.Add("RegMethod");
            }
            catch (Exception exceptionObj)
            {
                m_browserMode = COMPOUNDS_BROWSER_MODE.READONLY;
                Console.WriteLine("Exception in InitilizeVariableValues() : " + exceptionObj.Message);
                throw;
            }
        }

    	/// <summary>
    	/// Enables Add to Import List when at least one suitable row is checked. In the compound
    	/// table that means a row from band 0, 1 or 3 across all nesting levels; in the summary
    	/// table, any top-level row. The scan stops at the first checked row.
    	/// </summary>
    	private void EnableDisbleAddToImportListButton(GRIDTABLE gridTable)
        {
            try
            {
                bool enabled = false;
                switch(gridTable)
                {
                    case GRIDTABLE.COMPOUND_TABLE:
                        List<UltraGridRow> rows = GetAllRowsFromAllBands(ref ultraGrid);
                        foreach(UltraGridRow row in rows)
                        {
                            // Only rows from band-0, band-1 and band-3 can be added to Import List table. If user selects any other row, the
                            // 'Add to Import List' should not be enabled.
                            if(row.Band.Index == (int)CompoundsBrowserUI.BAND.BAND_0 || row.Band.Index == (int)CompoundsBrowserUI.BAND.BAND_1 ||
                                row.Band.Index == (int)CompoundsBrowserUI.BAND.BAND_3)
                            {
                                // The checkbox is read as text and must equal "True", the value of
                                // bool.TrueString, exactly.
                                if(row.Cells["RowSelector"].Text == bool.TrueString)
                                {
                                    enabled = true;
                                    break;
                                }
                            }
                        }
                        break;
                    // The summary table is flat, so only its top-level rows and their product-ion
                    // selector column are checked.
                    case GRIDTABLE.SUMMARY_TABLE:
                        foreach(UltraGridRow row in ultraGridSummaryView.Rows)
                        {
                            if(row.Cells["ProdIonRowSelector"].Text == bool.TrueString)
                            {
                                enabled = true;
                                break;
                            }
                        }
                        break;
                }

                // If an exception occurs before this line, the button keeps its previous state.
                btnAddToImportList.Enabled = enabled;
            }
            catch(Exception)
            {
            }
        }

        /// <summary>
        /// While the import list holds any rows, only Import from Import List is usable and the
        /// checked rows in the grids are ignored. With an empty list, that button is disabled and
        /// Import follows the same checkbox rules as Add to Import List.
        /// </summary>
        private void EnableDisbleImportButton(GRIDTABLE gridTable)
        {
            try
            {
                // Early return: the selection scan below runs only when the import list is empty.
                if (ultraGridImportList.Rows.Count > 0)
                {
                    btnImport.Enabled = false;
                    btnImportFrImportListTable.Enabled = true;
                    return;
                }
                else if (ultraGridImportList.Rows.Count == 0)
                {
                    btnImportFrImportListTable.Enabled = false;
                }
                bool enabled = false;
                switch(gridTable)
                {
                    case GRIDTABLE.COMPOUND_TABLE:
                        List<UltraGridRow> rows = GetAllRowsFromAllBands(ref ultraGrid);
                        foreach(UltraGridRow row in rows)
                        {
                            // Only rows from band-0, band-1 and band-3 can be imported. If user selects any other row, the
                            // 'Import' button should not be enabled.
                            if (row.Band.Index == (int)CompoundsBrowserUI.BAND.BAND_0 || row.Band.Index == (int)CompoundsBrowserUI.BAND.BAND_1 ||
                                row.Band.Index == (int)CompoundsBrowserUI.BAND.BAND_3)
                            {
                                if(row.Cells["RowSelector"].Text == bool.TrueString)
                                {
                                    enabled = true;
                                    break;
                                }
                            }
                        }
                        break;
                    case GRIDTABLE.SUMMARY_TABLE:
                        foreach (UltraGridRow row in ultraGridSummaryView.Rows)
                        {
                            if (row.Cells["ProdIonRowSelector"].Text == bool.TrueString)
                            {
                                enabled = true;
                                break;
                            }
                        }
                        break;
                }

                btnImport.Enabled = enabled;
            }
            catch(Exception)
            {
            }
        }
        
        /// <summary>
        /// Counts top-level compound rows whose compound ID text equals compID, using exact,
        /// case-sensitive comparison. For example, IDs "5", "7", "5" and compID "5" give 2.
        /// Child-band rows are not searched, and an exception returns the count reached so far.
        /// </summary>
        private int CountofCompoundIDInGrid(string compID)
        {
            int result = 0;
            try
            {
                for (int index = ultraGrid.Rows.Count-1; index >= 0; index--)
                {
                    if (compID == ultraGrid.Rows[index].Cells[OPTCMPINFO_COMPOUNDID].Text)
                    {
                        result++;
                    }
                }
            }
            catch (Exception)
            {
                
            }
            return result;
        }

        /// <summary>
        /// Maps a grid band to its add-row context-menu text. Any band outside 0 to 3 gets the
        /// default text.
        /// </summary>
        private static string GetTextForAddRowMenuItem(BAND compoundGridBand)
        {
            switch (compoundGridBand)
            {
                case CompoundsBrowserUI.BAND.BAND_0:
                    return CONTEXTMENU_ADDROW_COMPOUND;
                case CompoundsBrowserUI.BAND.BAND_1:
                    return CONTEXTMENU_ADDROW_METHOD;
                case CompoundsBrowserUI.BAND.BAND_2:
                    return CONTEXTMENU_ADDROW_PRECURSOR;
                case BAND.BAND_3:
                    return CONTEXTMENU_ADDROW_PRODUCT;
                default:
                    return CONTEXTMENU_ADDROW_DEFAULT;
            }
            
        }

        /// <summary>
        /// Rebinds the filter combos to fresh lists and builds the quoted project list string.
        /// Exceptions are swallowed, so a failure part way leaves the later controls unfilled.
        /// </summary>
        private void InitializedFilterControls()
        {
            try
            {
                m_projectList = GetProjectList(m_OptimizerAppMode);
                // Each combo's data source is cleared before the new list is assigned, so the
                // previous binding is dropped before the new one is made.
                ultraComboProjectName.DataSource = null;
                ultraComboProjectName.DataSource = m_projectList;

                ultraComboMethod.DataSource = null;
                ultraComboMethod.DataSource = GetMethodList();

                ultraComboGroupName.DataSource = null;
                ultraComboGroupName.DataSource = GetGroupList();

                ultraComboModel.DataSource = null;
                ultraComboModel.DataSource = GetModelList();

                m_projectListCommaSeperated = string.Empty;
                StringBuilder projectList = new StringBuilder();
                // If GetProjectList returned null, this Count check throws and everything below,
                // including the polarity items, is skipped.
                if (m_projectList.Count > 0)
                {
                    // The list is walked from the end, each name quoted and followed by a comma,
                    // then DefaultProject is appended. For the sorted list A, DefaultProject this
                    // gives 'DefaultProject','A','DefaultProject'.
                    for (int idx = m_projectList.Count - 1; idx >= 0; idx--)
                    {
                        projectList.Append("'" + m_projectList[idx] + "',");
                    }
                    projectList.Append("'" + "DefaultProject" + "'");
                    m_projectListCommaSeperated = projectList.ToString();
                }
                else
                {
                    m_projectListCommaSeperated = "'" + "DefaultProject" + "'";
                }

                // Positive is added first, so index 0 selects positive polarity by default.
                cmbPolarity.Items.Clear();
                cmbPolarity.Items.Add(Globals.GetPolarity(IonPolarity.Positive));
                cmbPolarity.Items.Add(Globals.GetPolarity(IonPolarity.Negative));
                cmbPolarity.SelectedIndex = 0;

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Selects project names by type from the Project table. Peptide mode takes Peptide and
        /// Study projects; any other mode takes None, Study or a null type. DefaultProject is
        /// always added, the list is sorted, and null is returned on any exception.
        /// </summary>
        public static List<string> GetProjectList(Agilent.MassSpectrometry.Optimator.Shared.OPTIMIZER_APPMODE projectType)
        {
            try
            {
                List<string> lstProjects = new List<string>();

                DataTable compoundTable = TallalorDataAccessManager.Instance().GetDataAccess("Project").GetDataSet().Tables[0];
                DataRow[] projectRows;
                if (projectType == Agilent.MassSpectrometry.Optimator.Shared.OPTIMIZER_APPMODE.PEPTIDE)
                {
                    projectRows = compoundTable.Select(@"ProjectType = 'Peptide' OR ProjectType = 'Study'");
                }
                else
                {
                    projectRows = compoundTable.Select(@"ProjectType = 'None' OR ProjectType = 'Study' OR ProjectType is null");
                }
                if (null != projectRows)
                {
                    for (int idx = projectRows.Length - 1; idx >= 0; idx--)
                    {
                        lstProjects.Add(projectRows[idx]["ProjectName"].ToString());
                    }
                }
                lstProjects.Add("DefaultProject");

                // Sorting after the adds makes the reverse loop order irrelevant and puts
                // DefaultProject in sorted position rather than last.
                lstProjects.Sort();
                return lstProjects;
            }
            catch (Exception exceptionObj)
            {
                Console.WriteLine("Exception in ProjectInfo.GetProjectList(): " + exceptionObj.Message);
                return null;
            }
        }


        /// <summary>
        /// Builds method display names from the Method table. A file name used by only one distinct
        /// path is shown bare; a file name shared by several distinct paths is shown as full paths
        /// so the entries can be told apart.
        /// </summary>
        public static List<string> GetMethodList()
        {
            Dictionary<string, Dictionary<string, string>> nameMap = new Dictionary<string, Dictionary<string, string>>();
            List<string> retList = new List<string>();
            try
            {
                DataTable methodTable = TallalorDataAccessManager.Instance().GetDataAccess("Method").GetDataSet().Tables[0];
                // Rows are grouped by upper-cased file name, and within each group by upper-cased
                // full path, so paths that differ only in case count once. The casing kept is that
                // of the first row met in this reverse walk.
                for (int index = methodTable.Rows.Count - 1; index >= 0; index--)
                {
                    FileInfo methodInfo = new FileInfo(methodTable.Rows[index]["MethodName"].ToString());
                    // Example: C:\M\a.m, D:\N\A.M and C:\M\b.m give group A.M with two paths,
                    // listed in full, and group B.M with one path, listed as b.m.
                    if (!nameMap.ContainsKey(methodInfo.Name.ToUpper()))
                    {
                        Dictionary<string, string> nameFullName = new Dictionary<string, string>();
                        nameFullName.Add(methodInfo.FullName.ToUpper(), methodInfo.FullName);
                        nameMap.Add(methodInfo.Name.ToUpper(), nameFullName);
                    }
                    else if (!nameMap[methodInfo.Name.ToUpper()].ContainsKey(methodInfo.FullName.ToUpper()))
                    {
                        nameMap[methodInfo.Name.ToUpper()].Add(methodInfo.FullName.ToUpper(), methodInfo.FullName);
                    }
                }
                // Any exception in the grouping loop returns an empty list, because retList is
                // only filled here. An exception in this loop returns the names added so far.
                foreach (KeyValuePair<string, Dictionary<string, string>> item in nameMap)
                {
                    if (item.Value.Count > 1)
                    {
                        foreach (KeyValuePair<string, string> fullName in item.Value)
                        {
                            FileInfo methodInfo = new FileInfo(fullName.Value);
                            retList.Add(methodInfo.FullName);
                        }
                    }
                    else if (item.Value.Count == 1)
                    {
                        // FileInfo is used again here only to take the bare Name of the single
                        // stored path.
                        foreach (KeyValuePair<string, string> fullName in item.Value)
                        {
                            FileInfo methodInfo = new FileInfo(fullName.Value);
                            retList.Add(methodInfo.Name);
                        }
                    }
                }
                return retList;
            }
            catch (Exception exceptionObj)
            {
                Console.WriteLine("Exception in ProjectInfo.GetMethodList(): " + exceptionObj.Message);
                return retList;
            }

        }

        /// <summary>
        /// Supplies the group filter values: the GroupName column of the Compound table split on
        /// semicolons by the shared helper. There is no local catch, so errors reach the caller.
        /// </summary>
        private static List<string> GetGroupList()
        {
            DataTable compoundTable = TallalorDataAccessManager.Instance().GetDataAccess("Compound").GetDataSet().Tables[0];
            return SharedGlobals.SplitValues(compoundTable, "GroupName", ';', true);
        }

        /// <summary>
        /// Supplies the model filter values the same way, from InstrumentModel in the
        /// CompoundResult table.
        /// </summary>
        private static List<string> GetModelList()
        {
            DataTable compoundTable = TallalorDataAccessManager.Instance().GetDataAccess("CompoundResult").GetDataSet().Tables[0];
            return SharedGlobals.SplitValues(compoundTable, "InstrumentModel", ';', true);
        }

        /// <summary>
        /// Builds an XML string of flat records for the checked rows of the compound grid. It
        /// returns an empty string when nothing qualifies or an exception occurs.
        /// </summary>
        private string GenerateXmlStringForSelectedCoumpounds()
        {
            try
            {
                int maxRowsInCompoundTable = ultraGrid.Rows.Count;

                DataSet optCompoundSetSchema = new DataSet("CompoundInfo");

                // Needs the schema path set by InitilizeVariableValues. The first table's column
                // names decide which columns the Copy helpers fill.
                optCompoundSetSchema.ReadXmlSchema(m_compoundBrowserSchemaPath);
                List<string> arrGridColumnOutput = new List<string>();
                foreach (DataColumn column in optCompoundSetSchema.Tables[0].Columns)
                {
                    arrGridColumnOutput.Add(column.ColumnName);
                }

                DataView dataView = optCompoundSetSchema.Tables[0].DefaultView;
                UltraGridRow compoundGridRow = null;
                DataRowView optCompoundRecord = null;
                UltraGridRow lineCompoundRow = null;
                // Each top-level row is a compound. Its first child band holds methods, theirs
                // hold precursor ions, and theirs hold product ions.
                for (int rowIdx = 0; rowIdx < maxRowsInCompoundTable; rowIdx++)
                {
                    lineCompoundRow = (UltraGridRow)ultraGrid.Rows[rowIdx];

                    // A compound with children yields records only through its method rows, so it
                    // never also gets a compound-only record.
                    if (lineCompoundRow.HasChild())
                    {
                        foreach (UltraGridRow methodRow in ultraGrid.Rows[rowIdx].ChildBands[0].Rows)
                        {
                            if (methodRow.HasChild())
                            {
                                foreach (UltraGridRow precursorIonRow in methodRow.ChildBands[0].Rows)
                                {
                                    if (precursorIonRow.HasChild())
                                    {
                                        foreach (UltraGridRow productIonRow in precursorIonRow.ChildBands[0].Rows)
                                        {
                                            // A product-ion path yields one record when its
                                            // compound, method or product row is checked. The
                                            // precursor's own checkbox is not consulted. Example:
                                            // a checked compound with one method, one precursor
                                            // and two products gives two records that repeat the
                                            // compound and method columns.
                                            if(lineCompoundRow.Cells["RowSelector"].Value.ToString() == bool.TrueString
                                                || methodRow.Cells["RowSelector"].Value.ToString() == bool.TrueString
                                                || productIonRow.Cells["RowSelector"].Value.ToString() == bool.TrueString)
                                            {
                                                optCompoundRecord = dataView.AddNew();

                                                compoundGridRow = lineCompoundRow;
                                                CopyCompoundInfoToOptCompoundRecord(ref optCompoundRecord, ref compoundGridRow, ref arrGridColumnOutput);

                                                compoundGridRow = (UltraGridRow)methodRow;
                                                CopyMethodInfoToOptCompoundRecord(ref optCompoundRecord, ref compoundGridRow, ref arrGridColumnOutput);

                                                compoundGridRow = (UltraGridRow)precursorIonRow;
                                                CopyPrecursorIonInfoToOptCompoundRecord(ref optCompoundRecord, ref compoundGridRow, ref arrGridColumnOutput);

                                                compoundGridRow = (UltraGridRow)productIonRow;
                                                CopyProductIonInfoToOptCompoundRecord(ref optCompoundRecord, ref compoundGridRow, ref arrGridColumnOutput);
                                            }
                                        }
                                    }
                                }
                                // A method with children yields records only from product rows. If
                                // none of its precursors has children, it yields none.
                                continue;
                            }
                            else if (lineCompoundRow.Cells["RowSelector"].Value.ToString() == bool.TrueString
                                || methodRow.Cells["RowSelector"].Value.ToString() == bool.TrueString)
                            {
                                // A method with no children becomes a record holding only compound
                                // and method columns, when the compound or the method is checked.
                                optCompoundRecord = dataView.AddNew();

                                compoundGridRow = lineCompoundRow;
                                CopyCompoundInfoToOptCompoundRecord(ref optCompoundRecord, ref compoundGridRow, ref arrGridColumnOutput);
                                
                                compoundGridRow = (UltraGridRow)methodRow;
                                CopyMethodInfoToOptCompoundRecord(ref optCompoundRecord, ref compoundGridRow, ref arrGridColumnOutput);

                            }
                        }
                        continue;
                    }
                    else if (lineCompoundRow.Cells["RowSelector"].Value.ToString() == bool.TrueString)
                    {
                        // A childless compound becomes a compound-only record when checked.
                        optCompoundRecord = dataView.AddNew();
                        compoundGridRow = lineCompoundRow;
                        CopyCompoundInfoToOptCompoundRecord(ref optCompoundRecord, ref compoundGridRow, ref arrGridColumnOutput);
                    }
                }
                dataView.EndInit();

                // The records are written with the schema table's column layout. With no records,
                // control falls through to the empty string.
                if (dataView.Count > 0)
                {
                    StringWriter sw = new StringWriter();
                    dataView.ToTable().WriteXml(sw);
                    return sw.ToString();
                }
            }
            catch (Exception exceptionObj)
            {
                Console.WriteLine("Exception in OptimatorUI.GenerateXmlStringForSelectedCoumpounds(): " + exceptionObj.Message);
            }
            return "";
        }

    }
}
