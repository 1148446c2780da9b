/*
 * Collects the inputs for a worklist-only or worklist-import study and turns them into study data
 * held by the shared IAgtStudyDataAccessor. The host must call Initialize first: it stores the
 * accessor, reads StudyCreatorPath and StudyType from the StudyInfo XML, and builds the plate
 * assignment grid. The Load event then fills in default folders and restores saved settings from
 * an appstore XML file. Validate turns the error colours set by the focus and browse handlers into
 * a pass or fail. WriteData parses an import file through the map file into StudySampleList XML
 * when importing, then writes StudyInfo and creates the study folder. Output copies the chosen
 * worklist and map file into the study and saves the settings, while m_StudyType and bUpdating
 * steer most steps in between.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtStudySystemWizardDefinitions;
using Excel = Microsoft.Office.Interop.Excel;

namespace Agilent.MassSpectrometry.LCMSAcquisition.SolveRia
{
    public partial class WorklistOnlyWizardPage : UserControl, IAgtStudyWizardPage, AgtPicComplianceSupportIfcLib.IAgtPicComplianceSupport
    {
        /// <summary>
        /// Shared study store handed over by Initialize. Every read or write of StudyInfo,
        /// WorklistInfo and StudySampleList goes through it, so no method that touches it may run
        /// before Initialize has been called.
        /// </summary>
        private IAgtStudyDataAccessor m_pStudyDataAccessor;
        /// <summary>
        /// Help file path received through SetHelpFile. ProcessCmdKey tests whether this file
        /// exists before it opens a topic for F1.
        /// </summary>
        private string m_HelpFilePath;
        /// <summary>
        /// Root folder that Init fetches from the COM utility. The default worklist,
        /// worklist_import, studies, methods and Configuration folders are all combined beneath it,
        /// so it stays empty until Initialize has run.
        /// </summary>
        private string m_PicardCustomerHome = string.Empty;
        /// <summary>
        /// Guard against re-entry. While it is true, the study-name combo handlers do nothing, so
        /// rebuilding the combo lists and setting their text in UpdateStudyNameCombos does not
        /// trigger further rebuilds or recolouring.
        /// </summary>
        private bool bUpdating;

        /// <summary>
        /// The four study-name captions joined by commas in the order blank, date, second date,
        /// custom. That order must match "BLK,DAT,DT2,CTM" in UpdateStudyNameCombos, because
        /// captions and IDs are paired there by index.
        /// </summary>
        private string cnstStudyNamingOptions;
        /// <summary>
        /// The captions split from cnstStudyNamingOptions. Index 0 is the blank caption, which
        /// UpdateStudyNameCombos treats specially.
        /// </summary>
        private string[] sArrStudyNameItems;
        /// <summary>
        /// ID of the first study-name part: BLK, DAT, DT2 or CTM. GetStudyName turns it into text,
        /// and it is saved as StudyName1. It changes only through the SelectedIndexChanged handler,
        /// the Load defaults or LoadSettings, not when the caption text changes.
        /// </summary>
        private string STUDYNAME_ITEM1_ID = string.Empty;
        private string STUDYNAME_ITEM2_ID = string.Empty;
        /// <summary>
        /// Plate names returned by PlateAssignment.GetAvailablePlateInformation during Initialize.
        /// They feed the grid's drop-down list, and cboWorklists_TextChanged uses them to decide
        /// whether a plate read from the worklist keeps its own name or starts as "None".
        /// </summary>
        private string[] m_AvailablePlates;
        /// <summary>
        /// Parallel to assignedPlates, index for index. UpdateStudyDataAccessor fills both from the
        /// grid rows: this one holds the plate from the worklist, the other holds the plate it maps
        /// to.
        /// </summary>
        private string[] platesFromInputFile;
        private string[] assignedPlates;

        /// <summary>
        /// Study folder path that last passed the pending-queue and already-exists checks in
        /// UpdateStudyDataAccessor. When WriteData runs again for the same path, those checks and
        /// the overwrite prompt are skipped.
        /// </summary>
        private string m_LastStudyChecked = string.Empty;
        /// <summary>
        /// Source table for the plate grid, with two string columns: the plate found in the
        /// worklist and the plate newly assigned to it.
        /// </summary>
        private System.Data.DataTable m_PlateAssignmentDataTable;
        /// <summary>
        /// User name from the compliance object. When it is non-empty, Load fills and locks the
        /// submitter combo, and cboSubmitter_TextChanged skips validation.
        /// </summary>
        private string m_UserName = string.Empty;
        /// <summary>
        /// Encrypted password from the security object. UpdateStudyDataAccessor writes it to the
        /// StudyInfo field "Codex".
        /// </summary>
        private string m_Password = string.Empty;
        /// <summary>
        /// Read from StudyInfo in Init. It is the base of the appstore settings path and is
        /// combined under m_PicardCustomerHome as the map-file browse start folder.
        /// </summary>
        private string m_StudyCreatorPath = string.Empty;
        /// <summary>
        /// Read from StudyInfo in Init. The code branches on the exact values "WorklistOnly" and
        /// "WorklistImport"; any other value gets neither the plate nor the import behaviour.
        /// </summary>
        private string m_StudyType = string.Empty;
        /// <summary>
        /// Number of leading file lines that ReadCSVImportFile skips whatever they contain. It is
        /// set from First_lines_as_comment in the map file and is not reset between loads.
        /// </summary>
        private int m_SampleListInputFileCommentedLines = 0;
        /// <summary>
        /// Line prefix that marks an import-file line as a comment. It defaults to "//" and is
        /// replaced by Character_to_mark_as_comment when the map file supplies that setting.
        /// </summary>
        private string m_CommentLineCharacter = "//";
        /// <summary>
        /// Column mappings read by LoadMappingInformation. It is null until then, so every method
        /// that loops over it depends on LoadMappingInformation having run first, as WriteData
        /// arranges.
        /// </summary>
        private ColumnMappingInfo[] columnMappings = null;
        /// <summary>
        /// Value substitutions read from the map file. GetMappedColumnValue scans them, and it too
        /// depends on LoadMappingInformation having run.
        /// </summary>
        private DataValueMappingInfo[] m_arrDataValueMapping = null;
        /// <summary>
        /// Worksheet name used to filter the column mappings. LoadMappingInformation replaces it
        /// with the Worksheet of the first ColumnMapping, so the default applies only to a map file
        /// that has no mappings.
        /// </summary>
        private string m_SampleListWorksheetName = "Sample List";
        /// <summary>
        /// Header tokens of the import file being parsed. Each row's tokens are matched to these by
        /// position.
        /// </summary>
        private string[] columnNames = null;

        /// <summary>
        /// Create an instance of the WorklistOnlyWizardPage and register the event handlers.
        /// </summary>
        public WorklistOnlyWizardPage()
        {
            // The three trace calls bracket construction. A failure is logged and rethrown, so the
            // host sees it.
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TR_SET_MODULE("CoreWizardPages");
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(1, "WorklistOnlyWizardPage::WorklistOnlyWizardPage");
                // Must come before the handler wiring below, because the controls do not exist
                // until InitializeComponent has created them.
                InitializeComponent();
                // Focus-loss handlers re-run the path and separator checks, which set the error
                // colour that Validate and the browse buttons read later.
                this.txtWorklistFilePath.LostFocus += new EventHandler(txtWorklistFilePath_LostFocus);
                this.txtStudyFilePath.LostFocus += new EventHandler(txtStudyFilePath_LostFocus);
                this.txtSeparator.LostFocus +=new EventHandler(txtSeparator_LostFocus);
                this.txtMapFilePath.LostFocus += new EventHandler(txtMapFilePath_LostFocus);

                // SelectedIndexChanged is where a study-name part's ID changes and the combo lists
                // are rebuilt; the TextChanged handlers wired by the designer only recolour custom
                // text.
                this.cboStudyNameItem1.SelectedIndexChanged += new EventHandler(cboStudyNameItem1_SelectedIndexChanged);
                this.cboStudyNameItem2.SelectedIndexChanged += new EventHandler(cboStudyNameItem2_SelectedIndexChanged);
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "WorklistOnlyWizardPage::WorklistOnlyWizardPage", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(1, "WorklistOnlyWizardPage::WorklistOnlyWizardPage");
            }
        }

        #region IAgtStudyWizardPage implementation

        /// <summary>
        /// Hide the wizard page.
        /// </summary>
        /// <param name="errormessage">if an error occured, collect the error message in this variable.</param>
        /// <returns>return true if the method succeeded, other wise return false.</returns>
        bool IAgtStudyWizardPage.Hide(out string errorMessage)
        {
            // Any exception is reported through errorMessage and a false return rather than thrown
            // to the host.
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(1, "WorklistOnlyWizardPage::");
                errorMessage = string.Empty;
                this.Hide();
                return true;
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "WorklistOnlyWizardPage::", "Error: " + ex.Message);
                errorMessage = ex.Message;
                return false;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(1, "WorklistOnlyWizardPage::");
            }
        }

        /// <summary>
        /// Initialize the wizard page with the study data accessor.
        /// </summary>
        /// <param name="pStudyDataAccessor"></param>
        void IAgtStudyWizardPage.Initialize(ref IAgtStudyDataAccessor pStudyDataAccessor)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(1, "WorklistOnlyWizardPage::IAgtStudyWizardPage.Initialize");
                // Stored before Init runs, because Init reads StudyInfo through this accessor to
                // learn StudyType and StudyCreatorPath.
                m_pStudyDataAccessor = pStudyDataAccessor;
                Init();


                // Clicking a cell selects the whole row, and the columns are stretched to fill the
                // grid width.
                this.ultraGridPlateAssignment.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
                this.ultraGridPlateAssignment.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
                // The column captions come from resources. Code elsewhere addresses the columns by
                // index only: 0 is the plate from the worklist and 1 is the assigned plate.
                m_PlateAssignmentDataTable = new System.Data.DataTable();
                System.Data.DataColumn column = null;
                column = new System.Data.DataColumn(Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_STR_PLATES_FROM_INPUT_FILE, typeof(string));
                m_PlateAssignmentDataTable.Columns.Add(column);
                column = new System.Data.DataColumn(Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_STR_ASSIGN_NEW_PLATE, typeof(string));
                m_PlateAssignmentDataTable.Columns.Add(column);
                // Binding creates the grid band and its columns, so Bands[0].Columns[1] below can
                // be reached only after this assignment.
                this.ultraGridPlateAssignment.DataSource = m_PlateAssignmentDataTable;

              
                // Makes the assigned-plate column a drop-down list, so its values are limited to
                // the value list attached below.
                this.ultraGridPlateAssignment.DisplayLayout.Bands[0].Columns[1].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
                this.ultraGridPlateAssignment.DisplayLayout.ValueLists.Add("AvailablePlateList");
                // Each available plate becomes one entry in the value list. An empty result leaves
                // the drop-down with no choices.
                m_AvailablePlates = PlateAssignment.GetAvailablePlateInformation();
                foreach(string item in m_AvailablePlates)
                {
                    this.ultraGridPlateAssignment.DisplayLayout.ValueLists["AvailablePlateList"].ValueListItems.Add(item);
                }
            
                // Attaching the list to column 1 only leaves column 0 as plain text.
                this.ultraGridPlateAssignment.DisplayLayout.Bands[0].Columns[1].ValueList = this.ultraGridPlateAssignment.DisplayLayout.ValueLists["AvailablePlateList"];
                
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "WorklistOnlyWizardPage::", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(1, "WorklistOnlyWizardPage::");
            }
        }

        /// <summary>
        /// Output wizzard page input data.
        /// </summary>
        /// <param name="errormessage">if an error occured, collect the error message in this variable.</param>
        /// <returns>return true if the method succeeded, other wise return false.</returns>
        bool IAgtStudyWizardPage.Output(out string errorMessage)
        {
            string sMethodName = this.GetType().Name + ".IAgtStudyWizardPage.Output()";
            Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(1, sMethodName);
           

            try
            {
                errorMessage = string.Empty;
                string studyPath = string.Empty;
                string studyName = string.Empty; ;
                string studyDir = string.Empty;
                string studyInfo = string.Empty;

                // StudyName and StudyPath are read back from StudyInfo, which
                // UpdateStudyDataAccessor wrote during WriteData. Output therefore depends on
                // WriteData having run, and the name already carries the ".s" suffix, for example
                // studies plus "A_B.s" gives studies\A_B.s.
                m_pStudyDataAccessor.Get("StudyInfo", ref studyInfo);
                AgtStudyInfoRW.IAgtStudyInfoRW studyInforw = new AgtStudyInfoRW.AgtStudyInfoRW();
                studyInforw.LoadStudyXML(studyInfo);
                studyInforw.GetStudyInfoField("StudyName", out studyName);
                studyInforw.GetStudyInfoField("StudyPath", out studyPath);

                studyDir = System.IO.Path.Combine(studyPath, studyName);
                studyInforw = null;

                // The copy is done only when both the folder and the file name are set. An empty
                // selection skips it without an error.
                if (!string.IsNullOrEmpty(this.txtWorklistFilePath.Text) && !string.IsNullOrEmpty(this.cboWorklists.Text))
                {
                    string sourceFile = System.IO.Path.Combine(this.txtWorklistFilePath.Text, this.cboWorklists.Text);

                    // The destination is <study folder>\system\<worklist file name>, so the source
                    // keeps its file name inside the study.
                    string destFile = System.IO.Path.Combine(studyDir, "system");
                    destFile = System.IO.Path.Combine(destFile, this.cboWorklists.Text);

                    // Attributes are set to Normal first, because File.Delete refuses read-only
                    // files.
                    if (System.IO.File.Exists(destFile))
                    {
                        System.IO.File.SetAttributes(destFile, System.IO.FileAttributes.Normal);
                        System.IO.File.Delete(destFile);
                    }
                    System.IO.File.Copy(sourceFile, destFile, true);
                }

                // The map file follows the same path rule as the worklist, ending up in <study
                // folder>\system\<map file name>. In worklist-only mode the map combo is normally
                // empty, so this step is skipped.
                if (!string.IsNullOrEmpty(this.txtMapFilePath.Text) && !string.IsNullOrEmpty(this.cboMapFile.Text))
                {
                    string sourceMapFile = System.IO.Path.Combine(this.txtMapFilePath.Text, this.cboMapFile.Text);

                    string destMapFile = System.IO.Path.Combine(studyDir, "system");
                    destMapFile = System.IO.Path.Combine(destMapFile, this.cboMapFile.Text);

                    if (System.IO.File.Exists(destMapFile))
                    {
                        System.IO.File.SetAttributes(destMapFile, System.IO.FileAttributes.Normal);
                        System.IO.File.Delete(destMapFile);
                    }
                    System.IO.File.Copy(sourceMapFile, destMapFile, true);
                }

                // Settings are saved last. SaveAppFile logs its own errors and swallows them, so a
                // failed save does not make Output return false.
                SaveAppFile();

                return true;
            }
            catch (System.Exception ex)
            {
                // Logs the full exception text, but returns only its message to the host.
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(1, sMethodName, ex.ToString());
                errorMessage = ex.Message;
                return false;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(1, sMethodName);
            }
        }

        /// <summary>
        /// Read wizard page input data.
        /// </summary>
        /// <param name="errormessage">if an error occured, collect the error message in this variable.</param>
        /// <returns>return true if the method succeeded, other wise return false.</returns>
        bool IAgtStudyWizardPage.ReadData(out string errorMessage)
        {
            // Reads nothing; it only traces the call and reports success.
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(1, "WorklistOnlyWizardPage::IAgtStudyWizardPage.ReadData");
                errorMessage = string.Empty;
                return true;
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "WorklistOnlyWizardPage::IAgtStudyWizardPage.ReadData", "Error: " + ex.Message);
                errorMessage = ex.Message;
                return false;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(1, "WorklistOnlyWizardPage::IAgtStudyWizardPage.ReadData");
            }
        }

        /// <summary>
        /// Release wizard page.
        /// </summary>
        void IAgtStudyWizardPage.Release()
        {
            // Only traces the call. Nothing is freed here.
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(1, "WorklistOnlyWizardPage::IAgtStudyWizardPage.Release");
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "WorklistOnlyWizardPage::IAgtStudyWizardPage.Release", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(1, "WorklistOnlyWizardPage::IAgtStudyWizardPage.Release");
            }
           
        }

        void IAgtStudyWizardPage.SetHelpFile(string helpFilePath)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(1, "WorklistOnlyWizardPage::IAgtStudyWizardPage.SetHelpFile");
                // Only the path is stored. Its existence is checked later, when F1 is pressed.
                m_HelpFilePath = helpFilePath;
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "WorklistOnlyWizardPage::IAgtStudyWizardPage.SetHelpFile", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(1, "WorklistOnlyWizardPage::IAgtStudyWizardPage.SetHelpFile");
            }
        }

        /// <summary>
        /// Show the wizard page.
        /// </summary>
        /// <param name="errormessage">if an error occured, collect the error message in this variable.</param>
        /// <returns>return true if the method succeeded, other wise return false.</returns>
        bool IAgtStudyWizardPage.Show(out string errorMessage)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(1, "WorklistOnlyWizardPage::IAgtStudyWizardPage.Show");
                errorMessage = string.Empty;
                // Any exception is reported through errorMessage and a false return rather than
                // thrown.
                this.Show();
                return true;
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "WorklistOnlyWizardPage::IAgtStudyWizardPage.Show", "Error: " + ex.Message);
                errorMessage = ex.Message;
                return false;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(1, "WorklistOnlyWizardPage::IAgtStudyWizardPage.Show");
            }
        }

        /// <summary>
        /// Validate wizard page input data.
        /// </summary>
        /// <param name="errormessage">if an error occured, collect the error message in this variable.</param>
        /// <returns>return true if the method succeeded, other wise return false.</returns>
        bool IAgtStudyWizardPage.Validate(out string errorMessage)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(1, "WorklistOnlyWizardPage::IAgtStudyWizardPage.Validate");
                errorMessage = string.Empty;
                // The validators are run again here because the focus handlers may never have
                // fired. They only recolour controls; IsWizardPageInErrorState turns those colours
                // into a failure.
                ValidateWorklistPath();
                ValidateStudyFilePath();
                ValidateSepartorChar();
                // The map folder matters only for imports, so in worklist-only mode its colour is
                // not refreshed.
                if (m_StudyType == "WorklistImport")
                {
                    ValidateMapFilePath();
                }
                // Error colours are checked before missing fields, so an invalid folder reports
                // the generic invalid-input message even when no file is chosen.
                if (IsWizardPageInErrorState())
                {
                    throw new System.Exception(Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_ERR_INVALID_INPUT_FIELDS);
                }

                if (IsMissingInputFields(out errorMessage))
                {
                    // Thrown only to reach the catch below, which copies the message into
                    // errorMessage and returns false.
                    throw new System.Exception(errorMessage);
                }
                return true;
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "WorklistOnlyWizardPage::IAgtStudyWizardPage.Validate", "Error: " + ex.Message);
                errorMessage = ex.Message;

                return false;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(1, "WorklistOnlyWizardPage::IAgtStudyWizardPage.Validate");
            }

        }

        /// <summary>
        /// Write wizard page input data.
        /// </summary>
        /// <param name="errormessage">if an error occured, collect the error message in this variable.</param>
        /// <returns>return true if the method succeeded, other wise return false.</returns>
        bool IAgtStudyWizardPage.WriteData(out string errorMessage)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(1, "WorklistOnlyWizardPage::IAgtStudyWizardPage.WriteData");
                errorMessage = string.Empty;

                if (m_StudyType == "WorklistImport")
                {
                    // LoadMappingInformation must come first: ReadCSVImportFile needs the column
                    // and value mappings, the comment settings and the worksheet name that it
                    // sets.
                    LoadMappingInformation();
                    ReadCSVImportFile(System.IO.Path.Combine(this.txtWorklistFilePath.Text, this.cboWorklists.Text));
                }
                // Runs for both study types. For imports with method copying, it reads back the
                // StudySampleList just stored by ReadCSVImportFile.
                UpdateStudyDataAccessor();

                return true;
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "WorklistOnlyWizardPage::IAgtStudyWizardPage.WriteData", "Error: " + ex.Message);
                errorMessage = ex.Message;
                return false;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(1, "WorklistOnlyWizardPage::IAgtStudyWizardPage.WriteData");
            }
        }

        #endregion

        /// <summary>
        /// Parses a comma- or tab-separated import file into &lt;SampleList&gt; XML with one
        /// &lt;SampleInfo&gt; per data row and stores it as StudySampleList. The header row names
        /// the columns, and each value is placed in the Field of its mapped column.
        /// </summary>
        private void ReadCSVImportFile(string FileName)
        {
            string sMethodName = "WorklistOnlyWizardPage.ReadCSVImportFile()";
            Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(2, sMethodName);
            // Cleared so that a header from an earlier parse cannot be used for this file.
            this.columnNames = null;            
            try
            {
                StreamReader fileRdr = null;
                string[] lineTokens;
                bool bFirstLine = false;
              
                try
                {
                    string strIsDupColumnsInInputFile = string.Empty;
                    // Duplicate input columns in the map file are checked before the file is
                    // opened. The message text returned is thrown below, which ends the parse.
                    strIsDupColumnsInInputFile = IsDuplicateColumnAvailableInMapFile();
                    if (string.IsNullOrEmpty(strIsDupColumnsInInputFile))
                    {
                        // Counts every physical line read, skipped ones included, so the
                        // syntax-error message gives the line's position in the file.
                        double dblLineCounter = 0;
                        System.Xml.XmlDocument workListXmlDoc = new System.Xml.XmlDocument();
                        workListXmlDoc.LoadXml("<?xml version=\"1.0\" encoding=\"UTF-8\" ?><SampleList></SampleList>");                        
                        System.Xml.XmlNode root = workListXmlDoc.SelectSingleNode(@"//SampleList");

                        fileRdr = new StreamReader(FileName);
                        if (fileRdr == null)
                        {
                            throw new Exception(Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_STR_FILE_READ_FAILED + FileName);
                        }
                        // Shared by the leading-line skip and by empty lines.
                        int skippedLines = 0;
                        while (!fileRdr.EndOfStream)
                        {
                            // read a line
                            lineTokens = null;
                            
                                string sLine = fileRdr.ReadLine();
                                dblLineCounter = dblLineCounter + 1;
                                if (string.IsNullOrEmpty(sLine) || skippedLines < m_SampleListInputFileCommentedLines)
                                {
                                    Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceInfo(2, sMethodName, "Skipping blank file row");
                                    skippedLines++;
                                    continue;
                                }
                                else if (sLine.Length > 2 && sLine.StartsWith(m_CommentLineCharacter))
                                {
                                    Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceInfo(2, sMethodName, "Skipping blank file row");
                                    continue;
                                }
                                else
                                {

                                    char[] lineTokenChars = new char[2] { '\t', ',' };
                                    // Tabs and commas both split tokens. Quotes are removed only
                                    // afterwards, so a comma inside quoted text still splits that
                                    // value.
                                    lineTokens = sLine.Split(lineTokenChars);

                                    // Strips one leading and one trailing quote from each token in
                                    // place.
                                    CheckForDoubleQuotes(ref lineTokens);

                                    if (lineTokens.GetUpperBound(0) - lineTokens.GetLowerBound(0) + 1 <= 0)
                                    {
                                        Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceInfo(2, sMethodName, "Skipping blank file row");
                                        continue;
                                    }

                                    // The first line that survives the skips is taken as the
                                    // header row; data rows start with the next one.
                                    if (!bFirstLine)
                                    {
                                        this.columnNames = lineTokens;
                                        bFirstLine = true;
                                        continue;
                                    }
                                    if (lineTokens.Length > 0)
                                    {
                                        // Each row starts from a fresh template holding every
                                        // mapped and system field with its default value. Columns
                                        // absent from the row keep those defaults.
                                        string tmpWorklistXml = GetDefaultSampleInfoXMLString();

                                        // Columns are taken in header order. A row with fewer
                                        // tokens than the header throws: with 3 header names and
                                        // the row "A,B", i = 2 has no token. Extra tokens are
                                        // ignored.
                                        for (int i = columnNames.GetLowerBound(0); i <= columnNames.GetUpperBound(0); i++)
                                        {
                                            string displayColumnName = string.Empty;
                                            string defaultColumnValue = string.Empty;
                                            string strInputColumnName = columnNames[i];
                                            string importDataValeu = string.Empty;
                                            // An input column with no mapping returns an empty
                                            // name and is passed over below, so unmapped columns
                                            // are dropped silently.
                                            string mappedName = GetMappedColumnName(m_SampleListWorksheetName, strInputColumnName, out displayColumnName, out defaultColumnValue);

                                            if (i < lineTokens.Length)
                                            {
                                                importDataValeu = lineTokens[i];
                                            }
                                            else
                                            {
                                                string error = string.Format(Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_ERR_IMPORT_FILE_SYNTAX_ERROR, dblLineCounter);
                                                throw new Exception(error);
                                            }

                                            if (!string.IsNullOrEmpty(mappedName))
                                            {
                                                // check the value mapping if any then assign that value
                                                string mappedValue = GetMappedColumnValue("SampleList", strInputColumnName, importDataValeu);

                                                // With method copying on, a Method value is turned
                                                // into a full path and must name an existing folder,
                                                // or the whole import fails.
                                                if (chkCopyMethods.Checked && mappedName == "Method")
                                                {
                                                    mappedValue = ValidateMethodInImportFile(mappedValue);
                                                }

                                                // Writes the value into the template Field whose
                                                // Name and DisplayName both match.
                                                UpdateSampleInfoXMLString(mappedName, displayColumnName, mappedValue, ref tmpWorklistXml);
                                            }
                                        }
                                        System.Xml.XmlNode sampleInfoXMLNode;
                                        // The row template is parsed again and its children are
                                        // moved under a new SampleInfo element created in the
                                        // SampleList document, because nodes from another document
                                        // cannot be appended directly.
                                        sampleInfoXMLNode = workListXmlDoc.CreateNode(System.Xml.XmlNodeType.Element, "SampleInfo", "");
                                        System.Xml.XmlDocument sampleInfoTempXMLDoc = new System.Xml.XmlDocument();
                                        sampleInfoTempXMLDoc.LoadXml(tmpWorklistXml);
                                        sampleInfoXMLNode.InnerXml = sampleInfoTempXMLDoc.SelectSingleNode(@"SampleInfo").InnerXml;
                                        root.AppendChild(sampleInfoXMLNode);
                                    }
                                }

                            
                        }
                        // A file holding only a header, or nothing but skipped lines, stores an
                        // empty <SampleList>.
                        m_pStudyDataAccessor.Set("StudySampleList", workListXmlDoc.InnerXml);
                    }
                    else
                    {
                        throw new Exception(strIsDupColumnsInInputFile);
                    }
                }
                catch
                {
                    throw;
                }
                finally
                {
                    // The reader is closed whether the parse succeeds or fails.
                    if (fileRdr != null)
                    {
                        fileRdr.Close();
                    }
                }
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(2, sMethodName, ex.ToString());                
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(2, "WorklistOnlyWizardPage::ReadCSVImportFile");
            }
        }

        /// <summary>
        /// Resolves a Method value to a full path and requires it to be an existing folder. A
        /// relative value such as "Assay.m" becomes &lt;m_PicardCustomerHome&gt;\methods\Assay.m. A
        /// rooted value is only checked, and the resolved path is returned.
        /// </summary>
        private string ValidateMethodInImportFile(string method)
        {
            string importFileName = string.Empty;

            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(3, "WorklistOnlyWizardPage::ValidateMethodInImportFile");
                string importMethodFileName = Path.GetFileName(method);

                if (!Path.IsPathRooted(method))
                {
                    string picardMethodsFileName = string.Empty;
                    picardMethodsFileName = Path.Combine(m_PicardCustomerHome, "methods\\");
                    method = Path.Combine(picardMethodsFileName, method);
                }
                // Directory.Exists is used because the method is a folder. A missing folder throws
                // with the resolved path in the message.
                if (!Directory.Exists(method))
                {
                    throw new Exception(string.Format(Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_ERR_NO_METHOD_SPECIFIED_IMPORTFILE, method));
                }
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(3, "WorklistOnlyWizardPage::ValidateMethodInImportFile", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(3, "WorklistOnlyWizardPage::ValidateMethodInImportFile");
            }
            return method;
        }

        /// <summary>
        /// Checks each non-empty header name for a column mapping on the sample-list worksheet. It
        /// gathers one message line per unmapped name and throws them together, so the user sees
        /// every missing mapping at once.
        /// </summary>
        private void IsColumnAvailableInMapFile(string[] columnnames)
        {
            string error = string.Empty;
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(3, "WorklistOnlyWizardPage::IsColumnAvailableInMapFile");

                foreach (string columnName in columnnames)
                {
                    string columnDisplayName = string.Empty;
                    string columnDefaultValue = string.Empty;

                    if (!string.IsNullOrEmpty(columnName))
                    {
                        string mappedColumnName = GetMappedColumnName(m_SampleListWorksheetName, columnName, out columnDisplayName, out columnDefaultValue);

                        if (string.IsNullOrEmpty(mappedColumnName))
                        {
                            error = error + string.Format(Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_ERR_NO_MAPCOLUMN_SPECIFIED, columnName) + System.Environment.NewLine;
                        }
                    }
                }

                if (!string.IsNullOrEmpty(error))
                {
                    throw new System.Exception(error);
                }
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(3, "WorklistOnlyWizardPage::IsColumnAvailableInMapFile", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(3, "WorklistOnlyWizardPage::IsColumnAvailableInMapFile");
            }
        }

        /// <summary>
        /// Returns one error line for each repeated InputColumn among the sample-list worksheet
        /// mappings, or an empty string when none repeat. A name listed three times gives two
        /// lines. The comparison is case-sensitive through Hashtable's default key equality.
        /// </summary>
        private string IsDuplicateColumnAvailableInMapFile()
        {
            string errors = string.Empty;
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(2, "WorklistOnlyWizardPage::IsDuplicateColumnAvailableInMapFile");
                
                // Created lazily on the first matching mapping. It is needed only for the length
                // of this scan.
                Hashtable DuplicateColumnNamesInputFile = null;
                foreach (ColumnMappingInfo info in this.columnMappings)
                {
                    if (info.m_WorksheetName.Equals(m_SampleListWorksheetName))
                    {
                        if (DuplicateColumnNamesInputFile == null)
                        {
                            DuplicateColumnNamesInputFile = new Hashtable();
                        }
                        if (!DuplicateColumnNamesInputFile.Contains(info.m_InputColumnName))
                        {
                            DuplicateColumnNamesInputFile.Add(info.m_InputColumnName, null);
                        }
                        else
                        {
                            errors = errors + string.Format(Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_ERR_MORE_INPUTCOLUMN_SPECIFIED, info.m_InputColumnName) + System.Environment.NewLine;
                        }
                    }
                }
                DuplicateColumnNamesInputFile = null;
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(2, "WorklistOnlyWizardPage::IsDuplicateColumnAvailableInMapFile", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(2, "WorklistOnlyWizardPage::IsDuplicateColumnAvailableInMapFile");
            }
            return errors;
        }


        /// <summary>
        /// Builds the per-row SampleInfo template: Version 1.0, then one Field per mapping on the
        /// sample-list worksheet in map-file order, carrying its default value, data type, units
        /// and field type. System columns are appended after that.
        /// </summary>
        private string GetDefaultSampleInfoXMLString()
        {
            string sampleInfoXMLString = string.Empty;
            System.Xml.XmlDocument sampleInfoDocument = new System.Xml.XmlDocument();
            sampleInfoDocument.LoadXml("<SampleInfo><Version>1.0</Version></SampleInfo>");
            System.Xml.XmlNode sampleInfoRootNode = sampleInfoDocument.SelectSingleNode(@"//SampleInfo");
            foreach (ColumnMappingInfo info in this.columnMappings)
            {
                if (info.m_WorksheetName.Equals(m_SampleListWorksheetName))
                {
                    System.Xml.XmlNode fieldNode = sampleInfoDocument.CreateNode(System.Xml.XmlNodeType.Element, "Field", "");

                    System.Xml.XmlNode nameNode = sampleInfoDocument.CreateNode(System.Xml.XmlNodeType.Element, "Name", "");
                    nameNode.InnerText = info.m_MappedColumnName;
                    fieldNode.AppendChild(nameNode);

                    System.Xml.XmlNode displayNameNode = sampleInfoDocument.CreateNode(System.Xml.XmlNodeType.Element, "DisplayName", "");
                    displayNameNode.InnerText = info.m_MapColumnDisplayName;
                    fieldNode.AppendChild(displayNameNode);

                    System.Xml.XmlNode valueNode = sampleInfoDocument.CreateNode(System.Xml.XmlNodeType.Element, "Value", "");
                    valueNode.InnerText = info.m_MapColumnDefaultValue;
                    fieldNode.AppendChild(valueNode);

                    System.Xml.XmlNode dataTypeNode = sampleInfoDocument.CreateNode(System.Xml.XmlNodeType.Element, "DataType", "");
                    dataTypeNode.InnerText = info.m_MapColumnDataType;
                    fieldNode.AppendChild(dataTypeNode);

                    System.Xml.XmlNode unitsNode = sampleInfoDocument.CreateNode(System.Xml.XmlNodeType.Element, "Units", "");
                    unitsNode.InnerText = info.m_MapColumnUnits;
                    fieldNode.AppendChild(unitsNode);

                    System.Xml.XmlNode fieldTypeNode = sampleInfoDocument.CreateNode(System.Xml.XmlNodeType.Element, "FieldType", "");
                    fieldTypeNode.InnerText = info.m_MapColumnFieldType;
                    fieldNode.AppendChild(fieldTypeNode);

                    sampleInfoRootNode.AppendChild(fieldNode);
                }                
            }

            // Appends worklist system columns that no mapping targets, so every row still carries
            // them with their default values.
            UpdateSampleInfoForSystemColumns(ref sampleInfoDocument, ref sampleInfoRootNode);

            sampleInfoXMLString = sampleInfoDocument.InnerXml;
            return sampleInfoXMLString;
        }

        /// <summary>
        /// Reads the static column list from Configuration\system\default\WklsColumns.xml under
        /// m_PicardCustomerHome. Each column not already a mapping target gets a Field with
        /// FieldType "System" and a default value from GetWorklistColumnDefaultValue. A missing
        /// file adds nothing.
        /// </summary>
        private void UpdateSampleInfoForSystemColumns(ref System.Xml.XmlDocument xmlSampleInfoDocument, ref System.Xml.XmlNode nodeSampleInfo)
        {
            // Any exception is caught and dropped by the empty handler below, leaving the template
            // with whatever fields were appended before the failure.
            try
            {
                string fileContents = string.Empty;
                fileContents = System.IO.Path.Combine(m_PicardCustomerHome, "Configuration\\system\\default\\WklsColumns.xml");
                if (System.IO.File.Exists(fileContents))
                {
                    System.Xml.XmlDocument wklxColsDocument = new System.Xml.XmlDocument();
                    // With no resolver, the XML loader does not fetch external resources such as
                    // DTDs.
                    wklxColsDocument.XmlResolver = null;
                    wklxColsDocument.Load(fileContents);
                    System.Xml.XmlNodeList stcColList = wklxColsDocument.SelectNodes(@"//WorklistColumns/StaticColumns/StaticColumn");
                    if (stcColList.Count > 0)
                    {
                        foreach (System.Xml.XmlNode colEntry in stcColList)
                        {
                            string columnName = colEntry.SelectSingleNode("Name").InnerText;
                            string displayName = colEntry.SelectSingleNode("DisplayName").InnerText;

                            bool ismapped = true;
                            // The check runs against mapped (target) column names, so a mapping
                            // that writes to a system column suppresses its default Field here.
                            ismapped = IsWorklistSystemColumnMapped(m_SampleListWorksheetName, columnName);

                            if (ismapped == false)
                            {
                                System.Xml.XmlNode fieldNode = xmlSampleInfoDocument.CreateNode(System.Xml.XmlNodeType.Element, "Field", "");

                                System.Xml.XmlNode nameNode = xmlSampleInfoDocument.CreateNode(System.Xml.XmlNodeType.Element, "Name", "");
                                nameNode.InnerText = columnName;
                                fieldNode.AppendChild(nameNode);

                                System.Xml.XmlNode displayNameNode = xmlSampleInfoDocument.CreateNode(System.Xml.XmlNodeType.Element, "DisplayName", "");
                                displayNameNode.InnerText = displayName;
                                fieldNode.AppendChild(displayNameNode);

                                System.Xml.XmlNode valueNode = xmlSampleInfoDocument.CreateNode(System.Xml.XmlNodeType.Element, "Value", "");
                                valueNode.InnerText = GetWorklistColumnDefaultValue(columnName);
                                fieldNode.AppendChild(valueNode);

                                System.Xml.XmlNode dataTypeNode = xmlSampleInfoDocument.CreateNode(System.Xml.XmlNodeType.Element, "DataType", "");
                                dataTypeNode.InnerText = string.Empty;
                                fieldNode.AppendChild(dataTypeNode);

                                System.Xml.XmlNode unitsNode = xmlSampleInfoDocument.CreateNode(System.Xml.XmlNodeType.Element, "Units", "");
                                unitsNode.InnerText = string.Empty;
                                fieldNode.AppendChild(unitsNode);

                                System.Xml.XmlNode fieldTypeNode = xmlSampleInfoDocument.CreateNode(System.Xml.XmlNodeType.Element, "FieldType", "");
                                fieldTypeNode.InnerText = "System";
                                fieldNode.AppendChild(fieldTypeNode);

                                nodeSampleInfo.AppendChild(fieldNode);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fixed defaults for known system columns. Names are matched exactly, including "Inj Vol
        /// (µl)", and unknown, null or empty names give an empty string.
        /// </summary>
        private string GetWorklistColumnDefaultValue(string wklsSystemColName)
        {
            string defaultValue = string.Empty;
            if (!string.IsNullOrEmpty(wklsSystemColName))
            {
                switch (wklsSystemColName)
                {
                    case "Plate Code":
                        defaultValue = "PlateOrVial";
                        break;
                    case "Sample Type":
                        defaultValue = "Sample";
                        break;
                    case "Method Type":
                        defaultValue = "Method No Override";
                        break;
                    case "Balance Override":
                        defaultValue = "No Override";
                        break;
                    case "Inj Vol (µl)":
                        defaultValue = "-1";
                        break;
                    case "Equilib Time (min)":
                        defaultValue = "0";
                        break;
                    case "Dilution":
                        defaultValue = "1";
                        break;
                    case "Wt/Vol":
                        defaultValue = "0";
                        break;

                }
            }
            return defaultValue;
        }

        /// <summary>
        /// Returns true when any mapping on the given worksheet has the given name as its target
        /// column. Despite the parameter name, it is compared with m_MappedColumnName, not with the
        /// input column.
        /// </summary>
        private bool IsWorklistSystemColumnMapped(string worksheetName, string inputColumnName)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(3, "WorklistOnlyWizardPage::IsWorklistSystemColumnMapped");
                bool isMapped = false;
                foreach (ColumnMappingInfo info in this.columnMappings)
                {
                    if (info.m_WorksheetName.Equals(worksheetName) && info.m_MappedColumnName.Equals(inputColumnName))
                    {
                        isMapped = true;
                        break;
                    }
                }
                return isMapped;
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(3, "WorklistOnlyWizardPage::IsWorklistSystemColumnMapped", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(3, "WorklistOnlyWizardPage::IsWorklistSystemColumnMapped");
            }
        }
        /// <summary>
        /// Parses the template XML, sets the Value of the first Field whose Name and DisplayName
        /// both match, and writes the XML back. Matching on DisplayName as well lets several fields
        /// share one Name, such as the SampleInformation fields made from Partial Sample
        /// Information mappings. With no match, the string is left unchanged.
        /// </summary>
        private void UpdateSampleInfoXMLString(string mappedColumnName, string columnDisplayName, string columnValue, ref string sampleInfoXMLString)
        {
            System.Xml.XmlDocument sampleInfoDocument = new System.Xml.XmlDocument();
            sampleInfoDocument.LoadXml(sampleInfoXMLString);

            System.Xml.XmlNodeList nodeList = sampleInfoDocument.SelectNodes(@"//Field");
            foreach (System.Xml.XmlNode node in nodeList)
            {
                System.Xml.XmlNode nameNode = node.SelectSingleNode(@"Name");
                System.Xml.XmlNode displayNameNode = node.SelectSingleNode(@"DisplayName");
                if (nameNode.InnerText.Equals(mappedColumnName) && displayNameNode.InnerText.Equals(columnDisplayName))
                {
                    System.Xml.XmlNode valueNode = nameNode.ParentNode.SelectSingleNode(@"Value");
                    valueNode.InnerText = columnValue;
                    break;
                }
            }

            sampleInfoXMLString = sampleInfoDocument.InnerXml;
        }

        /// <summary>
        /// Finds the first mapping on the given worksheet whose input column equals the given name.
        /// It returns the target name and sets the display name and default value through the out
        /// parameters. With no match, all three are empty.
        /// </summary>
        private string GetMappedColumnName(string worksheetName, string inputColumnName, out string columnDisplayName, out string columnDefaultValue)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(3, "WorklistOnlyWizardPage::GetMappedColumnName");
                string mappedColumnName = string.Empty;
                columnDisplayName = string.Empty;
                columnDefaultValue = string.Empty;
                foreach (ColumnMappingInfo info in this.columnMappings)
                {
                    if (info.m_WorksheetName.Equals(worksheetName) && info.m_InputColumnName.Equals(inputColumnName))
                    {
                        mappedColumnName = info.m_MappedColumnName;
                        columnDisplayName = info.m_MapColumnDisplayName;
                        columnDefaultValue = info.m_MapColumnDefaultValue;
                        break;
                    }
                }
                return mappedColumnName;
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(3, "WorklistOnlyWizardPage::GetMappedColumnName", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(3, "WorklistOnlyWizardPage::GetMappedColumnName");
            }
        }

        /// <summary>
        /// Returns the input unchanged when no mapping matches. The match is exact and
        /// case-sensitive on category, input column and import string.
        /// </summary>
        private string GetMappedColumnValue(string worksheetName, string inputColumnName, string inputColumnValue)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(3, "WorklistOnlyWizardPage::GetMappedColumnValue");
                string mappedColumnValue = inputColumnValue;
                // Example: with the mapping SampleList / Type / "S" → "Sample", the value "S"
                // becomes "Sample", while "s" or "S " is returned as it is.
                foreach (DataValueMappingInfo info in m_arrDataValueMapping)
                {
                    if (info.MapCategory.Equals(worksheetName) && info.InputColumn.Equals(inputColumnName) && info.ImportDataString.Equals(inputColumnValue))
                    {
                        mappedColumnValue = info.MappedString;
                        break;
                    }
                }
                return mappedColumnValue;
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(3, "WorklistOnlyWizardPage::GetMappedColumnValue", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(3, "WorklistOnlyWizardPage::GetMappedColumnValue");
            }
        }

        /// <summary>
        /// Removes one leading and one trailing double quote from each token in place, so "\"Vial
        /// 1\"" becomes Vial 1. A token that is a single quote character becomes empty, and quotes
        /// inside a token stay.
        /// </summary>
        private void CheckForDoubleQuotes(ref string[] arrTokens)
        {
            for (int i = arrTokens.GetLowerBound(0); i <= arrTokens.GetUpperBound(0); i++)
            {
                string token = arrTokens[i];
                if (token.StartsWith("\""))
                {
                    token = token.Remove(0, 1);
                }
                if (token.EndsWith("\""))
                {
                    token = token.Remove(token.LastIndexOf("\""));
                }
                arrTokens[i] = token;
            }
        }

        /// <summary>
        /// Loads the chosen map file: the comment settings, the column mappings and the value
        /// mappings. WriteData calls it before ReadCSVImportFile, which relies on all three.
        /// </summary>
        private void LoadMappingInformation()
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(2, "WorklistOnlyWizardPage::LoadMappingInformation");
                bool isSampleLisstWorkSheetNameUpdated = false;        
                string iniXMLFileName = System.IO.Path.Combine(this.txtMapFilePath.Text, this.cboMapFile.Text);
                System.Xml.XmlDocument mapInfoCollection = new System.Xml.XmlDocument();
                mapInfoCollection.XmlResolver = null;
                mapInfoCollection.Load(iniXMLFileName);
                System.Xml.XmlNodeList columnMapping = mapInfoCollection.SelectNodes(@"//MapInfo/SampleList/ColumnMappings/ColumnMapping");
                System.Xml.XmlNode inputCommentLineCount = mapInfoCollection.SelectSingleNode(@"//MapInfo/Settings/First_lines_as_comment");
                // A missing, empty or non-numeric setting leaves the previous count in place; the
                // field is not reset to 0 here.
                if (inputCommentLineCount != null && !string.IsNullOrEmpty(inputCommentLineCount.InnerText))
                {
                    int intCommentLines = 0;
                    if (int.TryParse(inputCommentLineCount.InnerText, out intCommentLines))
                    {
                        m_SampleListInputFileCommentedLines = intCommentLines;
                    }
                    
                }

                System.Xml.XmlNode commentCharacterNode = mapInfoCollection.SelectSingleNode(@"//MapInfo/Settings/Character_to_mark_as_comment");
                if (commentCharacterNode != null && ! string.IsNullOrEmpty(commentCharacterNode.InnerText))
                {
                    m_CommentLineCharacter = commentCharacterNode.InnerText;
                }

                // Sized to the exact node count. A map file with no ColumnMapping nodes leaves an
                // empty array, so every input column is treated as unmapped.
                columnMappings = new ColumnMappingInfo[columnMapping.Count];
                
                int index = 0;
                foreach (System.Xml.XmlNode nodeColumnMapping in columnMapping)
                {
                    ColumnMappingInfo mapInfoNew = new ColumnMappingInfo();
                    // These four child elements are required. A missing one makes SelectSingleNode
                    // return null and the property access throw, which is logged and rethrown, so
                    // WriteData fails.
                    mapInfoNew.m_WorksheetName = nodeColumnMapping.SelectSingleNode(@"Worksheet").InnerText;
                    mapInfoNew.m_InputColumnName = nodeColumnMapping.SelectSingleNode(@"InputColumn").InnerText;
                    mapInfoNew.m_MappedColumnName = nodeColumnMapping.SelectSingleNode(@"MapColumnName").InnerText;
                    mapInfoNew.m_MapColumnDefaultValue = nodeColumnMapping.SelectSingleNode(@"MapColumnDefaultValue").InnerText;

                    // Display name, data type, units and field type are optional. When absent, the
                    // field is not set on the new ColumnMappingInfo.
                    System.Xml.XmlNode displayName = nodeColumnMapping.SelectSingleNode(@"MapColumnDisplayName");
                    if (displayName != null)
                    {
                        mapInfoNew.m_MapColumnDisplayName = displayName.InnerText;
                    }

                    System.Xml.XmlNode dataType = nodeColumnMapping.SelectSingleNode(@"MapColumnDataType");
                    if (dataType != null)
                    {
                        mapInfoNew.m_MapColumnDataType = dataType.InnerText;
                    }

                    System.Xml.XmlNode units = nodeColumnMapping.SelectSingleNode(@"MapColumnUnits");
                    if (units != null)
                    {
                        mapInfoNew.m_MapColumnUnits = units.InnerText;
                    }

                    System.Xml.XmlNode fieldType = nodeColumnMapping.SelectSingleNode(@"MapColumnFieldType");
                    if (fieldType != null)
                    {
                        mapInfoNew.m_MapColumnFieldType = fieldType.InnerText;
                        // A field type of Partial Sample Information, in any letter case, forces
                        // the target name to SampleInformation. These fields are then told apart
                        // by DisplayName in UpdateSampleInfoXMLString.
                        if (fieldType.InnerText.Equals(@"Partial Sample Information", StringComparison.CurrentCultureIgnoreCase))
                        {
                            mapInfoNew.m_MappedColumnName = @"SampleInformation";
                        }
                    }

                    System.Xml.XmlNode defaultValue = nodeColumnMapping.SelectSingleNode(@"MapColumnDefaultValue");
                    if (defaultValue != null)
                    {
                        mapInfoNew.m_MapColumnDefaultValue = defaultValue.InnerText;
                    }

                    this.columnMappings[index++] = mapInfoNew;
                    // The Worksheet of the first mapping becomes the worksheet name for every
                    // later lookup, so mappings naming another worksheet are filtered out.
                    if (!isSampleLisstWorkSheetNameUpdated)
                    {
                        m_SampleListWorksheetName = mapInfoNew.m_WorksheetName;
                        isSampleLisstWorkSheetNameUpdated = true;
                    }
                }

                // All four children, MapCategory, InputColumn, ImportDataString and MapTo, are
                // required for each DataValueMapping, for the same null reason as above.
                System.Xml.XmlNodeList dataValueMap = mapInfoCollection.SelectNodes(@"//MapInfo/SampleList/DataValueMappings/DataValueMapping");

                m_arrDataValueMapping = new DataValueMappingInfo[dataValueMap.Count];
                
                index = 0;
                foreach (System.Xml.XmlNode nodedataValueMap in dataValueMap)
                {
                    DataValueMappingInfo dataValueInfoNew = new DataValueMappingInfo();
                    dataValueInfoNew.MapCategory = nodedataValueMap.SelectSingleNode(@"MapCategory").InnerText;
                    dataValueInfoNew.InputColumn = nodedataValueMap.SelectSingleNode(@"InputColumn").InnerText;
                    dataValueInfoNew.ImportDataString = nodedataValueMap.SelectSingleNode(@"ImportDataString").InnerText;
                    dataValueInfoNew.MappedString = nodedataValueMap.SelectSingleNode(@"MapTo").InnerText;

                    m_arrDataValueMapping[index++] = dataValueInfoNew;
                }
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(2, "WorklistOnlyWizardPage::LoadMappingInformation", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(2, "WorklistOnlyWizardPage::LoadMappingInformation");
            }
        }
        /// <summary>
        /// Recolours the separator box when the user leaves it. Errors are only logged, so a focus
        /// change never raises them.
        /// </summary>
        private void txtSeparator_LostFocus(object sender, EventArgs e)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(1, "WorklistOnlyWizardPage::txtSeparator_LostFocus");
                ValidateSepartorChar();
            }
            catch (System.Exception exception)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "WorklistOnlyWizardPage::txtSeparator_LostFocus", "Error: " + exception.Message);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(1,"WorklistOnlyWizardPage::txtSeparator_LostFocus");
            }
        }

        /// <summary>
        /// Recolours the study folder box on focus loss; errors are only logged.
        /// </summary>
        private void txtStudyFilePath_LostFocus(object sender, EventArgs e)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(1, "WorklistOnlyWizardPage::txtStudyFilePath_LostFocus");
                ValidateStudyFilePath();
            }
            catch (System.Exception exception)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "WorklistOnlyWizardPage::txtStudyFilePath_LostFocus", "Error: " + exception.Message);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(1, "WorklistOnlyWizardPage::txtStudyFilePath_LostFocus");
            }
        }

        /// <summary>
        /// Recolours the worklist folder box on focus loss; errors are only logged.
        /// </summary>
        private void txtWorklistFilePath_LostFocus(object sender, EventArgs e)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(1, "WorklistOnlyWizardPage::txtWorklistFilePath_LostFocus");
                ValidateWorklistPath();
            }
            catch (System.Exception exception)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "WorklistOnlyWizardPage::txtWorklistFilePath_LostFocus", "Error: " + exception.Message);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(1, "WorklistOnlyWizardPage::txtWorklistFilePath_LostFocus");
            }
        }

        private void btnWorklistFilePathBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(1, "WorklistOnlyWizardPage::btnWorklistFilePathBrowse_Click");
                this.folderBrowserDialog.Description = Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_STR_WORKLIST_DIR_SELECTION;
                // Starts in <m_PicardCustomerHome>\worklists when the box is empty or flagged, and
                // otherwise in the folder already entered.
                if (string.IsNullOrEmpty(this.txtWorklistFilePath.Text) || this.txtWorklistFilePath.BackColor == Globals.ERROR_COLOR)
                {
                    this.folderBrowserDialog.SelectedPath = System.IO.Path.Combine(m_PicardCustomerHome, "worklists\\");
                }
                else
                {
                    this.folderBrowserDialog.SelectedPath = this.txtWorklistFilePath.Text;
                }

                if (this.folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    // Setting Text raises txtWorklistFilePath_TextChanged at once. That handler
                    // reads the colour left by the previous validation, because
                    // ValidateWorklistPath runs only after this assignment.
                    this.txtWorklistFilePath.Text = this.folderBrowserDialog.SelectedPath;

                    ValidateWorklistPath();
                }
            }
            catch (System.Exception exception)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "WorklistOnlyWizardPage::btnWorklistFilePathBrowse_Click", "Error: " + exception.Message);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(1, "WorklistOnlyWizardPage::btnWorklistFilePathBrowse_Click");
            }
        }

        private void btnMapFilePathBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(1, "WorklistOnlyWizardPage::btnMapFilePathBrowse_Click");
                this.folderBrowserDialog.Description = Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_STR_MAPFILE_DIR_SELECTION;
                if (string.IsNullOrEmpty(this.txtMapFilePath.Text) || this.txtMapFilePath.BackColor == Globals.ERROR_COLOR)
                {
                    // Starts under m_PicardCustomerHome combined with m_StudyCreatorPath. If
                    // m_StudyCreatorPath is rooted, Path.Combine returns it unchanged.
                    this.folderBrowserDialog.SelectedPath = System.IO.Path.Combine(m_PicardCustomerHome, m_StudyCreatorPath);
                }
                else
                {
                    this.folderBrowserDialog.SelectedPath = this.txtMapFilePath.Text;
                }

                if (this.folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    this.txtMapFilePath.Text = this.folderBrowserDialog.SelectedPath;

                    ValidateMapFilePath();
                }
            }
            catch (System.Exception exception)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "WorklistOnlyWizardPage::btnMapFilePathBrowse_Click", "Error: " + exception.Message);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(1, "WorklistOnlyWizardPage::btnMapFilePathBrowse_Click");
            }
        }

        private void btnStudyFilePathBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(1, "WorklistOnlyWizardPage::btnStudyFilePathBrowse_Click");
                this.folderBrowserDialog.Description = Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_STR_STUDYFILE_DIR_SELECTION;
                // Starts in <m_PicardCustomerHome>\studies when the box is empty or flagged.
                if (string.IsNullOrEmpty(this.txtStudyFilePath.Text) || this.txtStudyFilePath.BackColor == Globals.ERROR_COLOR)
                {
                    this.folderBrowserDialog.SelectedPath = System.IO.Path.Combine(m_PicardCustomerHome, "studies");
                }
                else
                {
                    this.folderBrowserDialog.SelectedPath = this.txtStudyFilePath.Text;
                }

                if (this.folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    this.txtStudyFilePath.Text = this.folderBrowserDialog.SelectedPath;

                    ValidateStudyFilePath();
                }
            }
            catch (System.Exception exception)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "WorklistOnlyWizardPage::btnStudyFilePathBrowse_Click", "Error: " + exception.Message);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(1, "WorklistOnlyWizardPage::btnStudyFilePathBrowse_Click");
            }
        }

        private void WorklistOnlyWizardPage_Load(object sender, EventArgs e)
        {
            // Runs after Initialize, so m_StudyType and m_PicardCustomerHome are already known
            // when the defaults are chosen.
            bUpdating = false;
            this.chkUseSeparator.Enabled = true;
            this.txtSeparator.Enabled = true;

            this.txtWorklistFilePath.Enabled = false;
            this.txtStudyFilePath.Enabled = false;

            // Colours are reset before the folder texts are set, so the TextChanged handlers see
            // no error colour and fill the file combos.
            this.txtWorklistFilePath.BackColor = SystemColors.Window;
            this.txtStudyFilePath.BackColor = SystemColors.Window;
            this.txtSeparator.BackColor = SystemColors.Window;
            this.cboSubmitter.BackColor = SystemColors.Window;

            // The separator always starts from the resource value. A saved setting can then
            // replace it in LoadSettings.
            this.txtSeparator.Text = Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_STR_STUDYNAME_SEPARATOR_CHAR;
            // Setting these texts fills the worklist and map combos through their TextChanged
            // handlers. An unrecognised study type leaves the worklist folder empty.
            if (m_StudyType == "WorklistImport")
            {
                txtWorklistFilePath.Text = System.IO.Path.Combine(m_PicardCustomerHome, "worklist_import\\");
                txtMapFilePath.Text = System.IO.Path.Combine(m_PicardCustomerHome, "worklist_import\\");
            }
            else if (m_StudyType == "WorklistOnly")
            {
                txtWorklistFilePath.Text = System.IO.Path.Combine(m_PicardCustomerHome, "worklists\\");
            }
            txtStudyFilePath.Text = System.IO.Path.Combine(m_PicardCustomerHome, "studies");

            // Fills both combos with the four captions, then rebuilds them with bUpdating set so
            // the combo handlers ignore the changes.
            InitializeStudyNameItemCombos();

            bUpdating = true;
            UpdateStudyNameCombos();
            bUpdating = false;
            // For Checking AppStore File            
            if (!string.IsNullOrEmpty(m_StudyCreatorPath) || !string.IsNullOrEmpty(m_StudyType))
            {
                string appstorefile=string.Empty;
                // Passing true only builds the path and does not create the appstore folder.
                // Settings are restored only when the file already exists.
                appstorefile = GetAppFileName(true);
                if (System.IO.File.Exists(appstorefile))
                {
                    LoadSettings(appstorefile);
                }
                else
                {
                    // With no saved settings, the name defaults to date plus blank, and the combos
                    // are rebuilt for that pair.
                    cboStudyNameItem1.Text = Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_SUBFOLDER_DATE;
                    STUDYNAME_ITEM1_ID = "DAT";
                    cboStudyNameItem2.Text = Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_SUBFOLDER_BLANK;
                    STUDYNAME_ITEM2_ID = "BLK";
                    bUpdating = true;
                    UpdateStudyNameCombos();
                    bUpdating = false;
                }
            }
            else
            {
                cboStudyNameItem1.Text = Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_SUBFOLDER_DATE;
                STUDYNAME_ITEM1_ID = "DAT";
                cboStudyNameItem2.Text = Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_SUBFOLDER_BLANK;
                STUDYNAME_ITEM2_ID = "BLK";
                bUpdating = true;
                UpdateStudyNameCombos();
                bUpdating = false;
            }
            
            // A logged-in user becomes the only submitter and the combo is locked. This depends on
            // SetComplianceObjects having run before Load.
            if (!string.IsNullOrEmpty(this.m_UserName))
            {
                this.cboSubmitter.Items.Add(this.m_UserName);
                this.cboSubmitter.Text = this.m_UserName;
                this.cboSubmitter.Enabled = false;
                this.cboSubmitter.DropDownStyle = ComboBoxStyle.DropDownList;
            }
        }
        /// <summary>
        /// Only text that is not one of the four captions is checked, which means custom text typed
        /// into the editable combo. It is flagged when blank after trimming or when it holds a
        /// character illegal in file names, such as "Run:1".
        /// </summary>
        private void cboStudyNameItem1_TextChanged(object sender, EventArgs e)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(1, "WorklistOnlyWizardPage::cboStudyNameItem1_TextChanged");
                if (!bUpdating)
                {
                    if (IsSubFolderCustomeNameDataItem(this.cboStudyNameItem1.Text))
                    {
                        char[] invalidFileChars = Path.GetInvalidFileNameChars();
                        bool isValidName = true;
                        if (string.IsNullOrEmpty(this.cboStudyNameItem1.Text.Trim()))
                        {
                            isValidName = false;
                        }
                        else
                        {
                            for (int i = invalidFileChars.GetLowerBound(0); i <= invalidFileChars.GetUpperBound(0); i++)
                            {
                                if (this.cboStudyNameItem1.Text.Contains(invalidFileChars[i].ToString()))
                                {
                                    isValidName = false;
                                    break;
                                }
                            }
                        }
                        if (! isValidName)
                        {
                            this.cboStudyNameItem1.BackColor = Globals.ERROR_COLOR;
                        }
                        else
                        {
                            this.cboStudyNameItem1.BackColor = SystemColors.Window;
                        }
                    }
                }               
            }
            catch (System.Exception exception)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "WorklistOnlyWizardPage::cboStudyNameItem1_TextChanged", "Error: " + exception.Message);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(1, "WorklistOnlyWizardPage::cboStudyNameItem1_TextChanged");
            }
        }

        /// <summary>
        /// Same check as for the first part, applied to the second study-name combo.
        /// </summary>
        private void cboStudyNameItem2_TextChanged(object sender, EventArgs e)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(1, "WorklistOnlyWizardPage::cboStudyNameItem2_TextChanged");
                if (!bUpdating)
                {
                    if (IsSubFolderCustomeNameDataItem(this.cboStudyNameItem2.Text))
                    {
                        char[] invalidFileChars = Path.GetInvalidFileNameChars();
                        bool isValidName = true;
                        if (string.IsNullOrEmpty(this.cboStudyNameItem2.Text.Trim()))
                        {
                            isValidName = false;
                        }
                        else
                        {
                            for (int i = invalidFileChars.GetLowerBound(0); i <= invalidFileChars.GetUpperBound(0); i++)
                            {
                                if (this.cboStudyNameItem2.Text.Contains(invalidFileChars[i].ToString()))
                                {
                                    isValidName = false;
                                    break;
                                }
                            }
                        }
                        if (! isValidName)
                        {
                            this.cboStudyNameItem2.BackColor = Globals.ERROR_COLOR;
                        }
                        else
                        {
                            this.cboStudyNameItem2.BackColor = SystemColors.Window;
                        }
                    }
                }               
            }
            catch (System.Exception exception)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "WorklistOnlyWizardPage::cboStudyNameItem2_TextChanged", "Error: " + exception.Message);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(1, "WorklistOnlyWizardPage::cboStudyNameItem2_TextChanged");
            }
        }

        /// <summary>
        /// Choosing a caption sets the part's ID and rebuilds both combo lists. Custom makes the
        /// combo editable, and any other caption makes it a fixed list. bUpdating is raised for the
        /// duration, so the changes made here do not re-enter these handlers.
        /// </summary>
        private void cboStudyNameItem1_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(1, "WorklistOnlyWizardPage::cboStudyNameItem1_SelectedIndexChanged");
                if (!bUpdating)
                {
                    bUpdating = true;
                    if (!IsSubFolderCustomeNameDataItem(this.cboStudyNameItem1.Text))
                    {
                        STUDYNAME_ITEM1_ID = GetStudyNameItemID(this.cboStudyNameItem1.Text);
                        UpdateStudyNameCombos();
                        if (STUDYNAME_ITEM1_ID == "CTM")
                        {
                            this.cboStudyNameItem1.DropDownStyle = ComboBoxStyle.DropDown;
                        }
                        else
                        {
                            this.cboStudyNameItem1.DropDownStyle = ComboBoxStyle.DropDownList;
                        }
                        this.cboStudyNameItem1.BackColor = SystemColors.Window;
                    }
                    else
                    {
                        // Reached when the text is custom, not a caption. Empty text or an illegal
                        // file-name character gets the error colour.
                        char[] invalidFileChars = Path.GetInvalidFileNameChars();
                        bool isValidName = true;
                        if (string.IsNullOrEmpty(this.cboStudyNameItem1.Text))
                        {
                            isValidName = false;
                        }
                        else
                        {
                            for (int i = invalidFileChars.GetLowerBound(0); i <= invalidFileChars.GetUpperBound(0); i++)
                            {
                                if (this.cboStudyNameItem1.Text.Contains(invalidFileChars[i].ToString()))
                                {
                                    isValidName = false;
                                    break;
                                }
                            }
                        }
                        if (!isValidName)
                        {
                            this.cboStudyNameItem1.BackColor = Globals.ERROR_COLOR;
                        }
                        else
                        {
                            this.cboStudyNameItem1.BackColor = SystemColors.Window;
                        }
                    }

                    bUpdating = false;                    
                }
            }
            catch (System.Exception exception)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "WorklistOnlyWizardPage::cboStudyNameItem1_SelectedIndexChanged", "Error: " + exception.Message);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(1, "WorklistOnlyWizardPage::cboStudyNameItem1_SelectedIndexChanged");
            }
        }

        /// <summary>
        /// Same logic as the first part's handler, applied to the second study-name combo and
        /// STUDYNAME_ITEM2_ID.
        /// </summary>
        private void cboStudyNameItem2_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(1, "WorklistOnlyWizardPage::cboStudyNameItem2_SelectedIndexChanged");
                if (!bUpdating)
                {
                    bUpdating = true;
                    if (!IsSubFolderCustomeNameDataItem(this.cboStudyNameItem2.Text))
                    {
                        STUDYNAME_ITEM2_ID = GetStudyNameItemID(this.cboStudyNameItem2.Text);
                        UpdateStudyNameCombos();
                        if (STUDYNAME_ITEM2_ID == "CTM")
                        {
                            this.cboStudyNameItem2.DropDownStyle = ComboBoxStyle.DropDown;
                        }
                        else
                        {
                            this.cboStudyNameItem2.DropDownStyle = ComboBoxStyle.DropDownList;
                        }
                        this.cboStudyNameItem2.BackColor = SystemColors.Window;
                    }
                    else
                    {
                        char[] invalidFileChars = Path.GetInvalidFileNameChars();
                        bool isValidName = true;
                        if (string.IsNullOrEmpty(this.cboStudyNameItem2.Text))
                        {
                            isValidName = false;
                        }
                        else
                        {
                            for (int i = invalidFileChars.GetLowerBound(0); i <= invalidFileChars.GetUpperBound(0); i++)
                            {
                                if (this.cboStudyNameItem2.Text.Contains(invalidFileChars[i].ToString()))
                                {
                                    isValidName = false;
                                    break;
                                }
                            }
                        }
                        if (!isValidName)
                        {
                            this.cboStudyNameItem2.BackColor = Globals.ERROR_COLOR;
                        }
                        else
                        {
                            this.cboStudyNameItem2.BackColor = SystemColors.Window;
                        }
                    }

                    bUpdating = false;
                }
            }
            catch (System.Exception exception)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "WorklistOnlyWizardPage::cboStudyNameItem2_SelectedIndexChanged", "Error: " + exception.Message);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(1, "WorklistOnlyWizardPage::cboStudyNameItem2_SelectedIndexChanged");
            }
        }

        /// <summary>
        /// Lists the *.xml file names in the map folder and selects the first. A flagged folder
        /// clears the list, and a folder that does not exist leaves it empty.
        /// </summary>
        private void txtMapFilePath_TextChanged(object sender, EventArgs e)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(1, "WorklistOnlyWizardPage::txtMapFilePath_TextChanged");
                if (this.txtMapFilePath.BackColor != Globals.ERROR_COLOR)
                {
                    this.cboMapFile.Items.Clear();
                    DirectoryInfo dir = new DirectoryInfo(this.txtMapFilePath.Text);
                    if (dir.Exists)
                    {
                        FileInfo[] fileInfo = dir.GetFiles("*.xml");
                        foreach (FileInfo info in fileInfo)
                        {
                            this.cboMapFile.Items.Add(info.Name);
                        }
                        if (this.cboMapFile.Items.Count > 0)
                        {
                            this.cboMapFile.Text = this.cboMapFile.Items[0] as string;
                        }
                    }
                }
                else
                {
                    this.cboMapFile.Items.Clear();
                }
            }
            catch (System.Exception exception)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "WorklistOnlyWizardPage::txtMapFilePath_TextChanged", "Error: " + exception.Message);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(1, "WorklistOnlyWizardPage::txtMapFilePath_TextChanged");
            }
        }

        private void txtMapFilePath_LostFocus(object sender, EventArgs e)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(1, "ImportWizardPage::txtMapFilePath_LostFocus");
                ValidateMapFilePath();
            }
            catch (System.Exception exception)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "ImportWizardPage::txtMapFilePath_LostFocus", "Error: " + exception.Message);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(1, "ImportWizardPage::txtMapFilePath_LostFocus");
            }
        }

        /// <summary>
        /// Refills the worklist combo from the folder: *.wkl files for worklist-only, or .txt then
        /// .csv files for imports. No entry is selected here, and other study types leave the list
        /// empty.
        /// </summary>
        private void txtWorklistFilePath_TextChanged(object sender, EventArgs e)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(1, "WorklistOnlyWizardPage::txtWorklistFilePath_TextChanged");
                if (this.txtWorklistFilePath.BackColor != Globals.ERROR_COLOR)
                {
                    this.cboWorklists.Items.Clear();
                    DirectoryInfo dir = new DirectoryInfo(this.txtWorklistFilePath.Text);
                    if (dir.Exists)
                    {
                        if (m_StudyType == "WorklistOnly")
                        {
                            FileInfo[] fileInfo = dir.GetFiles(@"*.wkl");
                            foreach (FileInfo info in fileInfo)
                            {
                                this.cboWorklists.Items.Add(info.Name);
                            }
                        }
                        else if (m_StudyType == "WorklistImport")
                        {
                            FileInfo[] fileInfocsv = dir.GetFiles(@"*.csv");
                            FileInfo[] fileInfotxt = dir.GetFiles(@"*.txt");
                            foreach (FileInfo info in fileInfotxt)
                            {
                                this.cboWorklists.Items.Add(info.Name);
                            }
                            foreach (FileInfo infocsv in fileInfocsv)
                            {
                                this.cboWorklists.Items.Add(infocsv.Name);
                            }
                        }
                    }
                }
                else
                {
                    this.cboWorklists.Items.Clear();
                }
            }
            catch (System.Exception exception)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "WorklistOnlyWizardPage::txtWorklistFilePath_TextChanged", "Error: " + exception.Message);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(1, "WorklistOnlyWizardPage::txtWorklistFilePath_TextChanged");
            }
        }

        /// <summary>
        /// Unchecking disables the separator box and greys it; GetStudyName then joins the two
        /// parts with nothing between them. Rechecking validates the kept character again.
        /// </summary>
        private void chkUseSeparator_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(1, "WorklistOnlyWizardPage::chkUseSeparator_CheckStateChanged");
                if (this.chkUseSeparator.Checked)
                {
                    this.txtSeparator.Enabled = true;
                    this.txtSeparator.BackColor = SystemColors.Window;
                    ValidateSepartorChar();
                }
                else
                {
                    this.txtSeparator.Enabled = false;
                    this.txtSeparator.BackColor = SystemColors.ButtonFace;
                }
            }
            catch (System.Exception exception)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "WorklistOnlyWizardPage::chkUseSeparator_CheckStateChanged", "Error: " + exception.Message);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(1, "WorklistOnlyWizardPage::chkUseSeparator_CheckStateChanged");
            }
        }

        private void cboSubmitter_TextChanged(object sender, EventArgs e)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(1, "WorklistOnlyWizardPage::cboSubmitter_TextChanged");
                // Skipped when a compliance user name is set, because the combo is then locked to
                // that name.
                if (string.IsNullOrEmpty(this.m_UserName))
                {
                    ValidateSubmitterName();
                }
            }
            catch (System.Exception exception)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "WorklistOnlyWizardPage::cboSubmitter_TextChanged", "Error: " + exception.Message);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(1, "WorklistOnlyWizardPage::cboSubmitter_TextChanged");
            }
        }

        /// <summary>
        /// For worklist-only studies, rebuilds the plate grid from the chosen worklist. The grid is
        /// cleared, the worklist is loaded through the COM worklist manager, and one row is added
        /// per distinct plate found in the acquisition jobs. Load failures are shown to the user
        /// rather than thrown.
        /// </summary>
        private void cboWorklists_TextChanged(object sender, EventArgs e)
        {
            string sMethodName = "WorklistOnlyWizardPage::cboWorklists_TextChanged";
            int level = 2;
            Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(level, sMethodName);
            try
            {
                if (this.m_StudyType == "WorklistOnly")
                {
                    string[] arrUniquePlates = null;
                    if (this.m_PlateAssignmentDataTable.Rows != null && this.m_PlateAssignmentDataTable.Rows.Count > 0)
                    {
                        // Rows are removed one at a time from the front until the table is empty.
                        do
                        {
                            this.m_PlateAssignmentDataTable.Rows.RemoveAt(0);
                        } while (this.m_PlateAssignmentDataTable.Rows.Count > 0);
                    }
                    // A flagged folder or an empty selection leaves the grid empty.
                    if (this.txtWorklistFilePath.BackColor != Globals.ERROR_COLOR && !string.IsNullOrEmpty(this.cboWorklists.Text))
                    {
                        string workListFileName = System.IO.Path.Combine(this.txtWorklistFilePath.Text, this.cboWorklists.Text);
                        if (System.IO.File.Exists(workListFileName))
                        {
                            AGTPICWORKLISTLib.IAgtPicWklDataManager wklManager = new AGTPICWORKLISTLib.AgtPicWklDataManagerClass();
                            wklManager.Initialize();

                            AGTPICWORKLISTLib.SWkl_WorklistExecutionInfo worklistInfo;
                            AGTPICWORKLISTLib.SWkl_JobInfo jobInfo = wklManager.LoadWorklist(workListFileName, out worklistInfo);
                            AGTPICWORKLISTLib.SWkl_JobData[] jobDataArray = (AGTPICWORKLISTLib.SWkl_JobData[])jobInfo.m_pJobDataArray;
                            
                            if (jobDataArray != null && jobDataArray.Length > 0)
                            {
                                foreach (AGTPICWORKLISTLib.SWkl_JobData data in jobDataArray)
                                {
                                    if (data.m_enumJobType == AGTPICWORKLISTLib.EnumJobType.ENUM_JOB_TYPE__ACQUISITION)
                                    {
                                        AGTPICWORKLISTLib.SWkl_SampleInfo[] arrSI = (AGTPICWORKLISTLib.SWkl_SampleInfo[])data.m_pSampleInfo;
                                        // Only the first sample of each acquisition job is
                                        // inspected. A position starting with P or p is taken as a
                                        // plate position.
                                        string position = arrSI[0].m_bstrSamplePosition;
                                        if (position.StartsWith("P") || position.StartsWith("p"))
                                        {
                                            // The plate is the text before the first '-'; for
                                            // "P1-A-01" that is "P1". A P position with no '-'
                                            // makes Substring throw, which ends in the generic
                                            // format-error message below.
                                            string plate = position.Substring(0, position.IndexOf('-'));
                                            if (arrUniquePlates == null)
                                            {
                                                arrUniquePlates = new string[1];
                                                arrUniquePlates[0] = plate;
                                            }
                                            else
                                            {
                                                bool plateExists = false;
                                                // A linear search keeps the plate list free of
                                                // duplicates in first-seen order.
                                                foreach (string existingPlate in arrUniquePlates)
                                                {
                                                    if (existingPlate.Equals(plate))
                                                    {
                                                        plateExists = true;
                                                        break;
                                                    }
                                                }
                                                if (!plateExists)
                                                {
                                                    Array.Resize<string>(ref arrUniquePlates, arrUniquePlates.Length + 1);
                                                    arrUniquePlates[arrUniquePlates.Length - 1] = plate;
                                                }
                                            }
                                        }
                                    }

                                }
                            }

                            if (wklManager != null)
                            {
                                // Shuts the manager down and releases the COM reference before the
                                // rows are built.
                                wklManager.Shutdown();
                                if (System.Runtime.InteropServices.Marshal.IsComObject(wklManager)) System.Runtime.InteropServices.Marshal.ReleaseComObject(wklManager);
                                wklManager = null;
                            }
                        }

                        if (arrUniquePlates != null && arrUniquePlates.Length > 0)
                        {
                            foreach (string plate in arrUniquePlates)
                            {
                                System.Data.DataRow row = this.m_PlateAssignmentDataTable.NewRow();
                                row[0] = plate;
                                bool bPlateAssigned = false;
                                // A plate that is also an available plate starts assigned to
                                // itself. Any other plate starts as "None", which
                                // UpdateStudyDataAccessor later maps back to the plate's own name.
                                foreach (string existingPlate in m_AvailablePlates)
                                {
                                    if (existingPlate.Equals(plate))
                                    {
                                        bPlateAssigned = true;
                                        break;
                                    }
                                }
                                if (!bPlateAssigned)
                                {
                                    row[1] = "None";
                                }
                                else
                                {
                                    row[1] = plate;
                                }
                                this.m_PlateAssignmentDataTable.Rows.Add(row);
                            }
                        }
                    }
                }
            }
            catch (System.Runtime.InteropServices.COMException vle)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(level, sMethodName, vle.ToString());
                // One specific COM error code shows the COM message itself; every other COM error
                // shows the generic worklist-format message.
                if (vle.ErrorCode == -2147220490)
                {
                    System.Windows.Forms.MessageBox.Show(vle.Message, Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_STR_WORKLISTONLY_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_ERR_WORKLIST_FORMAT_ERROR, Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_STR_WORKLISTONLY_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(level,sMethodName, ex.ToString());
                System.Windows.Forms.MessageBox.Show(Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_ERR_WORKLIST_FORMAT_ERROR, Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_STR_WORKLISTONLY_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);                
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(level, sMethodName);
            }
        }

        /// <summary>
        /// Reads the settings the page depends on: the home folder from the COM utility, and
        /// StudyCreatorPath and StudyType from StudyInfo. For imports it swaps the plate grid for
        /// the map-file group and relabels the worklist group, then builds the naming caption list.
        /// </summary>
        private void Init()
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(2, "WorklistOnlyWizardPage::Init");
                
                AGTPICSYSSERVICESLib.IUtility util = new AGTPICSYSSERVICESLib.UtilityClass();
                m_PicardCustomerHome = util.GetPicardCustomerHome();
                if (util != null)
                {
                    if (System.Runtime.InteropServices.Marshal.IsComObject(util)) System.Runtime.InteropServices.Marshal.ReleaseComObject(util);
                    util = null;
                }

                string studyInfo = string.Empty;
                this.m_pStudyDataAccessor.Get("StudyInfo", ref studyInfo);
                AgtStudyInfoRW.IAgtStudyInfoRW studyInfoRW = new AgtStudyInfoRW.AgtStudyInfoRW();
                studyInfoRW.LoadStudyXML(studyInfo);
                studyInfoRW.GetStudyInfoField("StudyCreatorPath", out m_StudyCreatorPath);
                studyInfoRW.GetStudyInfoField("StudyType", out m_StudyType);
                studyInfoRW = null;

                // In import mode the plate grid is hidden and disabled, and the map-file group,
                // which shares its place, is shown.
                if (m_StudyType == "WorklistImport")
                {
                    gbPlateAssignment.Visible = false;
                    gbPlateAssignment.Enabled = false;
                    gbMapFile.Visible = true;
                    gbWorklistInfo.Text = "Import File";
                    lblWorklistFile.Text = "Import File:";
                    lblWorklistFilePath.Text = "Import File Path:";
                }

                // Caption order here is blank, date, second date, custom. It must stay aligned
                // with the ID list in UpdateStudyNameCombos.
                cnstStudyNamingOptions = Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_SUBFOLDER_BLANK + "," + Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_SUBFOLDER_DATE + "," + Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_SUBFOLDER_DATE_2 + "," + Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_SUBFOLDER_CUSTOM;
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(2, "WorklistOnlyWizardPage::Init", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(2, "WorklistOnlyWizardPage::Init");
            }
        }
        /// <summary>
        /// Fill in all available study naming combos. 
        /// </summary>
        private void InitializeStudyNameItemCombos()
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(2, "WorklistOnlyWizardPage::InitializeStudyNameItemCombos");               
                // The captions are added to both combos after the items placed there by the
                // designer. UpdateStudyNameCombos, called right after in Load, clears both lists
                // and rebuilds them.
                sArrStudyNameItems = cnstStudyNamingOptions.Split(new char[] { ',' });
                if (sArrStudyNameItems != null)
                {
                    for (int i = 0; i < sArrStudyNameItems.Length; i++)
                    {
                        this.cboStudyNameItem1.Items.Add(sArrStudyNameItems[i]);
                        this.cboStudyNameItem2.Items.Add(sArrStudyNameItems[i]);
                    }
                }
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(2, "WorklistOnlyWizardPage::InitializeStudyNameItemCombos", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(2, "WorklistOnlyWizardPage::InitializeStudyNameItemCombos");
            }
        }

        /// <summary>
        /// Rebuilds both study-name lists so the two parts cannot use the same non-blank option,
        /// and both cannot be switched to blank. Example: with DAT and DT2, part 1 offers Blank,
        /// Date and Custom, and part 2 offers Blank, Date 2 and Custom. Errors are only logged.
        /// </summary>
        private void UpdateStudyNameCombos()
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(2, "WorklistOnlyWizardPage::UpdateStudyNameCombos");
                string[] sArrItemIDs = null;
                string sItemIDs = null;
                sItemIDs = "BLK,DAT,DT2,CTM";

                sArrItemIDs = sItemIDs.Split(new char[] { ',' });

                int n = 0;
                string sItem1 = string.Empty;
                string sItem2 = string.Empty;
                int iLowerBound, iUpperBound;
                sItem1 = this.cboStudyNameItem1.Text;
                sItem2 = this.cboStudyNameItem2.Text;

                string sItem1ID, sItem2ID;
                sItem1ID = this.STUDYNAME_ITEM1_ID;
                sItem2ID = this.STUDYNAME_ITEM2_ID;

                // n counts how many parts are blank. It decides whether the blank caption at index
                // 0 is offered to both combos or only to the blank ones.
                if (sItem1ID == "BLK")
                    n++;
                if (sItem2ID == "BLK")
                    n++;
                this.cboStudyNameItem1.Items.Clear();
                this.cboStudyNameItem2.Items.Clear();

                iLowerBound = this.sArrStudyNameItems.GetLowerBound(0);
                iUpperBound = this.sArrStudyNameItems.GetUpperBound(0);
                // With no blank part, both combos get Blank. With part 1 blank and part 2 DAT,
                // only part 1 gets it, so part 2 cannot also become blank.
                if (n < 1)
                {
                    this.cboStudyNameItem2.Items.Add(this.sArrStudyNameItems[iLowerBound]);
                    this.cboStudyNameItem1.Items.Add(this.sArrStudyNameItems[iLowerBound]);
                }
                else
                {
                    if (sItem2ID == "BLK")
                        this.cboStudyNameItem2.Items.Add(this.sArrStudyNameItems[iLowerBound]);
                    if (sItem1ID == "BLK")
                        this.cboStudyNameItem1.Items.Add(this.sArrStudyNameItems[iLowerBound]);
                }

                // Captions and IDs are paired by index here. Each combo lists every non-blank
                // option except the one the other part uses, so CTM can never be in both at once.
                for (int i = iLowerBound + 1; i <= iUpperBound; i++)
                {
                    if (sArrItemIDs[i] != sItem1ID)
                    {
                        this.cboStudyNameItem2.Items.Add(this.sArrStudyNameItems[i]);
                    }
                    if (sArrItemIDs[i] != sItem2ID)
                    {
                        this.cboStudyNameItem1.Items.Add(this.sArrStudyNameItems[i]);
                    }
                }

                // The old text is put back only if its ID is still offered, so a custom name typed
                // into an editable combo survives the rebuild.
                for (int i = 0; i <= this.cboStudyNameItem1.Items.Count - 1; i++)
                {
                    string item = this.cboStudyNameItem1.Items[i] as string;
                    if (GetStudyNameItemID(item) == sItem1ID)
                    {
                        this.cboStudyNameItem1.Text = sItem1;
                        break;
                    }
                }
                for (int i = 0; i <= this.cboStudyNameItem2.Items.Count - 1; i++)
                {
                    string item = this.cboStudyNameItem2.Items[i] as string;
                    if (GetStudyNameItemID(item) == sItem2ID)
                    {
                        this.cboStudyNameItem2.Text = sItem2;
                        break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(2, "WorklistOnlyWizardPage::UpdateStudyNameCombos", "Error: " + ex.Message);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(2, "WorklistOnlyWizardPage::UpdateStudyNameCombos");
            }
        }

        /// <summary>
        /// Maps a caption to its ID. Any other text, such as a typed custom name, maps to CTM,
        /// which is how custom text keeps its ID.
        /// </summary>
        private string GetStudyNameItemID(string studyNameItem)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(3, "WorklistOnlyWizardPage::GetStudyNameItemID");
                string sTmpItemID = string.Empty;
                if (studyNameItem.Equals(Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_SUBFOLDER_BLANK))
                    sTmpItemID = "BLK";
                else if (studyNameItem.Equals(Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_SUBFOLDER_DATE))
                    sTmpItemID = "DAT";
                else if (studyNameItem.Equals(Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_SUBFOLDER_DATE_2))
                    sTmpItemID = "DT2";
                else if (studyNameItem.Equals(Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_SUBFOLDER_CUSTOM))
                    sTmpItemID = "CTM";
                else
                    sTmpItemID = "CTM";
                return sTmpItemID;
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(3, "WorklistOnlyWizardPage::GetStudyNameItemID", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(3, "WorklistOnlyWizardPage::GetStudyNameItemID");
            }
        }

        /// <summary>
        /// Joins the two parts. Example: DAT gives a six-digit MMddyy date, CTM with " Run7 " gives
        /// "Run7", and with the separator on and "_" the result is "&lt;MMddyy&gt;_Run7". A blank
        /// part drops the separator. Two blank parts throw, which stops WriteData.
        /// </summary>
        private string GetStudyName()
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(3, "WorklistOnlyWizardPage::GetStudyName");
                string sStudyName = string.Empty;
                string item1, item2;
                item1 = this.STUDYNAME_ITEM1_ID;
                item2 = this.STUDYNAME_ITEM2_ID;

                //"DAT" as date(mmddyy), "CTM" as custom name, "BLK" as blank
                if ("BLK".Equals(item1))
                    item1 = string.Empty;
                else if ("DAT".Equals(item1))
                    item1 = System.DateTime.Now.ToString("MMddyy");
                else if ("DT2".Equals(item1))
                    item1 = System.DateTime.Now.ToString("yyyyMMdd");
                else if ("CTM".Equals(item1))
                    item1 = this.cboStudyNameItem1.Text.Trim();
                if ("BLK".Equals(item2))
                    item2 = string.Empty;
                else if ("DAT".Equals(item2))
                    item2 = System.DateTime.Now.ToString("MMddyy");
                else if ("DT2".Equals(item2))
                    item2 = System.DateTime.Now.ToString("yyyyMMdd");
                else if ("CTM".Equals(item2))
                    item2 = this.cboStudyNameItem2.Text.Trim();
                // An empty custom text counts as blank here, so CTM with no text on both parts
                // also throws.
                if (string.IsNullOrEmpty(item1) && string.IsNullOrEmpty(item2))
                {
                    throw new Exception(Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_ERR_BLANK_STUDYNAME);
                }

                sStudyName = item1;
                if (!string.IsNullOrEmpty(item1) && !string.IsNullOrEmpty(item2) && this.chkUseSeparator.Checked)
                    sStudyName += this.txtSeparator.Text;
                sStudyName += item2;
                return sStudyName;
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(3, "WorklistOnlyWizardPage::GetStudyName", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(3, "WorklistOnlyWizardPage::GetStudyName");
            }
        }

        

        /// <summary>
        /// True for any text other than the four captions, meaning typed custom text. The combo
        /// handlers use it to decide between checking a name and changing an ID.
        /// </summary>
        private bool IsSubFolderCustomeNameDataItem(string studyNameItem)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(2, "WorklistOnlyWizardPage::IsSubFolderCustomeNameDataItem");
                bool bReturn = true;
                if (studyNameItem == Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_SUBFOLDER_BLANK ||
                    studyNameItem == Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_SUBFOLDER_DATE ||
                    studyNameItem == Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_SUBFOLDER_DATE_2 ||
                    studyNameItem == Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_SUBFOLDER_CUSTOM)
                {
                    bReturn = false;
                }
                return bReturn;
            }
            catch (System.Exception ex)
            {
               Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(2, "WorklistOnlyWizardPage::IsSubFolderCustomeNameDataItem", "Error: " + ex.Message);
               throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(2, "WorklistOnlyWizardPage::IsSubFolderCustomeNameDataItem");
            }
        }

        /// <summary>
        /// The page counts as in error when any checked control carries the error colour. The map
        /// folder is considered only for imports.
        /// </summary>
        private bool IsWizardPageInErrorState()
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(2, "WorklistOnlyWizardPage::IsWizardPageInErrorState");
                bool hasErrors = false;
                if (this.txtWorklistFilePath.BackColor == Globals.ERROR_COLOR
                || this.cboStudyNameItem1.BackColor == Globals.ERROR_COLOR
                || this.cboStudyNameItem2.BackColor == Globals.ERROR_COLOR
                || this.txtSeparator.BackColor == Globals.ERROR_COLOR
                || this.cboSubmitter.BackColor == Globals.ERROR_COLOR)
                {
                    hasErrors = true;
                    return hasErrors;
                }
                if (m_StudyType == "WorklistImport" && this.txtMapFilePath.BackColor == Globals.ERROR_COLOR)
                {
                    hasErrors = true;
                    return hasErrors;
                }
                return hasErrors;
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(2, "WorklistOnlyWizardPage::IsWizardPageInErrorState", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(2, "WorklistOnlyWizardPage::IsWizardPageInErrorState");
            }
        }

        /// <summary>
        /// Reports only the first missing item: the worklist or import file first, then the map
        /// file for imports.
        /// </summary>
        private bool IsMissingInputFields(out string errorMessage)
        {
            bool isMissingFields = false;
            errorMessage = string.Empty;
            
            if (string.IsNullOrEmpty(this.cboWorklists.Text))
            {
                isMissingFields = true;
                errorMessage = Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_ERR_NO_WORKLIST_FILE_SPECIFIED;
                return isMissingFields;
            }
            if (m_StudyType == "WorklistImport" && string.IsNullOrEmpty(this.cboMapFile.Text))
            {
                isMissingFields = true;
                errorMessage = Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_ERR_NO_MAP_FILE_SPECIFIED;
                return isMissingFields;
            }
            return isMissingFields;
        }

        /// <summary>
        /// Writes the study: builds the folder path from the study name, guards against a pending
        /// or existing study, fills StudyInfo and saves it, then prepares plate data or copies
        /// methods. The accessor ends up holding the updated StudyInfo and, for imports with
        /// copying, a rewritten sample list.
        /// </summary>
        private void UpdateStudyDataAccessor()
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(2, "WorklistOnlyWizardPage::UpdateStudyDataAccessor");
                string sStudyName = string.Empty;
                string sSubmitter = string.Empty;
                string sStudyPath = string.Empty;
                string studyFilePath = string.Empty;

                // The ".s" suffix is part of the study folder name and is stored in StudyInfo as
                // StudyName.
                sStudyName = GetStudyName();
                sStudyName += @".s";
                sSubmitter = this.cboSubmitter.Text;
                sStudyPath = this.txtStudyFilePath.Text;
                studyFilePath = System.IO.Path.Combine(sStudyPath, sStudyName);

                // Checks run only when the path differs from the last one accepted. A study
                // waiting in the pending queue stops the write with an error.
                if (! this.m_LastStudyChecked.Equals(studyFilePath))
                {
                    bool bPendingStudy = IsStudyPresentInPendingQueue(studyFilePath);
                    if (bPendingStudy == true)
                    {
                        throw new Exception(Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_STUDY_PRESENT_AS_PENDING_CURRENT);
                    }
                    if (System.IO.Directory.Exists(studyFilePath))
                    {
                        DialogResult isYes;
                        // Answering Yes deletes the existing study folder recursively. No throws
                        // an exception with an empty message, so WriteData returns false with an
                        // empty errorMessage.
                        isYes = System.Windows.Forms.MessageBox.Show("Study already exists. Do you want to override?", "Worklist-Only Study Wizard", MessageBoxButtons.YesNo);
                        if (isYes == DialogResult.Yes)
                        {
                            DirectoryInfo directory = new DirectoryInfo(studyFilePath);
                            DeleteDirectory(directory);
                        }
                        else
                        {
                            throw new Exception(string.Empty);
                        }
                    }
                }
                
                // Recorded once the checks above have passed, so a repeat WriteData for this path
                // skips them.
                this.m_LastStudyChecked = studyFilePath;

                string sPlateLocation = string.Empty;
                string sWorklistInfo = string.Empty;

                if (this.m_StudyType == "WorklistOnly")
                {
                    if (this.m_PlateAssignmentDataTable.Rows.Count > 0)
                    {
                        this.platesFromInputFile = new string[this.m_PlateAssignmentDataTable.Rows.Count];
                        this.assignedPlates = new string[this.m_PlateAssignmentDataTable.Rows.Count];

                        // ExtractPlate name first. Plate Assignment combo will be a concatenation of plate name and description.

                        int index = 0;
                        // Rows pair worklist plates with their assignments. Example: ("P1", "P3
                        // Deep well") gives P3, and ("P2", "None") keeps P2.
                        foreach (System.Data.DataRow row in this.m_PlateAssignmentDataTable.Rows)
                        {
                            this.platesFromInputFile[index] = row[0].ToString();
                            string assignedPlatNameWithDesc = ExtractPlateName(row[1].ToString());
                            if (assignedPlatNameWithDesc.Equals("None"))
                            {
                                this.assignedPlates[index] = this.platesFromInputFile[index];
                            }
                            else
                            {
                                this.assignedPlates[index] = assignedPlatNameWithDesc;
                            }
                            index++;
                        }
                    }
                    
                    m_pStudyDataAccessor.Get("WorklistInfo", ref sWorklistInfo);
                    // With no WorklistInfo yet, a default document with an empty Worklist Path
                    // field is used.
                    if (string.IsNullOrEmpty(sWorklistInfo))
                    {
                        sWorklistInfo = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><WorklistOnlyParameters><Field><Name>Worklist Path</Name><Value></Value></Field></WorklistOnlyParameters>";
                    }

                    // Assigned plates are joined with commas in grid order, so the example above
                    // gives "P3,P2".
                    if (this.assignedPlates != null && this.assignedPlates.Length > 0)
                    {
                        sPlateLocation = string.Empty;
                        for (int i = this.assignedPlates.GetLowerBound(0); i <= this.assignedPlates.GetUpperBound(0); i++)
                        {
                            if (i != this.assignedPlates.GetLowerBound(0))
                            {
                                sPlateLocation += @",";
                            }
                            sPlateLocation += this.assignedPlates[i];
                        }
                    }
                }
                
                string studyInfoXML = string.Empty;
                this.m_pStudyDataAccessor.Get("StudyInfo", ref studyInfoXML);
                AgtStudyInfoRW.IAgtStudyInfoRW studyInfoRW = new AgtStudyInfoRW.AgtStudyInfoRW();

                studyInfoRW.LoadStudyXML(studyInfoXML);

                studyInfoRW.SetStudyInfoField("StudyName", sStudyName);
                studyInfoRW.SetStudyInfoField("StudyPath", sStudyPath);
                studyInfoRW.SetStudyInfoField("Submitter", sSubmitter);
                studyInfoRW.SetStudyInfoField("Codex", this.m_Password);

                if (this.m_StudyType == "WorklistOnly")
                {
                    studyInfoRW.SetStudyInfoField("PlateLocation", sPlateLocation);
                    studyInfoRW.SetStudyInfoField("StudyType", "WorklistOnly");
                    // Any folder at this path is removed before SaveStudy. On a repeat write, when
                    // the prompt above was skipped, this happens without asking.
                    if (System.IO.Directory.Exists(studyFilePath))
                    {
                        DirectoryInfo directory = new DirectoryInfo(studyFilePath);
                        DeleteDirectory(directory);
                    }
                }
                
                // The study file is saved first, then the XML is read back from the reader-writer
                // and stored, so the accessor holds what was actually written.
                studyInfoRW.SaveStudy(studyFilePath);
                studyInfoRW.GetStudyXML(out studyInfoXML);
                studyInfoRW = null;

                m_pStudyDataAccessor.Set("StudyInfo", studyInfoXML);

                if (this.m_StudyType.Equals("WorklistOnly", StringComparison.OrdinalIgnoreCase))
                {
                    // Hands WorklistInfo and the study folder path on to
                    // UpdateStudyDataAccessorWorklistOnly.
                    UpdateStudyDataAccessorWorklistOnly(sWorklistInfo, studyFilePath);
                }
                else if (this.m_StudyType.Equals("WorklistImport", StringComparison.OrdinalIgnoreCase) && chkCopyMethods.Checked)
                {
                    string sampleList = string.Empty;
                    m_pStudyDataAccessor.Get("StudySampleList", ref sampleList);
                    System.Xml.XmlDocument sampleListDoc = new System.Xml.XmlDocument();

                    sampleListDoc.LoadXml(sampleList);
                    System.Xml.XmlNodeList sampleListNode = sampleListDoc.SelectNodes("//SampleList/SampleInfo");

                    foreach (System.Xml.XmlNode xmlnode in sampleListNode)
                    {
                        System.Xml.XmlNodeList nodelist = xmlnode.SelectNodes("Field");
                        foreach (System.Xml.XmlNode node in nodelist)
                        {
                            System.Xml.XmlNode nameNode;
                            System.Xml.XmlNode valueNode;
                            nameNode = node.SelectSingleNode("Name");
                            if (nameNode.InnerText.Equals("Method"))
                            {
                                valueNode = nameNode.ParentNode.SelectSingleNode("Value");
                                string metodpath=string.Empty;
                                string fileName = string.Empty;
                                string methodFile = string.Empty;
                                metodpath=valueNode.InnerText;
                                
                                // The target is <study>\system\methods\<method folder name>. For
                                // example, C:\home\methods\Assay.m becomes
                                // <StudyPath>\<name>.s\system\methods\Assay.m.
                                methodFile = System.IO.Path.Combine(sStudyPath, sStudyName);
                                methodFile = System.IO.Path.Combine(methodFile, "system");
                                methodFile = System.IO.Path.Combine(methodFile, "methods\\");
                                if (!Directory.Exists(methodFile))
                                {
                                    Directory.CreateDirectory(methodFile);
                                }
                                fileName = System.IO.Path.Combine(methodFile, System.IO.Path.GetFileName(metodpath));
                                // A method used by several rows is copied once; later rows find
                                // the folder already there and only get their Value rewritten.
                                if (!Directory.Exists(fileName))
                                {
                                    CopyFolder(metodpath, fileName);
                                }
                                valueNode.InnerText = fileName;
                                methodFile = string.Empty;
                            }
                        }
                    }
                    sampleList = sampleListDoc.InnerXml;
                    m_pStudyDataAccessor.Set("StudySampleList", sampleList);
                }
            }
            catch(System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(2, "WorklistOnlyWizardPage::UpdateStudyDataAccessor", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(2, "WorklistOnlyWizardPage::UpdateStudyDataAccessor");
            }
        }

        /// <summary>
        /// Deletes a file or folder tree depth-first. Attributes are set to Normal first so
        /// read-only entries can go, and children are removed before their parent because a
        /// non-recursive Delete needs an empty folder.
        /// </summary>
        private void DeleteDirectory(FileSystemInfo fileSystemObject)
        {
            try
            {
                fileSystemObject.Attributes = FileAttributes.Normal;
                DirectoryInfo dirInfo = fileSystemObject as DirectoryInfo;
                if (dirInfo != null)
                {
                    foreach (FileSystemInfo child in dirInfo.GetFileSystemInfos())
                        DeleteDirectory( child);
                }
                fileSystemObject.Delete();
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Copies a folder tree recursively, creating each target folder and overwriting existing
        /// files.
        /// </summary>
        private void CopyFolder(string sourcePath, string destPath)
        {
            try
            {
                System.IO.Directory.CreateDirectory(destPath);
                string[] files = System.IO.Directory.GetFiles(sourcePath);
                foreach (string file in files)
                {
                    int len;
                    // Takes the text after the last separator as the entry name, so
                    // C:\m\A.m\acq.xml gives acq.xml. With no separator, the whole string is used.
                    len = file.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
                    if(len<0)
                        len=0;
                    else
                        len = len + 1;
                    string name = file.Substring(len);
                    string dest = System.IO.Path.Combine(destPath, name);
                    System.IO.File.Copy(file, dest, true);
                }

                string[] folders = System.IO.Directory.GetDirectories(sourcePath);
                foreach (string folder in folders)
                {
                    int len;
                    len = folder.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
                    if (len < 0)
                        len = 0;
                    else
                        len = len + 1;
                    string name = folder.Substring(len);
                    string dest = System.IO.Path.Combine(destPath, name);
                    CopyFolder(folder, dest);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Returns the last path segment of a value that contains ".m", or an empty string
        /// otherwise. Both '\' and '/' are handled: "a\b/c.m" first yields "b/c.m", which still
        /// holds '/', so the recursion yields "c.m".
        /// </summary>
        private string GetMethodName(string methodPath)
        {
            string methodName = string.Empty;
            if (methodPath.Contains(".m"))
            {
                int slashIndex = -1;
                slashIndex = methodPath.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
                if (slashIndex == -1)
                {
                    slashIndex = methodPath.LastIndexOf("/");
                }
                if (slashIndex == -1)
                {
                    methodName = methodPath;
                }
                else
                {
                    methodName = methodPath.Substring(slashIndex + 1);
                    if (methodName.Contains("\\") || methodName.Contains("/"))
                    {
                        methodName = GetMethodName(methodName);
                    }
                }
               
            }
            return methodName;
        }
        /// <summary>
        /// Asks the study engine, fetched through the engine launcher, whether the study path is in
        /// the pending queue. Any failure, including an engine that lacks the expected interface,
        /// is logged and reported as not pending.
        /// </summary>
        private bool IsStudyPresentInPendingQueue(string studyPath)
        {
            bool isStudyPending = false;
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(3, "WorklistOnlyWizardPage::IsStudyPresentInPendingQueue");
                TelriVio.ITallalorStudyEng studyEng = null;
                AgtVoyEngLauncherLib.IAgtVoyEngLauncher launcher = new AgtVoyEngLauncherLib.AgtVoyEngLauncherClass();
                object eng = null;
                launcher.GetEngine("StudyEng", ref eng);
                studyEng = eng as TelriVio.ITallalorStudyEng;
                isStudyPending = studyEng.IsStudyInPendingQueue(studyPath);
                if (launcher != null)
                {
                    if (System.Runtime.InteropServices.Marshal.IsComObject(launcher)) System.Runtime.InteropServices.Marshal.ReleaseComObject(launcher);
                    launcher = null;
                }
                if (studyEng != null)
                {
                    if (System.Runtime.InteropServices.Marshal.IsComObject(studyEng)) System.Runtime.InteropServices.Marshal.ReleaseComObject(studyEng);
                    studyEng = null;
                }
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(3, "WorklistOnlyWizardPage::IsStudyPresentInPendingQueue", "Error: " + ex.Message);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(3, "WorklistOnlyWizardPage::IsStudyPresentInPendingQueue");
            }
            return isStudyPending;
        }

        /// <summary>
        /// Restores the page from a saved settings file of Name/Value Field pairs. Setting folder
        /// texts refills the file combos through their TextChanged handlers, and the saved file
        /// names are then selected if present, otherwise the first entry.
        /// </summary>
        private void LoadSettings(string appstorefilename)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(2, "WorklistOnlyWizardPage::LoadSettings");
                System.Xml.XmlDocument xmldocument = null;

                xmldocument = new System.Xml.XmlDocument();
                xmldocument.XmlResolver = null;
                xmldocument.Load(appstorefilename);
                

                System.Xml.XmlNodeList nodelist = xmldocument.SelectNodes("//Field");
                string mapfile = string.Empty;
                string workListFilePath = string.Empty;
                foreach (System.Xml.XmlNode node in nodelist)
                {
                    System.Xml.XmlNode nameNode = node.SelectSingleNode("Name");
                    System.Xml.XmlNode valueNode = node.SelectSingleNode("Value");
                    // Order matters: CustomName1 and CustomName2 take effect only if the matching
                    // StudyName field came earlier and set CTM, which is the order
                    // SaveAppFileSettings writes them in.
                    switch (nameNode.InnerText)
                    { 
                        case "Worklist Path":
                            this.txtWorklistFilePath.Text = valueNode.InnerText;
                            break;
                        case "GenerateDataFilesInStudy":
                            // Convert.ToBoolean accepts "True" or "False" in any case. Any other
                            // text throws, and the exception is rethrown below.
                            this.chkTrueStudy.Checked = Convert.ToBoolean(valueNode.InnerText);
                            break;
                        case "CopyMethodsInStudy":
                            this.chkCopyMethods.Checked = Convert.ToBoolean(valueNode.InnerText);
                            break;
                        case "StudyName1":
                            if(valueNode.InnerText.Equals("CTM"))
                            {
                                 STUDYNAME_ITEM1_ID = valueNode.InnerText;
                                 this.cboStudyNameItem1.Text = Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_SUBFOLDER_CUSTOM;
                                 this.cboStudyNameItem1.DropDownStyle = ComboBoxStyle.DropDown;
                            }
                            else
                            {
                                STUDYNAME_ITEM1_ID = valueNode.InnerText;
                                this.cboStudyNameItem1.DropDownStyle = ComboBoxStyle.DropDownList;
                                if(STUDYNAME_ITEM1_ID=="BLK")
                                {
                                    this.cboStudyNameItem1.Text = Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_SUBFOLDER_BLANK;
                                }
                                else if(STUDYNAME_ITEM1_ID=="DAT")
                                {
                                    this.cboStudyNameItem1.Text = Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_SUBFOLDER_DATE;
                                }
                                else if(STUDYNAME_ITEM1_ID=="DT2")
                                {
                                    this.cboStudyNameItem1.Text = Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_SUBFOLDER_DATE_2;
                                }
                            }
                            break;
                        case "StudyName2":
                            if(valueNode.InnerText.Equals("CTM"))
                            {
                                STUDYNAME_ITEM2_ID = valueNode.InnerText;
                                this.cboStudyNameItem2.Text = Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_SUBFOLDER_CUSTOM;
                                this.cboStudyNameItem2.DropDownStyle = ComboBoxStyle.DropDown;
                            }
                            else
                            {
                                STUDYNAME_ITEM2_ID = valueNode.InnerText;
                                this.cboStudyNameItem2.DropDownStyle = ComboBoxStyle.DropDownList;
                                if (STUDYNAME_ITEM2_ID == "BLK")
                                {
                                    this.cboStudyNameItem2.Text = Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_SUBFOLDER_BLANK;
                                }
                                else if (STUDYNAME_ITEM2_ID == "DAT")
                                {
                                    this.cboStudyNameItem2.Text = Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_SUBFOLDER_DATE;
                                }
                                else if (STUDYNAME_ITEM2_ID == "DT2")
                                {
                                    this.cboStudyNameItem2.Text = Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_SUBFOLDER_DATE_2;
                                }
                            }
                            break;
                        case "CustomName1":
                            if(STUDYNAME_ITEM1_ID.Equals("CTM"))
                            {
                                this.cboStudyNameItem1.Text = valueNode.InnerText;
                            }
                            break;
                        case "CustomName2":
                            if(STUDYNAME_ITEM2_ID.Equals("CTM"))
                            {
                                this.cboStudyNameItem2.Text = valueNode.InnerText;
                            }
                            break;
                        case "UseSeperatorBetweenNameItems":
                            this.chkUseSeparator.Checked = Convert.ToBoolean(valueNode.InnerText);
                            break;
                        case "Seperator":
                            this.txtSeparator.Text = valueNode.InnerText;
                            break;
                        case "StudyFilePath":
                            this.txtStudyFilePath.Text = valueNode.InnerText;
                            break;
                        case "MapFile":
                            mapfile = valueNode.InnerText;
                            break;
                        case "MapFilePath":
                            this.txtMapFilePath.Text = valueNode.InnerText;
                            break;
                        case "Submitter":
                            if (!string.IsNullOrEmpty(valueNode.InnerText))
                            {
                                // The saved submitters are a colon-separated list. Each becomes a
                                // combo item, and the first one becomes the current text.
                                string[] listItems = valueNode.InnerText.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                                for (int i = 0; i < listItems.Length; i++)
                                {
                                    this.cboSubmitter.Items.Add(listItems[i].Trim());
                                }
                                this.cboSubmitter.Text = listItems[0].Trim();
                            }
                            break;
                        //In case of Worklist Import.
                        case "ImportFilePath":
                            this.txtWorklistFilePath.Text = valueNode.InnerText;
                            break;
                        case "ImportFileName":
                            workListFilePath = valueNode.InnerText;
                            break;
                        case "WorkListFile":
                            workListFilePath = valueNode.InnerText;
                            break;
                        default:
                            break;
                    }
                  }
                    // Selecting a worklist here raises cboWorklists_TextChanged, which rebuilds
                    // the plate grid for worklist-only studies.
                    if (this.cboWorklists.Items.Contains(workListFilePath))
                    {
                        this.cboWorklists.Text = workListFilePath;
                    }
                    else
                    {
                        if (this.cboWorklists.Items.Count > 0)
                        {
                            this.cboWorklists.SelectedIndex = 0;
                        }
                    }
                
                    if (this.cboMapFile.Items.Contains(mapfile))
                    {
                        this.cboMapFile.Text = mapfile;
                    }
                    else
                    {
                        if (this.cboMapFile.Items.Count > 0)
                        {
                            this.cboMapFile.SelectedIndex = 0;
                        }
                    }
                
                xmldocument = null;
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(2, "WorklistOnlyWizardPage::LoadSettings", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(2, "WorklistOnlyWizardPage::LoadSettings");
            }
        }
        /// <summary>
        /// Builds &lt;StudyCreatorPath&gt;\appstore\&lt;StudyType&gt;_&lt;control Name&gt;.xml; for
        /// a WorklistOnly study that ends in WorklistOnly_WorklistOnlyWizardPage.xml. Passing false
        /// creates the appstore folder first. When both settings are empty, or on error, an empty
        /// string is returned.
        /// </summary>
        private string GetAppFileName(bool isSavedFile)
        {
            string appstorefilename = string.Empty;
            string worklistfile = string.Empty;
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(2, "WorklistOnlyWizardPage::GetAppFileName");
                if (!string.IsNullOrEmpty(m_StudyCreatorPath) || !string.IsNullOrEmpty(m_StudyType))
                {
                    appstorefilename = System.IO.Path.Combine(m_StudyCreatorPath, "appstore\\");
                    if (!isSavedFile)
                    {
                        if (!Directory.Exists(appstorefilename))
                        {
                            Directory.CreateDirectory(appstorefilename);
                        }
                    }
                    worklistfile = this.m_StudyType + "_" + this.Name;
                    worklistfile += ".xml";
                    appstorefilename = System.IO.Path.Combine(appstorefilename, worklistfile);
                }
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(2, "WorklistOnlyWizardPage::GetAppFileName", "Error: " + ex.Message);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(2, "WorklistOnlyWizardPage::GetAppFileName");
            }
            return appstorefilename;
        }
        /// <summary>
        /// Updates the settings file if it exists, and creates it otherwise. Errors are logged and
        /// swallowed, so Output still succeeds.
        /// </summary>
        private void SaveAppFile()
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(2, "WorklistOnlyWizardPage::SaveAppFile");
                string appstorefilename = string.Empty;
                appstorefilename = GetAppFileName(false);
                if (!string.IsNullOrEmpty(appstorefilename))
                {
                    if (System.IO.File.Exists(appstorefilename))
                    {
                        SaveAppFileSettings(appstorefilename, true);
                    }
                    else
                    {
                        SaveAppFileSettings(appstorefilename, false);
                    }
                }
                else
                    return;
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(2, "WorklistOnlyWizardPage::SaveAppFile", "Error: " + ex.Message);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(2, "WorklistOnlyWizardPage::SaveAppFile");
            }
        }
        /// <summary>
        /// For a new file, builds the Field list for the study type and fills every value. For an
        /// existing file, adds only the missing file-name field and refreshes the values of the
        /// fields already present. Errors are logged and swallowed.
        /// </summary>
        private void SaveAppFileSettings(string settingsXMLOrFile, bool bToFile)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(3, "WorklistOnlyWizardPage::SaveAppFileSettings");
                System.Xml.XmlDocument xmldocument = new System.Xml.XmlDocument();
                xmldocument.XmlResolver = null;
                if (!bToFile)
                {
                    xmldocument.LoadXml(@"<?xml version=""1.0"" encoding=""utf-8""?><WorklistOnlyWizardInputParameter></WorklistOnlyWizardInputParameter>");

                    // Worklist-only files keep WorkListFile and Worklist Path; import files keep
                    // ImportFileName and ImportFilePath, and later MapFile and MapFilePath.
                    if (m_StudyType == "WorklistOnly")
                    {
                        SaveAppNode(xmldocument, "WorkListFile");
                        SaveAppNode(xmldocument, "Worklist Path");
                    }
                    else if (m_StudyType == "WorklistImport")
                    {
                        SaveAppNode(xmldocument, "ImportFileName");
                        SaveAppNode(xmldocument, "ImportFilePath");                        
                    }
                    SaveAppNode(xmldocument, "GenerateDataFilesInStudy");
                    SaveAppNode(xmldocument, "CopyMethodsInStudy");
                    SaveAppNode(xmldocument, "StudyName1");
                    SaveAppNode(xmldocument, "StudyName2");
                    SaveAppNode(xmldocument, "CustomName1");
                    SaveAppNode(xmldocument, "CustomName2");
                    SaveAppNode(xmldocument, "UseSeperatorBetweenNameItems");
                    SaveAppNode(xmldocument, "Seperator");
                    SaveAppNode(xmldocument, "StudyFilePath");
                    if (m_StudyType == "WorklistImport")
                    {
                        SaveAppNode(xmldocument, "MapFile");
                        SaveAppNode(xmldocument, "MapFilePath");
                    }
                    SaveAppNode(xmldocument, "Submitter");

                    SaveAppNodeValue(xmldocument);


                }
                else
                {
                    xmldocument.Load(settingsXMLOrFile);
                    // Fields missing from an older file are not added here, apart from the
                    // file-name field, so they stay absent and are not saved.
                    if ((m_StudyType == "WorklistImport") && !(CheckAppNodeExists(xmldocument, "ImportFileName")))
                    {
                        SaveAppNode(xmldocument, "ImportFileName");
                    }
                    else if ((m_StudyType == "WorklistOnly") && !(CheckAppNodeExists(xmldocument, "WorkListFile")))
                    {
                        SaveAppNode(xmldocument, "WorkListFile");
                    }
                    SaveAppNodeValue(xmldocument);
                   
                }
                xmldocument.Save(settingsXMLOrFile);
                xmldocument = null;
                 
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(3, "WorklistOnlyWizardPage::SaveAppFileSettings", "Error: " + ex.Message);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(3, "WorklistOnlyWizardPage::SaveAppFileSettings");
            }
        }

        /// <summary>
        /// Appends a Field with the given Name and an empty Value to the root element.
        /// SaveAppNodeValue fills in the value afterwards.
        /// </summary>
        private void SaveAppNode(System.Xml.XmlDocument xmldoc, string nodename)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(4, "WorklistOnlyWizardPage::SaveAppNode");
                System.Xml.XmlNode mainnode = xmldoc.CreateElement("Field");
                System.Xml.XmlNode element1 = xmldoc.CreateElement("Name");
                System.Xml.XmlNode element2 = xmldoc.CreateElement("Value");

                System.Xml.XmlText text = xmldoc.CreateTextNode(nodename);
                element1.AppendChild(text);
                System.Xml.XmlText text1 = xmldoc.CreateTextNode(string.Empty);
                element2.AppendChild(text1);

                mainnode.AppendChild(element1);
                mainnode.AppendChild(element2);
                xmldoc.DocumentElement.AppendChild(mainnode);
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(4, "WorklistOnlyWizardPage::SaveAppNode", "Error: " + ex.Message);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(4, "WorklistOnlyWizardPage::SaveAppNode");
            }
        }

        /// <summary>
        /// True when any Field's Name equals the given text exactly.
        /// </summary>
        private bool CheckAppNodeExists(System.Xml.XmlDocument xmldoc, string nodename)
        {
            bool bValue = false;
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(4, "WorklistOnlyWizardPage::CheckAppNodeExists");
                System.Xml.XmlNodeList nodelist = xmldoc.SelectNodes("//Field");
                System.Xml.XmlNode nameNode;
                foreach (System.Xml.XmlNode node in nodelist)
                {
                    nameNode = node.SelectSingleNode("Name");
                    if (nameNode.InnerText == nodename)
                    {
                        bValue = true;
                    }
                    if (bValue)
                        break;
                }
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(4, "WorklistOnlyWizardPage::CheckAppNodeExists", "Error: " + ex.Message);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(4, "WorklistOnlyWizardPage::CheckAppNodeExists");
            }
            return bValue;
        }

        /// <summary>
        /// Copies the current control values into each Field by name. Names it does not know are
        /// left unchanged.
        /// </summary>
        private void SaveAppNodeValue(System.Xml.XmlDocument xmldoc)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(4, "WorklistOnlyWizardPage::SaveAppNodeValue");
                System.Xml.XmlNodeList nodelist = xmldoc.SelectNodes("//Field");

                foreach (System.Xml.XmlNode node in nodelist)
                {
                    System.Xml.XmlNode nameNode = node.SelectSingleNode("Name");
                    System.Xml.XmlNode valueNode = node.SelectSingleNode("Value");
                    switch (nameNode.InnerText)
                    {
                        case "Worklist Path":
                            valueNode.InnerText = txtWorklistFilePath.Text;
                            break;
                        case "GenerateDataFilesInStudy":
                            valueNode.InnerText = chkTrueStudy.Checked.ToString(); ;
                            break;
                        case "CopyMethodsInStudy":
                            valueNode.InnerText = chkCopyMethods.Checked.ToString(); ;
                            break;
                        case "StudyName1":
                            valueNode.InnerText = STUDYNAME_ITEM1_ID;
                            break;
                        case "StudyName2":
                            valueNode.InnerText = STUDYNAME_ITEM2_ID;
                            break;
                        case "CustomName1":
                            if (STUDYNAME_ITEM1_ID.Equals("CTM"))
                            {
                                valueNode.InnerText = cboStudyNameItem1.Text.Trim();
                            }
                            else
                            {
                                valueNode.InnerText = string.Empty;
                            }
                            break;
                        case "CustomName2":
                            if (STUDYNAME_ITEM2_ID.Equals("CTM"))
                            {
                                valueNode.InnerText = cboStudyNameItem2.Text.Trim();
                            }
                            else
                            {
                                valueNode.InnerText = string.Empty;
                            }
                            break;
                        case "UseSeperatorBetweenNameItems":
                            valueNode.InnerText = this.chkUseSeparator.Checked.ToString();
                            break;
                        case "Seperator":
                            valueNode.InnerText = txtSeparator.Text;
                            break;
                        case "StudyFilePath":
                            valueNode.InnerText = txtStudyFilePath.Text;
                            break;
                        case "Submitter":
                            // The value is a colon-separated history of submitters, changed only
                            // when a new name is typed. Below 5 items the name is put in front:
                            // "New" and "A:B" give "New:A:B". With items A–E, typing F gives
                            // "F:A:B:C:D", dropping the last.
                            if (!string.IsNullOrEmpty(cboSubmitter.Text) && !cboSubmitter.Items.Contains(cboSubmitter.Text))
                            {
                                if (cboSubmitter.Items.Count < 5)
                                {
                                    valueNode.InnerText = cboSubmitter.Text.Trim() + ':' + valueNode.InnerText;
                                }
                                else
                                {
                                    valueNode.InnerText = cboSubmitter.Text.Trim();
                                    for (int i = 0; i < cboSubmitter.Items.Count - 1; i++)
                                    {
                                        valueNode.InnerText += ':' + cboSubmitter.Items[i].ToString().Trim();
                                    }

                                }
                            }
                            break;

                        //In case of Worklist Import.
                        case "ImportFilePath":
                            valueNode.InnerText = txtWorklistFilePath.Text;
                            break;
                        case "ImportFileName":
                            valueNode.InnerText = cboWorklists.Text;
                            break;
                        case "WorkListFile":
                            valueNode.InnerText = cboWorklists.Text;
                            break;
                        case "MapFile":
                            valueNode.InnerText = cboMapFile.Text;
                            break;
                        case "MapFilePath":
                            valueNode.InnerText = txtMapFilePath.Text;
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(4, "WorklistOnlyWizardPage::SaveAppNodeValue", "Error: " + ex.Message);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(4, "WorklistOnlyWizardPage::SaveAppNodeValue");
            }
        }

        /// <summary>
        /// When the user hits F1 this gets called which launches the HTML help window at the Study Wizard Page.
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(1, "WorklistOnlyWizardPage::ProcessCmdKey");
                // F1 opens the help topic for the study type, or a message when the help file is
                // missing. Returning true consumes the key, and other keys go to the base class.
                if (keyData == Keys.F1)
                {
                    string helpID = string.Empty;
                    if (!System.IO.File.Exists(m_HelpFilePath))
                    {
                        MessageBox.Show(Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_ERR_HELP_NOT_INSTALLED, this.Name);
                        return true;
                    }
                    else
                    {
                        if (m_StudyType == "WorklistImport")
                        {
                            helpID = "57114";
                        }
                        else
                        {
                            helpID = "57100";
                        }
                        Help.ShowHelp(this, m_HelpFilePath, HelpNavigator.TopicId, helpID);
                        return true;
                    }
                }
            }
            catch (System.Exception vle)
            { 
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "WorklistOnlyWizardPage::ProcessCmdKey", "Error: " + vle.Message);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(1, "WorklistOnlyWizardPage::ProcessCmdKey");
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// The folder box gets the error colour when the directory does not exist and the normal
        /// colour when it does. Validate and the browse buttons read this colour.
        /// </summary>
        private void ValidateWorklistPath()
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(2, "WorklistOnlyWizardPage::ValidateWorklistPath");
                if (!System.IO.Directory.Exists(this.txtWorklistFilePath.Text))
                {
                    this.txtWorklistFilePath.BackColor = Globals.ERROR_COLOR;
                }
                else
                {
                    this.txtWorklistFilePath.BackColor = SystemColors.Window;
                }
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(2, "WorklistOnlyWizardPage::ValidateWorklistPath", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(2, "WorklistOnlyWizardPage::ValidateWorklistPath");
            }
        }

        /// <summary>
        /// Same rule as the worklist folder, applied to the study folder box.
        /// </summary>
        private void ValidateStudyFilePath()
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(2, "WorklistOnlyWizardPage::ValidateStudyFilePath");
                if (!System.IO.Directory.Exists(this.txtStudyFilePath.Text))
                {
                    this.txtStudyFilePath.BackColor = Globals.ERROR_COLOR;
                }
                else
                {
                    this.txtStudyFilePath.BackColor = SystemColors.Window;
                }
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(2, "WorklistOnlyWizardPage::ValidateStudyFilePath", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(2, "WorklistOnlyWizardPage::ValidateStudyFilePath");
            }
        }

        /// <summary>
        /// The whole text is compared with nine characters that Windows forbids in file names. An
        /// empty text passes, and GetStudyName then joins the parts with nothing between them.
        /// </summary>
        private void ValidateSepartorChar()
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(1, "WorklistOnlyWizardPage::ValidateSepartorChar");
                if (this.txtSeparator.Text == "/"
                    || this.txtSeparator.Text == "\\"
                    || this.txtSeparator.Text == ":"
                    || this.txtSeparator.Text == "*"
                    || this.txtSeparator.Text == "?"
                    || this.txtSeparator.Text == "\""
                    || this.txtSeparator.Text == "<"
                    || this.txtSeparator.Text == ">"
                    || this.txtSeparator.Text == "|"
                    )
                {
                    this.txtSeparator.BackColor = Globals.ERROR_COLOR;
                }
                else
                {
                    this.txtSeparator.BackColor = SystemColors.Window;
                }
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "WorklistOnlyWizardPage::ValidateSepartorChar", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(1, "WorklistOnlyWizardPage::ValidateSepartorChar");
            }
        }

        /// <summary>
        /// Same rule as the other folder boxes, applied to the map folder.
        /// </summary>
        private void ValidateMapFilePath()
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(2, "WorklistOnlyWizardPage::ValidateMapFilePath");
                if (!System.IO.Directory.Exists(this.txtMapFilePath.Text))
                {
                    this.txtMapFilePath.BackColor = Globals.ERROR_COLOR;
                }
                else
                {
                    this.txtMapFilePath.BackColor = SystemColors.Window;
                }
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(2, "WorklistOnlyWizardPage::ValidateMapFilePath", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(2, "WorklistOnlyWizardPage::ValidateMapFilePath");
            }
        }

        /// <summary>
        /// An empty submitter is accepted. Any character that is illegal in a file name sets the
        /// error colour.
        /// </summary>
        private void ValidateSubmitterName()
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(2, "WorklistOnlyWizardPage::ValidateSubmitterName");
                char[] invalidFileChars = Path.GetInvalidFileNameChars();
                bool isValidFileName = true;
                if (string.IsNullOrEmpty(this.cboSubmitter.Text))
                {
                    isValidFileName = true;
                }
                else
                {
                    for (int i = invalidFileChars.GetLowerBound(0); i <= invalidFileChars.GetUpperBound(0); i++)
                    {
                        if (this.cboSubmitter.Text.Contains(invalidFileChars[i].ToString()))
                        {
                            isValidFileName = false;
                            break;
                        }
                    }
                }

                if (!isValidFileName)
                {
                    this.cboSubmitter.BackColor = Globals.ERROR_COLOR;
                }
                else
                {
                    this.cboSubmitter.BackColor = SystemColors.Window;
                }
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(2, "WorklistOnlyWizardPage::ValidateSubmitterName", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(2, "WorklistOnlyWizardPage::ValidateSubmitterName");
            }
        }

        /// <summary>
        /// Looks a worklist plate up in the parallel arrays filled by UpdateStudyDataAccessor and
        /// returns its assigned plate, or an empty string when it is not found. The arrays must be
        /// filled first.
        /// </summary>
        private string AssignedPlateName(string plateName)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(3, "WorklistOnlyWizardPage::AssignedPlateName");
                string strAssignedPlate = string.Empty;
                for (int i = this.platesFromInputFile.GetLowerBound(0); i <= this.platesFromInputFile.GetUpperBound(0); i++)
                {
                    if (this.platesFromInputFile[i].Equals(plateName))
                    {
                        strAssignedPlate = this.assignedPlates[i];
                        break;
                    }
                }
                return strAssignedPlate;
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(3, "WorklistOnlyWizardPage::AssignedPlateName", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(3, "WorklistOnlyWizardPage::AssignedPlateName");
            }
        }
        /// <summary>
        /// Keeps the text before the first space, so "P3 Deep well" gives "P3". "None", and text
        /// with no space, are returned unchanged.
        /// </summary>
        private string ExtractPlateName(string plateLocWithDesc)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(3, "WorklistOnlyWizardPage::ExtractPlateName");
                string extractedPlateName = string.Empty;
                if (plateLocWithDesc.Contains(" ") && plateLocWithDesc != "None")
                {
                    extractedPlateName = plateLocWithDesc.Substring(0, plateLocWithDesc.IndexOf(' '));
                    extractedPlateName = extractedPlateName.Trim();
                }
                else
                {
                    extractedPlateName = plateLocWithDesc;
                }
                return extractedPlateName;
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(3, "WorklistOnlyWizardPage::ExtractPlateName", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(3, "WorklistOnlyWizardPage::ExtractPlateName");
            }
        }

        #region IAgtPicComplianceSupport Members

        public void LaunchAuditTrailViewer(string bstrObjectPath)
        {

        }

        /// <summary>
        /// Takes the user name and encrypted password from the compliance and security objects when
        /// they implement the expected interfaces. Otherwise the fields keep their values. Load
        /// reads m_UserName, so this must be called before Load for the submitter to be locked.
        /// </summary>
        public void SetComplianceObjects(ref object pCompliance, ref object pSecurity)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(1, "WorklistOnlyWizardPage::SetComplianceObjects");
                Agilent.MSAcquisition.Compliance.ITallalorCompliance pc = pCompliance as Agilent.MSAcquisition.Compliance.ITallalorCompliance;
                if (pc != null)
                {
                    this.m_UserName = pc.GetUserName();
                }
                Agilent.MSAcquisition.Compliance.ITallalorSecurity ps = pSecurity as Agilent.MSAcquisition.Compliance.ITallalorSecurity;
                if (ps != null)
                {
                    this.m_Password = ps.GetEncryptedPassword();
                }
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "WorklistOnlyWizardPage::SetComplianceObjects", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(1, "WorklistOnlyWizardPage::SetComplianceObjects");
            }
        }
        #endregion

    }
}
