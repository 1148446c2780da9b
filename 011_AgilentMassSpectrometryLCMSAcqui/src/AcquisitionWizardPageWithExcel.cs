using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.IO;
using System.Xml;
using System.Runtime.InteropServices;
using Infragistics.Win.UltraWinGrid;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;

using Agilent.MassSpectrometry.LCMSAcquisition.AgtStudySystemWizardDefinitions;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;

namespace Agilent.MassSpectrometry.LCMSAcquisition.SolveRia
{
    /// <summary>
    /// This page allows the user to enter or change the acquisition parameters which are written back
    /// to the study data (sample list, study info and study acquisition parameters).
    /// the page allows to enter or change input values based on the study type.
    /// </summary>
    public partial class AcquisitionWizardPage : UserControl, IAgtStudyWizardPage
    {
        #region Members

        private bool bUpdating = false;
        private string cnstDataFileNamingOptions = String.Empty;
        private string[] sArrDFNOptions;
        private string[] platesFromInputFile;
        private string[] assignedPlates;
        private DataTable m_PlateAssignmentDataTable = null;
        private IAgtStudyDataAccessor m_pStudyDataAccessor;
        private string[] m_AvailablePlates = null;

        private string m_HelpFilePath = String.Empty;
        private string m_PicardCustomerHome = String.Empty;
        private string m_StudyType = String.Empty;
        private string m_StudyCreatorPath = String.Empty;

        private string DATAFILE_ITEM1_ID = String.Empty;
        private string DATAFILE_ITEM2_ID = String.Empty;
        private string DATAFILE_ITEM3_ID = String.Empty;
        private long dataFileCounter = 1;

        #endregion

        #region Public Methods

        public AcquisitionWizardPage()
        {
            const string CONST_FUNCTION_TRACE_STR = "AcquisitionWizardPage::AcquisitionWizardPage";

            try
            {
                TraceMe.TR_SET_MODULE("CoreWizardPages");
                TraceMe.Entry(1, CONST_FUNCTION_TRACE_STR);

                InitializeComponent();

                // Wire-up control events that can't be handled through the Visual Studio IDE
                this.txtAcqMethodPath.LostFocus += new System.EventHandler(this.txtAcqMethodPath_LostFocus);
                this.txtSeparator.LostFocus += new System.EventHandler(this.txtSeparator_LostFocus);
                this.cboDataFileItem1.SelectedIndexChanged += new System.EventHandler(this.cboDataFileItem1_SelectedIndexChanged);
                this.cboDataFileItem2.SelectedIndexChanged += new System.EventHandler(this.cboDataFileItem2_SelectedIndexChanged);
                this.cboDataFileItem3.SelectedIndexChanged += new System.EventHandler(this.cboDataFileItem3_SelectedIndexChanged);
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, CONST_FUNCTION_TRACE_STR, "Error: " + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, CONST_FUNCTION_TRACE_STR);
            }
        }

        // This method shall be used to hide the wizard page.
        bool IAgtStudyWizardPage.Hide(out string errorMessage)
        {
            const string CONST_FUNCTION_TRACE_STR = "AcquisitionWizardPage::IAgtStudyWizardPage.Hide";
            TraceMe.Entry(1, CONST_FUNCTION_TRACE_STR);

            errorMessage = String.Empty;
            try
            {
                this.Hide();
                TraceMe.Exit(1, CONST_FUNCTION_TRACE_STR);
                return true;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, CONST_FUNCTION_TRACE_STR, "Error: " + e.Message);
                errorMessage = e.Message;
            }
            TraceMe.Exit(1, CONST_FUNCTION_TRACE_STR);
            return false;
        }

        // This method is called immediately after the IAgtStudyWizardPage interface is retrieved.
        // All objects and initialization needed for the page to work should be instantiated on Initialize().
        void IAgtStudyWizardPage.Initialize(ref IAgtStudyDataAccessor pStudyDataAccessor)
        {
            const string CONST_FUNCTION_TRACE_STR = "AcquisitionWizardPage::IAgtStudyWizardPage.Initialize";
            TraceMe.Entry(1, CONST_FUNCTION_TRACE_STR);

            try
            {
                m_pStudyDataAccessor = pStudyDataAccessor;

                ultraGridPlateAssignment.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
                ultraGridPlateAssignment.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;

                m_PlateAssignmentDataTable = new DataTable();

                DataColumn dColumn = null;

                dColumn = new DataColumn(Properties.Resource.IDS_STR_PLATES_FROM_INPUT_FILE, typeof(string));
                m_PlateAssignmentDataTable.Columns.Add(dColumn);

                dColumn = new DataColumn(Properties.Resource.IDS_STR_ASSIGN_NEW_PLATE, typeof(string));
                m_PlateAssignmentDataTable.Columns.Add(dColumn);

                ultraGridPlateAssignment.DataSource = m_PlateAssignmentDataTable;

                // Column 1 is the assigned-plate column. Its drop-down is restricted to the plates
                // returned by GetAvailablePlateInformation.
                ultraGridPlateAssignment.DisplayLayout.Bands[0].Columns[1].Style = ColumnStyle.DropDownList;
                ultraGridPlateAssignment.DisplayLayout.ValueLists.Add("AvailablePlateList");

                m_AvailablePlates = PlateAssignment.GetAvailablePlateInformation();
                
                foreach (string plate in m_AvailablePlates)
                {
                    ultraGridPlateAssignment.DisplayLayout.ValueLists["AvailablePlateList"].ValueListItems.Add(plate);
                }

                ultraGridPlateAssignment.DisplayLayout.Bands[0].Columns[1].ValueList = ultraGridPlateAssignment.DisplayLayout.ValueLists["AvailablePlateList"];                
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, CONST_FUNCTION_TRACE_STR, "Error: " + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, CONST_FUNCTION_TRACE_STR);
            }
        }

        // This method should be used to output the page's data to the underlying data structures.
        // Prompt the user the modify/correct any incomplete data on the page.
        bool IAgtStudyWizardPage.Output(out string errorMessage)
        {
            const string CONST_FUNCTION_TRACE_STR = "AcquisitionWizardPage::IAgtStudyWizardPage.Output";
            TraceMe.Entry(1, CONST_FUNCTION_TRACE_STR);

            errorMessage = String.Empty;
            try
            {
                // WorklistImport pages keep no per-type settings, so nothing is saved for them.
                if (m_StudyType != "WorklistImport")
                {
                    SaveAppFile();
                }
                TraceMe.Exit(1, CONST_FUNCTION_TRACE_STR);
                return true;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, CONST_FUNCTION_TRACE_STR, "Error: " + e.Message);
                errorMessage = e.Message;
            }
            TraceMe.Exit(1, CONST_FUNCTION_TRACE_STR);
            return false;
        }

        // This method shall be used to refill the wizard page's data
        // with the new data that has changed from other wizard pages.
        bool IAgtStudyWizardPage.ReadData(out string errorMessage)
        {
            const string CONST_FUNCTION_TRACE_STR = "AcquisitionWizardPage::IAgtStudyWizardPage.ReadData";
            TraceMe.Entry(1, CONST_FUNCTION_TRACE_STR);

            errorMessage = String.Empty;
            try
            {
                UpdatePlateAssignmentTable();

                TraceMe.Exit(1, CONST_FUNCTION_TRACE_STR);
                return true;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, CONST_FUNCTION_TRACE_STR, "Error: " + e.Message);
                errorMessage = e.Message;
            }
            TraceMe.Exit(1, CONST_FUNCTION_TRACE_STR);
            return false;
        }

        // This method is called when the wizard control decides to release all objects and memory being
        // used by the wizard page.
        // You should only release extra objects apart from the memory here.
        void IAgtStudyWizardPage.Release()
        {
            const string CONST_FUNCTION_TRACE_STR = "AcquisitionWizardPage::IAgtStudyWizardPage.Release";
            TraceMe.Entry(1, CONST_FUNCTION_TRACE_STR);

            try
            {
                // .Net garbage collection will automatically release all managed objects.
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, CONST_FUNCTION_TRACE_STR, "Error: " + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, CONST_FUNCTION_TRACE_STR);
            }
        }

        // This method shall be used to set the help file to open.
        void IAgtStudyWizardPage.SetHelpFile(string helpFilePath)
        {
            const string CONST_FUNCTION_TRACE_STR = "AcquisitionWizardPage::IAgtStudyWizardPage.SetHelpFile";
            TraceMe.Entry(1, CONST_FUNCTION_TRACE_STR);

            try
            {
                m_HelpFilePath = helpFilePath;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, CONST_FUNCTION_TRACE_STR, "Error: " + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, CONST_FUNCTION_TRACE_STR);
            }
        }

        // This method shall be used to show the wizard page.
        bool IAgtStudyWizardPage.Show(out string errorMessage)
        {
            const string CONST_FUNCTION_TRACE_STR = "AcquisitionWizardPage::IAgtStudyWizardPage.Show";
            TraceMe.Entry(1, CONST_FUNCTION_TRACE_STR);

            errorMessage = String.Empty;
            try
            {
                this.Show();
                TraceMe.Exit(1, CONST_FUNCTION_TRACE_STR);
                return true;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, CONST_FUNCTION_TRACE_STR, "Error: " + e.Message);
                errorMessage = e.Message;
            }
            TraceMe.Exit(1, CONST_FUNCTION_TRACE_STR);
            return false;
        }

        // This method should be used to validate the wizard page if the data is correct.
        bool IAgtStudyWizardPage.Validate(out string errorMessage)
        {
            // Both validators run first so the error colors are current. Then any field still
            // colored as an error fails the page, and finally a missing method fails it with its
            // own message.
            const string CONST_FUNCTION_TRACE_STR = "AcquisitionWizardPage::IAgtStudyWizardPage.Validate";
            TraceMe.Entry(1, CONST_FUNCTION_TRACE_STR);

            errorMessage = String.Empty;
            try
            {
                ValidateAcqMethodPath();
                ValidateSepartorChar();

                if (IsWizardPageInErrorState())
                {
                    throw new Exception(Properties.Resource.IDS_ERR_INVALID_INPUT_FIELDS);
                }

                if (IsMissingInputFields(out errorMessage))
                {
                    throw new Exception(errorMessage);
                }

                TraceMe.Exit(1, CONST_FUNCTION_TRACE_STR);
                return true;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, CONST_FUNCTION_TRACE_STR, "Error: " + e.Message);
                errorMessage = e.Message;
            }
            TraceMe.Exit(1, CONST_FUNCTION_TRACE_STR);
            return false;
        }

        // This method shall be used to transfer the page's data to the underlying data structures.
        // User prompting for modification/correction of any incomplete data on the
        // page shouldn't be committed on this event, use IAgtStudyWizardPage::Output() instead.
        bool IAgtStudyWizardPage.WriteData(out string errorMessage)
        {
            const string CONST_FUNCTION_TRACE_STR = "AcquisitionWizardPage::IAgtStudyWizardPage.WriteData";
            TraceMe.Entry(1, CONST_FUNCTION_TRACE_STR);

            errorMessage = String.Empty;
            try
            {
                UpdateStudyDataAccessor();
                TraceMe.Exit(1, CONST_FUNCTION_TRACE_STR);
                return true;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, CONST_FUNCTION_TRACE_STR, "Error: " + e.Message);
                errorMessage = e.Message;
            }
            TraceMe.Exit(1, CONST_FUNCTION_TRACE_STR);
            return false;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Reads the customer home path and the study type and creator path, then shows or hides
        /// the group boxes for that type. This must run before anything that depends on m_StudyType
        /// or the option labels.
        /// </summary>
        private void Init()
        {
            const string CONST_FUNCTION_TRACE_STR = "AcquisitionWizardPage::Init";
            TraceMe.Entry(2, CONST_FUNCTION_TRACE_STR);

            try
            {
                AGTPICSYSSERVICESLib.IUtility picUtility = new AGTPICSYSSERVICESLib.UtilityClass();
                m_PicardCustomerHome = picUtility.GetPicardCustomerHome();
                if (picUtility != null)
                {
                    // The COM object is released explicitly, right after use, rather than being
                    // left for the garbage collector.
                    if (Marshal.IsComObject(picUtility)) Marshal.ReleaseComObject(picUtility);
                    picUtility = null;
                }

                // Get the StudyInfo
                string studyInfoXML = String.Empty;
                m_pStudyDataAccessor.Get("StudyInfo", ref studyInfoXML);

                // Load the other fields
                Agilent.MassSpectrometry.LCMSAcquisition.AgtStudyInfoRW.IAgtStudyInfoRW AgtStudyInfoRW = new Agilent.MassSpectrometry.LCMSAcquisition.AgtStudyInfoRW.AgtStudyInfoRW();
                AgtStudyInfoRW.LoadStudyXML(studyInfoXML);
                AgtStudyInfoRW.GetStudyInfoField("StudyCreatorPath", out m_StudyCreatorPath);
                AgtStudyInfoRW.GetStudyInfoField("StudyType", out m_StudyType);
                AgtStudyInfoRW = null;

                // Assign the values to the cnstDataFileNamingOptions now that the resource file is going to be loaded.
                cnstDataFileNamingOptions = Properties.Resource.IDS_DATAFILE_BLANK + "," +
                                               Properties.Resource.IDS_DATAFILE_METHODNAME + "," +
                                               Properties.Resource.IDS_DATAFILE_SAMPLENAME + "," +
                                               Properties.Resource.IDS_DATAFILE_DATE + "," +
                                               Properties.Resource.IDS_DATAFILE_DATE_2 + "," +
                                               Properties.Resource.IDS_DATAFILE_COUNTER + "," +
                                               Properties.Resource.IDS_DATAFILE_CUSTOM;
                
                // Update the GUI based on the type of study
                if ((m_StudyType == "ADME") || (m_StudyType == "OptimizerOnly"))
                {
                    gbDataFile.Visible = false;
                }

                if (m_StudyType.Equals("ADME", StringComparison.OrdinalIgnoreCase))
                {
                    gbxAcquisionMethodParameters.Visible = true;
                }

                // Imported Worklist support
                if (m_StudyType.Equals("WorklistImport", StringComparison.OrdinalIgnoreCase))
                {
                    gbAcqMethod.Visible = false;
                    gbDataFile.Visible = false;
                    // A WorklistImport study hides the method and naming groups and lets the plate
                    // grid fill the page.
                    gbPlateAssignment.Dock = DockStyle.Fill;
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(2, CONST_FUNCTION_TRACE_STR, "Error: " + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(2, CONST_FUNCTION_TRACE_STR);
            }
        }

        /// <summary>
        /// Lists the subfolders of the method path that pass IsMethodValid and selects the first
        /// one. The list stays empty when the path is marked as an error.
        /// </summary>
        private void UpdateMethodCombo()
        {
            const string CONST_FUNCTION_TRACE_STR = "AcquisitionWizardPage::UpdateMethodCombo";
            TraceMe.Entry(2, CONST_FUNCTION_TRACE_STR);

            try
            {
                cboAcqMethod.Items.Clear();

                if (txtAcqMethodPath.BackColor != Globals.ERROR_COLOR)
                {
                    DirectoryInfo dirInfo = new DirectoryInfo(txtAcqMethodPath.Text);

                    DirectoryInfo[] methodInfo = dirInfo.GetDirectories();
                    foreach (DirectoryInfo method in methodInfo)
                    {
                        //we have to list the method which has proper format.
                        string methodName = Path.Combine(txtAcqMethodPath.Text, method.Name);
                        if (IsMethodValid(methodName))
                        {
                            cboAcqMethod.Items.Add(method.Name);
                        }
                    }
                }
                if (cboAcqMethod.Items.Count > 0)
                {
                    cboAcqMethod.Text = cboAcqMethod.Items[0] as string;
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(2, CONST_FUNCTION_TRACE_STR, "Error: " + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(2, CONST_FUNCTION_TRACE_STR);
            }
        }

        private void InitializeDataFileCombos()
        {
            const string CONST_FUNCTION_TRACE_STR = "AcquisitionWizardPage::InitializeDataFileCombos";
            TraceMe.Entry(2, CONST_FUNCTION_TRACE_STR);

            try
            {
                sArrDFNOptions = cnstDataFileNamingOptions.Split(',');
                if (sArrDFNOptions != null)
                {
                    for (int i = 0; i < sArrDFNOptions.Length; i++)
                    {
                        cboDataFileItem1.Items.Add(sArrDFNOptions[i]);
                        cboDataFileItem2.Items.Add(sArrDFNOptions[i]);
                        cboDataFileItem3.Items.Add(sArrDFNOptions[i]);
                    }
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(2, CONST_FUNCTION_TRACE_STR, "Error: " + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(2, CONST_FUNCTION_TRACE_STR);
            }
        }
        
        /// <summary>
        /// A valid method is a folder whose name ends in ".m" or ".M" and that contains info.xml.
        /// Any error counts as invalid.
        /// </summary>
        private bool IsMethodValid(string methodName)
        {
            bool result = false;
            try
            {
                TraceMe.Entry(3, "AcquisitionWizardPage::IsMethodValid");

                if (methodName.EndsWith(".m") ||
                   methodName.EndsWith(".M"))
                {
                    if (!File.Exists(Path.Combine(methodName, "info.xml")))
                    {
                        result = false;
                    }
                    else
                    {
                        result = true;
                    }
                }
                else
                {
                    result = false;
                }

                return result;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(3, "AcquisitionWizardPage::IsMethodValid", "Error: " + e.Message);
                return false;
            }
            finally
            {
                TraceMe.Exit(3, "AcquisitionWizardPage::IsMethodValid");
            }
        }

        private void UpdateDataFileCombos()
        {
            const string CONST_FUNCTION_TRACE_STR = "AcquisitionWizardPage::UpdateDataFileCombos";
            TraceMe.Entry(2, CONST_FUNCTION_TRACE_STR);

            try
            {
                int index;
                string key1 = String.Empty;
                string key2 = String.Empty;
                string key3 = String.Empty;
                int tmpPlaces = 0;
                string[] cnstDataFileNamingOptions_ID = null;
                // These IDs must stay in the same order as the labels joined into
                // cnstDataFileNamingOptions in Init. The loop below uses one index for both
                // arrays, so index 0 is the blank entry in both, index 1 is the method name, and
                // so on. Reordering either list would pair labels with the wrong IDs.
                string single_CnstDataFileNamingOptions_ID = "BLK,MNAMEID,SPLNAME,DAT,DT2,CNTR,CTM";
                cnstDataFileNamingOptions_ID = single_CnstDataFileNamingOptions_ID.Split(',');

                //Find out if more than one 'BLANK' option is selected.
                //if yes, then the BLANK options can not be removed.
                tmpPlaces = 0;
                string oldDataFileItem1String = String.Empty;
                string oldDataFileItem2String = String.Empty;
                string oldDataFileItem3String = String.Empty;

                // The visible texts are captured before the item lists are cleared. A custom-name
                // slot shows user text rather than a list entry, so that text has to be put back
                // after the rebuild.
                oldDataFileItem1String = cboDataFileItem1.Text;
                oldDataFileItem2String = cboDataFileItem2.Text;
                oldDataFileItem3String = cboDataFileItem3.Text;

                key1 = DATAFILE_ITEM1_ID;
                key2 = DATAFILE_ITEM2_ID;
                key3 = DATAFILE_ITEM3_ID;

                if (key1 == "BLK")
                {
                    tmpPlaces++;
                }
                if (key2 == "BLK")
                {
                    tmpPlaces++;
                }
                if (key3 == "BLK")
                {
                    tmpPlaces++;
                }

                //Do Updates
                cboDataFileItem1.Items.Clear();
                cboDataFileItem2.Items.Clear();
                cboDataFileItem3.Items.Clear();

                int lowerSArr = sArrDFNOptions.GetLowerBound(0);
                int upperSArr = sArrDFNOptions.GetUpperBound(0);

                if (tmpPlaces < 2)
                {
                    //Add all values to all combo boxes, make sure to add BLANK to dataFileItem3 if
                    //dataFileItem1 or dataFileItem2 is not BLANK.
                    cboDataFileItem3.Items.Add(sArrDFNOptions[lowerSArr]);
                    cboDataFileItem2.Items.Add(sArrDFNOptions[lowerSArr]);
                    cboDataFileItem1.Items.Add(sArrDFNOptions[lowerSArr]);
                }
                else
                {
                    //add the BLANK key to its combo box, this is the only place it can go.
                    if (key3 == "BLK")
                    {
                        cboDataFileItem3.Items.Add(sArrDFNOptions[lowerSArr]);
                    }
                    if (key2 == "BLK")
                    {
                        cboDataFileItem2.Items.Add(sArrDFNOptions[lowerSArr]);
                    }
                    if (key1 == "BLK")
                    {
                        cboDataFileItem1.Items.Add(sArrDFNOptions[lowerSArr]);
                    }
                }

                // Each non-blank option goes into a combo only if neither of the other two slots
                // already uses it, so one name item can never be chosen twice. For example, with
                // slot 1 on CNTR and slot 2 on SPLNAME, slot 3 lists blank plus method name, both
                // dates and custom, but not counter or sample name.
                for (index = lowerSArr + 1; index <= upperSArr; index++)
                {
                    //compare if the option is not currently showing in any combo box
                    if ((cnstDataFileNamingOptions_ID[index] != key1) && (cnstDataFileNamingOptions_ID[index] != key2))
                    {
                        cboDataFileItem3.Items.Add(sArrDFNOptions[index]);
                    }
                    if ((cnstDataFileNamingOptions_ID[index] != key1) && (cnstDataFileNamingOptions_ID[index] != key3))
                    {
                        cboDataFileItem2.Items.Add(sArrDFNOptions[index]);
                    }
                    if ((cnstDataFileNamingOptions_ID[index] != key3) && (cnstDataFileNamingOptions_ID[index] != key2))
                    {
                        cboDataFileItem1.Items.Add(sArrDFNOptions[index]);
                    }
                }


                // A slot's old text is restored only if that slot's own ID is still among its
                // items. The custom entry is always in the list when the slot is CTM, because keys
                // never exclude themselves. This is how typed custom text survives the rebuild.
                for (index = 0; index <= cboDataFileItem1.Items.Count - 1; index++)
                {
                    string dataFileItemComboString = cboDataFileItem1.Items[index] as string;
                    if (GetDataFileItemID(dataFileItemComboString) == key1)
                    {
                        cboDataFileItem1.Text = oldDataFileItem1String;
                        break;
                    }
                }
                for (index = 0; index <= cboDataFileItem2.Items.Count - 1; index++)
                {
                    string dataFileItemComboString = cboDataFileItem2.Items[index] as string;
                    if (GetDataFileItemID(dataFileItemComboString) == key2)
                    {
                        cboDataFileItem2.Text = oldDataFileItem2String;
                        break;
                    }
                }
                for (index = 0; index <= cboDataFileItem3.Items.Count - 1; index++)
                {
                    string dataFileItemComboString = cboDataFileItem3.Items[index] as string;
                    if (GetDataFileItemID(dataFileItemComboString) == key3)
                    {
                        cboDataFileItem3.Text = oldDataFileItem3String;
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(2, CONST_FUNCTION_TRACE_STR, "Error: " + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(2, CONST_FUNCTION_TRACE_STR);
            }
        }

        /// <summary>
        /// Maps a display label to its slot ID. Any text that is not a fixed label, meaning typed
        /// custom text, maps to CTM.
        /// </summary>
        private string GetDataFileItemID(string dataFileItem)
        {
            const string CONST_FUNCTION_TRACE_STR = "AcquisitionWizardPage::GetDataFileItemID";
            TraceMe.Entry(3, CONST_FUNCTION_TRACE_STR);
            string id = String.Empty;
            try
            {
                if (dataFileItem.Equals(Properties.Resource.IDS_DATAFILE_BLANK))
                {
                    id = "BLK";
                }
                else if (dataFileItem.Equals(Properties.Resource.IDS_DATAFILE_METHODNAME))
                {
                    id = "MNAMEID";
                }
                else if (dataFileItem.Equals(Properties.Resource.IDS_DATAFILE_SAMPLENAME))
                {
                    id = "SPLNAME";
                }
                else if (dataFileItem.Equals(Properties.Resource.IDS_DATAFILE_DATE))
                {
                    id = "DAT";
                }
                else if (dataFileItem.Equals(Properties.Resource.IDS_DATAFILE_DATE_2))
                {
                    id = "DT2";
                }
                else if (dataFileItem.Equals(Properties.Resource.IDS_DATAFILE_COUNTER))
                {
                    id = "CNTR";
                }
                else if (dataFileItem.Equals(Properties.Resource.IDS_DATAFILE_CUSTOM))
                {
                    id = "CTM";
                }
                else
                {
                    id = "CTM";
                }
                return id;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(3, CONST_FUNCTION_TRACE_STR, "Error: " + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, CONST_FUNCTION_TRACE_STR);
            }
        }

        /// <summary>
        /// Returns true when the text is none of the fixed labels, which means the user typed a
        /// custom name.
        /// </summary>
        private bool IsCustomeNameDataItem(string dataItem)
        {
            const string CONST_FUNCTION_TRACE_STR = "AcquisitionWizardPage::IsCustomeNameDataItem";
            TraceMe.Entry(2, CONST_FUNCTION_TRACE_STR);

            try
            {
                bool result = true;

                if (dataItem == Properties.Resource.IDS_DATAFILE_BLANK ||
                    dataItem == Properties.Resource.IDS_DATAFILE_METHODNAME ||
                    dataItem == Properties.Resource.IDS_DATAFILE_SAMPLENAME ||
                    dataItem == Properties.Resource.IDS_DATAFILE_DATE ||
                    dataItem == Properties.Resource.IDS_DATAFILE_DATE_2 ||
                    dataItem == Properties.Resource.IDS_DATAFILE_COUNTER ||
                    dataItem == Properties.Resource.IDS_DATAFILE_CUSTOM)
                {
                    result = false;
                }

                return result;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(2, CONST_FUNCTION_TRACE_STR, "Error: " + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(2, CONST_FUNCTION_TRACE_STR);
            }
        }

        private bool IsWizardPageInErrorState()
        {
            const string CONST_FUNCTION_TRACE_STR = "AcquisitionWizardPage::IsWizardPageInErrorState";
            TraceMe.Entry(2, CONST_FUNCTION_TRACE_STR);

            try
            {
                bool IsInError = false;

                if (txtAcqMethodPath.BackColor == Globals.ERROR_COLOR ||
                    txtSeparator.BackColor == Globals.ERROR_COLOR ||
                    cboDataFileItem1.BackColor == Globals.ERROR_COLOR ||
                    cboDataFileItem2.BackColor == Globals.ERROR_COLOR ||
                    cboDataFileItem3.BackColor == Globals.ERROR_COLOR)
                {
                    IsInError = true;
                }
               
                return IsInError;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(2, CONST_FUNCTION_TRACE_STR, "Error: " + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(2, CONST_FUNCTION_TRACE_STR);
            }
        }

        private bool IsMissingInputFields(out string errorMessage)
        {
            const string CONST_FUNCTION_TRACE_STR = "AcquisitionWizardPage::IsMissingInputFields";
            TraceMe.Entry(2, CONST_FUNCTION_TRACE_STR);

            try
            {
                bool inputfieldMissing = false;
                errorMessage = String.Empty;

                if (String.IsNullOrEmpty(cboAcqMethod.Text))
                {
                    inputfieldMissing = true;
                    errorMessage = Properties.Resource.IDS_ERR_NO_METHOD_SPECIFIED;
                }

                return inputfieldMissing;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(2, CONST_FUNCTION_TRACE_STR, "Error: " + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(2, CONST_FUNCTION_TRACE_STR);
            }
        }

        /// <summary>
        /// Writes the page into the shared study data in three parts: the sample list (method,
        /// plate positions, data file names), StudyInfo PlateLocation, and the StudyAcquisition
        /// fields. Each part is read fresh from the accessor just before it is changed, because
        /// other pages share and modify the same data.
        /// </summary>
        private void UpdateStudyDataAccessor()
        {
            const string CONST_FUNCTION_TRACE_STR = "AcquisitionWizardPage::UpdateStudyDataAccessor";
            TraceMe.Entry(2, CONST_FUNCTION_TRACE_STR);

            try
            {
                string destinationMethod = String.Empty;

                //copy the method file to the study folder.
                string studyPath = String.Empty;
                string studyName = String.Empty;
                string studyInfoXML = String.Empty;

                m_pStudyDataAccessor.Get("StudyInfo", ref studyInfoXML);

                
                // Load the other fields
                Agilent.MassSpectrometry.LCMSAcquisition.AgtStudyInfoRW.IAgtStudyInfoRW AgtStudyInfoRW = new Agilent.MassSpectrometry.LCMSAcquisition.AgtStudyInfoRW.AgtStudyInfoRW();
                AgtStudyInfoRW.LoadStudyXML(studyInfoXML);
                AgtStudyInfoRW.GetStudyInfoField("StudyName", out studyName);
                AgtStudyInfoRW.GetStudyInfoField("StudyPath", out studyPath);
                AgtStudyInfoRW = null;

                // The target is <StudyPath>\<StudyName>\system\methods\. A WorklistImport study
                // keeps its methods and never gets this folder. For that type destinationMethod
                // stays empty, and that empty value is what gets written as Method Path.
                if (m_StudyType != "WorklistImport")
                {
                    destinationMethod = Path.Combine(studyPath, studyName);
                    destinationMethod = Path.Combine(destinationMethod, "system");
                    destinationMethod = Path.Combine(destinationMethod, "methods\\");
                    if (!Directory.Exists(destinationMethod))
                    {
                        Directory.CreateDirectory(destinationMethod);
                    }
                }

                string sampleListInfoXML = String.Empty;
                m_pStudyDataAccessor.Get("StudySampleList", ref sampleListInfoXML);

                XmlDocument xDoc = new XmlDocument();
                xDoc.XmlResolver = null;
                xDoc.LoadXml(sampleListInfoXML);


                XmlNodeList xmlNodeListOfSampleInfo = xDoc.SelectNodes("//SampleList/SampleInfo");

                string m_SampleMethod = String.Empty;
                string destination = String.Empty;
                string source = String.Empty;

                if (m_StudyType != "WorklistImport")
                {
                    m_SampleMethod = Path.Combine(txtAcqMethodPath.Text, cboAcqMethod.Text);
                    source = m_SampleMethod;
                    destination = Path.Combine(destinationMethod, cboAcqMethod.Text);
                    // The method folder is copied only when no folder of that name exists in the
                    // study yet. A method that was already copied is reused and not refreshed from
                    // the source.
                    if (!Directory.Exists(destination))
                    {
                        CopyFolder(source, destination);
                    }
                    // Samples refer to the study's own copy of the method, not to the folder the
                    // user picked.
                    m_SampleMethod = destination;
                }

                if (m_PlateAssignmentDataTable.Rows.Count > 0)
                {
                    // The two arrays run in parallel by grid row. Index i holds the plate from the
                    // input file and the plate it is mapped to. Rows left on "None" map a plate to
                    // itself.
                    platesFromInputFile = new string[m_PlateAssignmentDataTable.Rows.Count];
                    assignedPlates = new string[m_PlateAssignmentDataTable.Rows.Count];

                    int index = 0;
                    foreach (DataRow row in m_PlateAssignmentDataTable.Rows)
                    {
                        platesFromInputFile[index] = row[0].ToString();
                        string assPlateStr = ExtractPlateName(row[1].ToString());

                        if (assPlateStr.Equals("None"))
                        {
                            assignedPlates[index] = platesFromInputFile[index];
                        }
                        else
                        {
                            assignedPlates[index] = assPlateStr;
                        }

                        index++;
                    }
                }

                XmlNode xNode;

                string m_SamplePosition;
                string plateWithoutRandWell;
                string assignedStatus;
                // The counter restarts at 1 on every write, because WriteData can run several
                // times against the shared data. Without the reset, numbering would continue from
                // the previous pass.
                dataFileCounter = 1; //have to reset to 1 every time the values are updated,
                                     // cause the updation my happen multiple times since the data provider is shared among all the pages.


                foreach (XmlNode sampleInfoNode in xmlNodeListOfSampleInfo)
                {
                    XmlNodeList xNodeList = sampleInfoNode.SelectNodes("Field");

                    foreach (XmlNode node in xNodeList)
                    {

                        xNode = node.SelectSingleNode("Name");

                        if (xNode.InnerText.Equals("Method") && 
                            !m_StudyType.Equals("WorklistImport",StringComparison.OrdinalIgnoreCase))
                        {

                            XmlNode xValue = xNode.ParentNode.SelectSingleNode("Value");
                            xValue.InnerText = m_SampleMethod;
                        }
                        if (xNode.InnerText.Equals("Sample Position"))
                        {
                            XmlNode xValue = xNode.ParentNode.SelectSingleNode("Value");
                            m_SamplePosition = xValue.InnerText;
                            if (m_SamplePosition.StartsWith("p") || m_SamplePosition.StartsWith("P"))
                            {
                                if (m_SamplePosition.Contains("-"))
                                {
                                    plateWithoutRandWell = m_SamplePosition.Substring(0, m_SamplePosition.IndexOf('-'));
                                    assignedStatus = AssignedPlateName(plateWithoutRandWell);
                                    if (!String.IsNullOrEmpty(assignedStatus))
                                    {
                                        string originalsamposstr = xValue.InnerText;
                                        // Replace swaps every occurrence of the plate text in the
                                        // position, not only the prefix. For example, "P1-A1" with
                                        // P1 assigned to P3 becomes "P3-A3"; the well part "A1"
                                        // also contains "1".
                                        string newsamposStr = originalsamposstr.Replace(plateWithoutRandWell, assignedStatus);
                                        xValue.InnerText = newsamposStr;
                                    }
                                }
                            }
                        }
                        // Data file names are rewritten only for these three study types. PK types
                        // get generated names. ADME keeps the existing name and only gets the
                        // extension added.
                        if (m_StudyType == "PKwithLIMS" ||
                            m_StudyType == "PKwithoutLIMS" ||
                            m_StudyType == "ADME")
                        {
                            if (xNode.InnerText.Equals("Data File"))
                            {
                                string dataFileNewName = String.Empty;
                                XmlNode datafileNode = xNode.ParentNode.SelectSingleNode("Value");

                                if (m_StudyType == "PKwithLIMS" || m_StudyType == "PKwithoutLIMS")
                                {
                                    dataFileNewName = GetNextDataFileName(sampleInfoNode);
                                }
                                else if (m_StudyType == "ADME")
                                {
                                    dataFileNewName = datafileNode.InnerText;
                                }

                                // Data files must end in .d. It is appended when missing, so
                                // "007_S1" becomes "007_S1.d", while "x.D" stays as it is.
                                if (!dataFileNewName.EndsWith(".d") && !dataFileNewName.EndsWith(".D"))
                                {
                                    dataFileNewName += ".d";
                                }
                                datafileNode.InnerText = dataFileNewName;
                            }
                        }
                    }
                }

                sampleListInfoXML = xDoc.InnerXml;
                m_pStudyDataAccessor.Set("StudySampleList", sampleListInfoXML);

                // PlateLocation is a comma-joined list of assigned plates in grid row order, such
                // as "P1,P3". It is "None" when no plate rows were ever built.
                string assignedPlatesStr = "None";

                if ((assignedPlates != null) && (assignedPlates.Length > 0))
                {
                    assignedPlatesStr = String.Empty;

                    for (int index = assignedPlates.GetLowerBound(0); index <= assignedPlates.GetUpperBound(0); index++)
                    {
                        if (index != assignedPlates.GetLowerBound(0))
                        {
                            assignedPlatesStr += ",";
                        }
                        assignedPlatesStr += assignedPlates[index];
                    }
                }

                //write back plate assignement to study info
                studyInfoXML = String.Empty;
                m_pStudyDataAccessor.Get("StudyInfo", ref studyInfoXML);

                AgtStudyInfoRW = new Agilent.MassSpectrometry.LCMSAcquisition.AgtStudyInfoRW.AgtStudyInfoRW();
                AgtStudyInfoRW.LoadStudyXML(studyInfoXML);
                AgtStudyInfoRW.SetStudyInfoField("PlateLocation", assignedPlatesStr);
                AgtStudyInfoRW.GetStudyXML(out studyInfoXML);
                AgtStudyInfoRW = null;
                m_pStudyDataAccessor.Set("StudyInfo", studyInfoXML);

                string tmpStr = String.Empty;
                m_pStudyDataAccessor.Get("StudyAcquisition", ref tmpStr);
                // If no acquisition parameters exist yet, a template with the five known fields
                // and empty values is used, so the loop below always has nodes to fill.
                if (String.IsNullOrEmpty(tmpStr)) //If the string is empty then we will make our XML here. It may happen for some reason, but shouldn't be a concern.
                { tmpStr = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><StudyAcquisitionParameters><Field><Name>Method</Name><Value></Value></Field><Field><Name>Method Path</Name><Value></Value></Field><Field><Name>OverrideAcquisitionDwellTime</Name><Value></Value></Field><Field><Name>AcquisitionDwellTime</Name><Value></Value></Field><Field><Name>MaxTransPerCmpdInMethod</Name><Value></Value></Field></StudyAcquisitionParameters>"; }
                XmlDocument xAcqSDoc = new XmlDocument();
                xAcqSDoc.XmlResolver = null;
                xAcqSDoc.LoadXml(tmpStr);

                XmlNodeList xSNodeList = xAcqSDoc.SelectNodes("//StudyAcquisitionParameters/Field");
                foreach (XmlNode node in xSNodeList)
                {
                    XmlNode Node_Name = node.SelectSingleNode("Name");
                    XmlNode Node_Value = Node_Name.ParentNode.SelectSingleNode("Value");

                    if (Node_Name.InnerText.Equals("Method")) { Node_Value.InnerText = cboAcqMethod.Text; }
                    if (Node_Name.InnerText.Equals("Method Path")) { Node_Value.InnerText = destinationMethod; }

                    // Dwell and transition overrides are written only for ADME. For other types
                    // these fields keep their previous values.
                    if ((m_StudyType == "ADME"))
                    {
                        if (Node_Name.InnerText.Equals("OverrideAcquisitionDwellTime", StringComparison.OrdinalIgnoreCase))
                        {
                            Node_Value.InnerText = chkOvrAquisitionDTime.Checked.ToString();
                        }
                        if (Node_Name.InnerText.Equals("AcquisitionDwellTime", StringComparison.OrdinalIgnoreCase))
                        {
                            Node_Value.InnerText = nupAquisitionDwellTime.Value.ToString();
                        }
                        if (Node_Name.InnerText.Equals("MaxTransPerCmpdInMethod", StringComparison.OrdinalIgnoreCase))
                        {
                            Node_Value.InnerText = nupMaxTransitionsperCompound.Value.ToString();
                        }
                    }
                    
                }
                tmpStr = xAcqSDoc.InnerXml;
                m_pStudyDataAccessor.Set("StudyAcquisition", tmpStr);
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(2, CONST_FUNCTION_TRACE_STR, "Error: " + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(2, CONST_FUNCTION_TRACE_STR);
            }
        }

        /// <summary>
        /// Builds one data file name from the three slot IDs, in slot order. BLK adds nothing. Each
        /// other item is preceded by the separator only when separators are on and something has
        /// already been written. For example, with slots CNTR, SPLNAME, BLK, separator "_", sample
        /// name "S1" and counter 7, the result is "007_S1". An empty result raises the
        /// blank-data-file-name error.
        /// </summary>
        private string GetNextDataFileName(XmlNode nodeSampleInfo)
        {
            string dataFileNewName = String.Empty;
            try
            {
                TraceMe.Entry(6, "AcquisitionWizardPage::GetNextDataFileName");

                string[] arrKeys = new string[3];
                arrKeys[0] = DATAFILE_ITEM1_ID;
                arrKeys[1] = DATAFILE_ITEM2_ID;
                arrKeys[2] = DATAFILE_ITEM3_ID;
                string custNameItem = String.Empty;
                string methodname = String.Empty;
                string samplename = String.Empty;
                string currentDate = String.Empty;
                string sPosition = String.Empty;
                string sInjectVol = String.Empty;
                string serialNumber = String.Empty;

                // Only the first slot holding CTM supplies the custom text. If two slots were both
                // CTM, both would insert this same text.
                if (DATAFILE_ITEM1_ID == "CTM")
                {
                    custNameItem = cboDataFileItem1.Text.Trim();
                }
                else if (DATAFILE_ITEM2_ID == "CTM")
                {
                    custNameItem = cboDataFileItem2.Text.Trim();
                }
                else if (DATAFILE_ITEM3_ID == "CTM")
                {
                    custNameItem = cboDataFileItem3.Text.Trim();
                }

                Agilent.MSAcquisition.SampleInfoRW.ITallalorSampleInfoXMLStringMgr sampleInfoRW = new Agilent.MSAcquisition.SampleInfoRW.TallalorSampleInfo();
                string nodeStr = nodeSampleInfo.InnerXml;
                // The Field elements of the sample are wrapped back into a SampleInfo root so the
                // sample-info reader can parse them as one standalone document.
                if (String.IsNullOrEmpty(nodeStr)) { throw (new System.Exception("Sample info null")); }
                nodeStr = "<SampleInfo>" + nodeStr; nodeStr += "</SampleInfo>";
                sampleInfoRW.CacheSampleInfoFromXMLString(nodeStr);
                // A missing Method or Sample Name field is tolerated. The matching part then stays
                // empty and the separator logic skips nothing for it, so the name still builds
                // from the other slots.
                try
                {
                    sampleInfoRW.GetSampleInfoField("Method", out sPosition, out methodname, out sInjectVol, out serialNumber, out currentDate);
                    methodname = GetMethodName(methodname);
                }
                catch { }
                try
                {
                    sampleInfoRW.GetSampleInfoField("Sample Name", out sPosition, out samplename, out sInjectVol, out serialNumber, out currentDate);
                }
                catch { }
                sampleInfoRW = null;
                


                int i = 0;
                while (i < 3)
                {
                    switch (arrKeys[i])
                    {
                        case "BLK":
                            break;
                        case "CNTR":
                            {
                                if (chkSeparator.Checked == true)
                                {
                                    if (!String.IsNullOrEmpty(dataFileNewName))
                                    {
                                        dataFileNewName += txtSeparator.Text;
                                    }
                                }

                                // The counter is shared by every sample in one pass and grows only
                                // when a slot is CNTR. Samples therefore get 001, 002, 003 in list
                                // order. UpdateStudyDataAccessor resets it to 1 before each pass.
                                dataFileNewName += ThreeDigitCounter(dataFileCounter.ToString());
                                dataFileCounter++;
                            }
                            break;
                        case "CTM":
                            {
                                if (chkSeparator.Checked == true)
                                {
                                    if (!String.IsNullOrEmpty(dataFileNewName))
                                    {
                                        dataFileNewName += txtSeparator.Text;
                                    }
                                }

                                dataFileNewName += custNameItem;
                            }
                            break;
                        case "DAT":
                            {
                                if (chkSeparator.Checked == true)
                                {
                                    if (!String.IsNullOrEmpty(dataFileNewName))
                                    {
                                        dataFileNewName += txtSeparator.Text;
                                    }
                                }
                                // The date comes from the clock at the time of writing, not from
                                // the sample. Names written on different days therefore differ
                                // even for the same sample.
                                dataFileNewName += DateTime.Now.ToString("MMddyy");
                            }
                            break;

                        case "DT2":
                            {
                                if (chkSeparator.Checked == true)
                                {
                                    if (!String.IsNullOrEmpty(dataFileNewName))
                                    {
                                        dataFileNewName += txtSeparator.Text;
                                    }
                                }
                                dataFileNewName += DateTime.Now.ToString("yyyyMMdd");
                            }
                            break;

                        case "MNAMEID":
                            {
                                if (chkSeparator.Checked == true)
                                {
                                    if (!String.IsNullOrEmpty(dataFileNewName))
                                    {
                                        dataFileNewName += txtSeparator.Text;
                                    }
                                }
                                if (!String.IsNullOrEmpty(methodname))
                                {
                                    dataFileNewName += methodname;
                                }
                            }
                            break;
                        case "SPLNAME":
                            {
                                if (chkSeparator.Checked == true)
                                {
                                    if (!String.IsNullOrEmpty(dataFileNewName))
                                    {
                                        dataFileNewName += txtSeparator.Text;
                                    }
                                }
                                if (!String.IsNullOrEmpty(samplename))
                                {
                                    dataFileNewName += samplename;
                                }
                            }
                            break;
                    }
                    ++i;
                }

                if (String.IsNullOrEmpty(dataFileNewName))
                {
                    throw new System.Exception(Properties.Resource.IDS_ERR_BLANK_DATAFILENAME);
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(6, "AcquisitionWizardPage::GetNextDataFileName", "Error: " + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(6, "AcquisitionWizardPage::GetNextDataFileName");
            }
            return dataFileNewName;
        }

        /// <summary>
        /// Returns the last path segment of a method path, and only when the path contains ".m"
        /// anywhere. Otherwise it returns an empty string. For example, "D:\methods\assay.m" gives
        /// "assay.m", and "assay.m" with no separator comes back unchanged.
        /// </summary>
        private string GetMethodName(string methodPath)
        {
            string retMethodname = String.Empty;
            if (methodPath.Contains(".m"))
            {
                int methodNamePos = -1;
                // Backslash is tried first. Forward slash is searched only when the path contains
                // no backslash at all.
                methodNamePos = methodPath.LastIndexOf(@"\");
                if (methodNamePos == -1)
                {
                    methodNamePos = methodPath.LastIndexOf(@"/");
                }
                if (methodNamePos == -1)
                {
                    retMethodname = methodPath;
                }
                else
                {
                    retMethodname = methodPath.Substring(methodNamePos + 1);
                    if (retMethodname.Contains(@"\") || retMethodname.Contains(@"/"))
                    {
                        retMethodname = GetMethodName(retMethodname);
                    }
                }
            }

            return retMethodname;
        } 

        /// <summary>
        /// Left-pads with zeros to at least three characters. "7" becomes "007" and "42" becomes
        /// "042". Values with three or more digits, such as "1234", are returned as they are, so
        /// names keep growing past 999.
        /// </summary>
        private string ThreeDigitCounter(string counterVal)
        {
            string threeDigitCntrStr = counterVal;
            if (threeDigitCntrStr.Length < 3)
            {
                while (threeDigitCntrStr.Length < 3)
                {
                    threeDigitCntrStr = "0" + threeDigitCntrStr;
                }
            }
            return threeDigitCntrStr;
        }

        /// <summary>
        /// Maps a plate name from the input file to its assigned plate, using the two parallel
        /// arrays filled in UpdateStudyDataAccessor. It returns an empty string when the plate is
        /// not listed, and the caller then leaves the position unchanged.
        /// </summary>
        private string AssignedPlateName(string plateName)
        {
            const string CONST_FUNCTION_TRACE_STR = "AcquisitionWizardPage::AssignedPlateName";
            TraceMe.Entry(3, CONST_FUNCTION_TRACE_STR);

            try
            {
                string assignedStatus = String.Empty;
                for (int i = platesFromInputFile.GetLowerBound(0); i <= platesFromInputFile.GetUpperBound(0); i++)
                {
                    if (platesFromInputFile[i].Equals(plateName))
                    {
                        assignedStatus = assignedPlates[i];
                        break;
                    }
                }
                return assignedStatus;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(3, CONST_FUNCTION_TRACE_STR, "Error: " + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, CONST_FUNCTION_TRACE_STR);
            }
        }

        /// <summary>
        /// Grid values may carry a description after the first space. Only the text before it is
        /// the plate name. For example, "P2 Deep well" becomes "P2". "None" and values without
        /// spaces are returned unchanged.
        /// </summary>
        private string ExtractPlateName(string plateLocWithDesc)
        {
            const string CONST_FUNCTION_TRACE_STR = "AcquisitionWizardPage::ExtractPlateName";
            TraceMe.Entry(3, CONST_FUNCTION_TRACE_STR);

            try
            {
                string plateloc = String.Empty;

                if (plateLocWithDesc.Contains(" ") && plateLocWithDesc != "None")
                {
                    plateloc = plateLocWithDesc.Substring(0, plateLocWithDesc.IndexOf(' '));
                    plateloc = plateloc.Trim();
                }
                else
                {
                    plateloc = plateLocWithDesc;
                }
                return plateloc;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(3, CONST_FUNCTION_TRACE_STR, "Error: " + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, CONST_FUNCTION_TRACE_STR);
            }
        }

        /// <summary>
        /// Rebuilds the plate grid from the current sample list. There is one row per distinct
        /// plate prefix, in the order first seen. The table is rebuilt on every ReadData, so
        /// earlier choices in the grid are replaced.
        /// </summary>
        private void UpdatePlateAssignmentTable()
        {
            const string CONST_FUNCTION_TRACE_STR = "AcquisitionWizardPage::UpdatePlateAssignmentTable";
            TraceMe.Entry(2, CONST_FUNCTION_TRACE_STR);

            try
            {
                string[] availablePlatesInLabel = null;

                string workListExcelXml = String.Empty;
                m_pStudyDataAccessor.Get("StudySampleList", ref workListExcelXml);
                XmlDocument xDoc = new XmlDocument();
                xDoc.XmlResolver = null;
                xDoc.LoadXml(workListExcelXml);

                XmlNodeList xmlNodeListSampleInfo = xDoc.SelectNodes("//SampleList/SampleInfo");
                string samplePosition = String.Empty;
                string plateWithRandWell = String.Empty;
                foreach (XmlNode xmlNodeOfSampleInfo in xmlNodeListSampleInfo)
                {
                    XmlNodeList xmlNodeListField = xmlNodeOfSampleInfo.SelectNodes("Field");
                    foreach (XmlNode xmlNodeOfField in xmlNodeListField)
                    {
                        XmlNode xmlNodeOfName = xmlNodeOfField.SelectSingleNode("Name");
                        // Only the first Sample Position field of each sample is considered; every
                        // path through this block ends with a break. An empty position skips the
                        // sample.
                        if (xmlNodeOfName.InnerText.Equals("Sample Position"))
                        {
                            XmlNode xmlNodeOfVal = xmlNodeOfName.ParentNode.SelectSingleNode("Value");
                            samplePosition = xmlNodeOfVal.InnerText;
                            if (String.IsNullOrEmpty(samplePosition))
                            {
                                break;
                            }
                            // Only positions that start with P or p and contain a dash are treated
                            // as plate positions. The plate is the text before the first dash, so
                            // "P1-A3" yields "P1".
                            if ((samplePosition.StartsWith("p") || samplePosition.StartsWith("P")) &&
                                samplePosition.Contains("-"))
                            {
                                plateWithRandWell = samplePosition.Substring(0, samplePosition.IndexOf('-'));
                                if (availablePlatesInLabel == null)
                                {
                                    availablePlatesInLabel = new string[1];
                                    availablePlatesInLabel[0] = plateWithRandWell;
                                    break;
                                }
                                bool platepresentstatus = false;
                                foreach (string plateChk in availablePlatesInLabel)
                                {
                                    if (plateChk.Equals(plateWithRandWell))
                                    {
                                        platepresentstatus = true;
                                        break;
                                    }
                                }
                                if (platepresentstatus == true)
                                {
                                    break;
                                }
                                Array.Resize(ref availablePlatesInLabel, availablePlatesInLabel.Length + 1);
                                availablePlatesInLabel[availablePlatesInLabel.Length - 1] = plateWithRandWell;
                            }
                            break;
                        }
                    }
                }

                // Rows are removed one at a time until the table is empty. The grid is bound to
                // this same table, so it updates with it.
                if (m_PlateAssignmentDataTable.Rows != null && m_PlateAssignmentDataTable.Rows.Count > 0)
                {
                    do
                    {
                        m_PlateAssignmentDataTable.Rows.RemoveAt(0);
                    }
                    while (m_PlateAssignmentDataTable.Rows.Count > 0);
                }

                if ((availablePlatesInLabel != null) && (availablePlatesInLabel.Length > 0))
                {
                    foreach (string plateName in availablePlatesInLabel)
                    {
                        DataRow drow = m_PlateAssignmentDataTable.NewRow();
                        drow[0] = plateName;

                        bool platematchstatus = false;

                        foreach (string plate in m_AvailablePlates)
                        {
                            if (plate.Equals(plateName))
                            {
                                platematchstatus = true;
                                break;
                            }
                        }


                        // A row starts on "None" unless its plate name exactly matches an entry in
                        // the available-plate list. Plates that match are preassigned to
                        // themselves.
                        if (platematchstatus == false)
                        {
                            drow[1] = "None";
                        }
                        else
                        {
                            drow[1] = plateName;
                        }

                        m_PlateAssignmentDataTable.Rows.Add(drow);
                    }
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(2, CONST_FUNCTION_TRACE_STR, "Error: " + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(2, CONST_FUNCTION_TRACE_STR);
            }
        }

        /// <summary>
        /// Applies saved per-study-type settings to the controls, in the order the fields appear in
        /// the file. SaveAppFileSettings writes DataFileN before CustomNameN. That order matters: a
        /// CustomName entry is applied only when its slot ID, already read from DataFileN, is CTM.
        /// </summary>
        private void LoadSettings(string appstorefilename)
        {
            const string CONST_FUNCTION_TRACE_STR = "AquisitionWizardPage::LoadSettings";
            TraceMe.Entry(2, "AcquisitionWizardPage::LoadSettings");

            try
            {
                XmlDocument appfilefordoc = null;

                appfilefordoc = new XmlDocument();
                appfilefordoc.XmlResolver = null;
                appfilefordoc.Load(appstorefilename);

                XmlNodeList xmlNodeList = appfilefordoc.SelectNodes("//Field");
                string methodName = String.Empty;
                foreach (XmlNode xmlNodeof in xmlNodeList)
                {
                    string elementName;
                    string elementValue;

                    XmlNode xmlNodename = xmlNodeof.SelectSingleNode("Name");
                    XmlNode xmlNodevalue = xmlNodeof.SelectSingleNode("Value");

                    elementName = xmlNodename.InnerText;
                    elementValue = xmlNodevalue.InnerText;

                    switch (elementName)
                    {
                        case "Method":
                            // The saved method is applied after the loop, as the Method entry
                            // precedes Method Path in files written by SaveAppFileSettings.
                            methodName = elementValue;
                            break;
                        case "Method Path":
                            // Setting the path raises TextChanged, which revalidates the path and
                            // refills the method combo with its first entry.
                            txtAcqMethodPath.Text = elementValue;
                            break;
                        case "OverrideAcquisitionDwellTime":
                            // Convert.ToBoolean and Convert.ToDecimal throw on text they cannot
                            // parse. NumericUpDown also throws when a value is outside its range,
                            // which is 1 to 1000 for dwell time and 1 to 4 for transitions. Any of
                            // these aborts the whole load.
                            chkOvrAquisitionDTime.Checked = Convert.ToBoolean(elementValue);
                            break;
                        case "AcquisitionDwellTime":
                            nupAquisitionDwellTime.Value = Convert.ToDecimal(elementValue);
                            break;
                        case "MaxTransPerCmpdInMethod":
                            nupMaxTransitionsperCompound.Value = Convert.ToDecimal(elementValue);
                            break;
                        case "DataFile1":
                            DATAFILE_ITEM1_ID = elementValue;
                            if (elementValue.Equals("CTM"))
                            {
                                cboDataFileItem1.Text = Properties.Resource.IDS_DATAFILE_CUSTOM;
                                // Only a custom slot uses the editable DropDown style, so the user
                                // can type the name. Every other ID uses DropDownList, which
                                // permits list entries only.
                                cboDataFileItem1.DropDownStyle = ComboBoxStyle.DropDown;
                            }
                            else
                            {
                                cboDataFileItem1.DropDownStyle = ComboBoxStyle.DropDownList;

                                if (DATAFILE_ITEM1_ID == "BLK")
                                {
                                    cboDataFileItem1.Text = Properties.Resource.IDS_DATAFILE_BLANK;
                                }
                                else if (DATAFILE_ITEM1_ID == "DAT")
                                {
                                    cboDataFileItem1.Text = Properties.Resource.IDS_DATAFILE_DATE;
                                }
                                else if (DATAFILE_ITEM1_ID == "DT2")
                                {
                                    cboDataFileItem1.Text = Properties.Resource.IDS_DATAFILE_DATE_2;
                                }
                                else if (DATAFILE_ITEM1_ID == "CNTR")
                                {
                                    cboDataFileItem1.Text = Properties.Resource.IDS_DATAFILE_COUNTER;
                                }
                                else if (DATAFILE_ITEM1_ID == "MNAMEID")
                                {
                                    // UpdateDataFileCombos shows the blank option in every combo
                                    // only while fewer than two slots are blank. Once two or three
                                    // slots are blank, it offers blank only in the slots that
                                    // already hold it. This keeps at least one slot free to pick a
                                    // real name item. For example, with slots CNTR, BLK, BLK, slot
                                    // 1 does not get the blank entry, while slots 2 and 3 do.
                                    cboDataFileItem1.Text = Properties.Resource.IDS_DATAFILE_METHODNAME;
                                }
                                else if (DATAFILE_ITEM1_ID == "SPLNAME")
                                {
                                    cboDataFileItem1.Text = Properties.Resource.IDS_DATAFILE_SAMPLENAME;
                                }
                            }
                            break;
                        case "DataFile2":
                            DATAFILE_ITEM2_ID = elementValue;
                            if (elementValue.Equals("CTM"))
                            {
                                cboDataFileItem2.Text = Properties.Resource.IDS_DATAFILE_CUSTOM;
                                cboDataFileItem2.DropDownStyle = ComboBoxStyle.DropDown;
                            }
                            else
                            {
                                cboDataFileItem2.DropDownStyle = ComboBoxStyle.DropDownList;

                                if (DATAFILE_ITEM2_ID == "BLK")
                                {
                                    cboDataFileItem2.Text = Properties.Resource.IDS_DATAFILE_BLANK;
                                }
                                else if (DATAFILE_ITEM2_ID == "DAT")
                                {
                                    cboDataFileItem2.Text = Properties.Resource.IDS_DATAFILE_DATE;
                                }
                                else if (DATAFILE_ITEM2_ID == "DT2")
                                {
                                    cboDataFileItem2.Text = Properties.Resource.IDS_DATAFILE_DATE_2;
                                }
                                else if (DATAFILE_ITEM2_ID == "CNTR")
                                {
                                    cboDataFileItem2.Text = Properties.Resource.IDS_DATAFILE_COUNTER;
                                }
                                else if (DATAFILE_ITEM2_ID == "MNAMEID")
                                {
                                    cboDataFileItem2.Text = Properties.Resource.IDS_DATAFILE_METHODNAME;
                                }
                                else if (DATAFILE_ITEM2_ID == "SPLNAME")
                                {
                                    cboDataFileItem2.Text = Properties.Resource.IDS_DATAFILE_SAMPLENAME;
                                }
                            }
                            break;
                        case "DataFile3":
                            DATAFILE_ITEM3_ID = elementValue;
                            if (elementValue.Equals("CTM"))
                            {
                                cboDataFileItem3.Text = Properties.Resource.IDS_DATAFILE_CUSTOM;
                                cboDataFileItem3.DropDownStyle = ComboBoxStyle.DropDown;
                            }
                            else
                            {
                                cboDataFileItem3.DropDownStyle = ComboBoxStyle.DropDownList;

                                if (DATAFILE_ITEM3_ID == "BLK")
                                {
                                    cboDataFileItem3.Text = Properties.Resource.IDS_DATAFILE_BLANK;
                                }
                                else if (DATAFILE_ITEM3_ID == "DAT")
                                {
                                    cboDataFileItem3.Text = Properties.Resource.IDS_DATAFILE_DATE;
                                }
                                else if (DATAFILE_ITEM3_ID == "DT2")
                                {
                                    cboDataFileItem3.Text = Properties.Resource.IDS_DATAFILE_DATE_2;
                                }
                                else if (DATAFILE_ITEM3_ID == "CNTR")
                                {
                                    cboDataFileItem3.Text = Properties.Resource.IDS_DATAFILE_COUNTER;
                                }
                                else if (DATAFILE_ITEM3_ID == "MNAMEID")
                                {
                                    cboDataFileItem3.Text = Properties.Resource.IDS_DATAFILE_METHODNAME;
                                }
                                else if (DATAFILE_ITEM3_ID == "SPLNAME")
                                {
                                    cboDataFileItem3.Text = Properties.Resource.IDS_DATAFILE_SAMPLENAME;
                                }
                            }
                            break;
                        case "CustomName1":
                            {
                                if (DATAFILE_ITEM1_ID.Equals("CTM"))
                                {
                                    cboDataFileItem1.Text = elementValue;
                                }
                            }
                            break;
                        case "CustomName2":
                            {
                                if (DATAFILE_ITEM2_ID.Equals("CTM"))
                                {
                                    cboDataFileItem2.Text = elementValue;
                                }
                            }
                            break;
                        case "CustomName3":
                            {
                                if (DATAFILE_ITEM3_ID.Equals("CTM"))
                                {
                                    cboDataFileItem3.Text = elementValue;
                                }
                            }
                            break;
                        case "UseSeperatorBetweenNameItems":
                            chkSeparator.Checked = Convert.ToBoolean(elementValue);
                            break;
                        case "Seperator":
                            txtSeparator.Text = elementValue;
                            break;
                    }
                }

                // The saved method is applied only if the combo lists it for the path now set.
                if (cboAcqMethod.Items.Contains(methodName))
                {
                    cboAcqMethod.Text = methodName;
                }

                appfilefordoc = null;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(2, CONST_FUNCTION_TRACE_STR, "Error: " + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(2, CONST_FUNCTION_TRACE_STR);
            }
        }

        /// <summary>
        /// The settings file path is
        /// &lt;StudyCreatorPath&gt;\appstore\&lt;StudyType&gt;_&lt;control Name&gt;.xml, for
        /// example "appstore\PKwithLIMS_AcquisitionWizardPage.xml". Each study type therefore keeps
        /// its own settings. It returns an empty string when both the creator path and the study
        /// type are empty.
        /// </summary>
        private string GetAppFileName(bool isSavedFile)
        {
            string filename = String.Empty;
            string appfilename = String.Empty;

            try
            {
                TraceMe.Entry(2, "AquisitionWizardPage::GetAppFileName");
                if ((!String.IsNullOrEmpty(m_StudyCreatorPath)) || (!String.IsNullOrEmpty(m_StudyType)))
                {
                    filename = Path.Combine(m_StudyCreatorPath, "appstore\\");

                    // The appstore folder is created only when saving. When reading, the caller
                    // checks that the file exists instead.
                    if (!isSavedFile)
                    {
                        if (!Directory.Exists(filename))
                        {
                            Directory.CreateDirectory(filename);
                        }
                    }

                    appfilename = m_StudyType + "_" + this.Name;
                    appfilename += ".xml";

                    filename = Path.Combine(filename, appfilename);
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(2, "AquisitionWizardPage::GetAppFileName", "Error: " + e.Message);
            }
            finally
            {
                TraceMe.Exit(2, "AquisitionWizardPage::GetAppFileName");
            }
            return filename;
        }

        /// <summary>
        /// Saving the settings is best-effort. Failures are traced only, so Output still succeeds
        /// when the settings file cannot be written.
        /// </summary>
        private void SaveAppFile()
        {
            const string CONST_FUNCTION_TRACE_STR = "AquisitionWizardPage::SaveAppFile";
            TraceMe.Entry(2, CONST_FUNCTION_TRACE_STR);

            try
            {
                string filename = String.Empty;

                filename = GetAppFileName(false);
                if (!String.IsNullOrEmpty(filename))
                {
                    if (File.Exists(filename))
                    {
                        SaveAppFileSettings(filename, true);
                    }
                    else
                    {
                        SaveAppFileSettings(filename, false);
                    }
                }
                else
                {
                    return;
                }

            }
            catch (Exception e)
            {
                TraceMe.TracePrint(2, CONST_FUNCTION_TRACE_STR, "Error: " + e.Message);
            }
            finally
            {
                TraceMe.Exit(2, CONST_FUNCTION_TRACE_STR);
            }
        }

        private void SaveAppFileSettings(string settingsXMLOrFile, bool bToFile)
        {
            const string CONST_FUNCTION_TRACE_STR = "AquisitionWizardPage::SaveAppFileSettings";
            TraceMe.Entry(3, CONST_FUNCTION_TRACE_STR);
            try
            {
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.XmlResolver = null;
                // A new file gets a fixed field set that depends on the study type: ADME stores
                // dwell and transition overrides, and other types store the naming slots. An
                // existing file keeps whatever fields it already has, and only their values are
                // refreshed.
                if (!bToFile)
                {
                    xmldoc.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\"?><AcquisitionWizardInputParameter></AcquisitionWizardInputParameter>");
                    SaveAppNode(xmldoc, "Method");
                    SaveAppNode(xmldoc, "Method Path");

                    if (m_StudyType == "ADME")
                    {
                        SaveAppNode(xmldoc, "OverrideAcquisitionDwellTime");
                        SaveAppNode(xmldoc, "AcquisitionDwellTime");
                        SaveAppNode(xmldoc, "MaxTransPerCmpdInMethod");
                    }
                    else
                    {
                        SaveAppNode(xmldoc, "DataFile1");
                        SaveAppNode(xmldoc, "DataFile2");
                        SaveAppNode(xmldoc, "DataFile3");
                        SaveAppNode(xmldoc, "CustomName1");
                        SaveAppNode(xmldoc, "CustomName2");
                        SaveAppNode(xmldoc, "CustomName3");
                        SaveAppNode(xmldoc, "UseSeperatorBetweenNameItems");
                        SaveAppNode(xmldoc, "Seperator");
                    }

                    SaveAppNodeValue(xmldoc);
                }
                else
                {
                    xmldoc.Load(settingsXMLOrFile);
                    SaveAppNodeValue(xmldoc);
                }

                xmldoc.Save(settingsXMLOrFile);
                xmldoc = null;

            }
            catch (Exception e)
            {
                TraceMe.TracePrint(3, CONST_FUNCTION_TRACE_STR, "Error: " + e.Message);
            }
            finally
            {
                TraceMe.Exit(3, CONST_FUNCTION_TRACE_STR);
            }
        }

        /// <summary>
        /// Appends an empty
        /// &lt;Field&gt;&lt;Name&gt;nodename&lt;/Name&gt;&lt;Value/&gt;&lt;/Field&gt; element under
        /// the root. SaveAppNodeValue fills in the value afterwards.
        /// </summary>
        private void SaveAppNode(XmlDocument xmldoc, string nodename)
        {
            const string CONST_FUNCTION_TRACE_STR = "AquisitionWizardPage::SaveAppNode";
            TraceMe.Entry(4, CONST_FUNCTION_TRACE_STR);
            try
            {
                XmlNode xmlNodeField = xmldoc.CreateElement("Field");
                XmlNode xmlNodeName = xmldoc.CreateElement("Name");
                XmlNode xmlNodeValue = xmldoc.CreateElement("Value");
                XmlText nameText = xmldoc.CreateTextNode(nodename);
                xmlNodeName.AppendChild(nameText);
                XmlText valueText = xmldoc.CreateTextNode(String.Empty);
                xmlNodeValue.AppendChild(valueText);

                xmlNodeField.AppendChild(xmlNodeName);
                xmlNodeField.AppendChild(xmlNodeValue);
                xmldoc.DocumentElement.AppendChild(xmlNodeField);

            }
            catch (Exception e)
            {
                TraceMe.TracePrint(4, CONST_FUNCTION_TRACE_STR, "Error: " + e.Message);
            }
            finally
            {
                TraceMe.Exit(4, CONST_FUNCTION_TRACE_STR);
            }
        }

        /// <summary>
        /// Writes the current control state into every Field whose Name it recognises. Unknown
        /// field names are left untouched. A CustomName value is written only for a slot that is
        /// CTM and is cleared otherwise, so stale custom text is never reloaded.
        /// </summary>
        private void SaveAppNodeValue(XmlDocument xmldoc)
        {
            const string CONST_FUNCTION_TRACE_STR = "AquisitionWizardPage::SaveAppNodeValue";
            TraceMe.Entry(4, CONST_FUNCTION_TRACE_STR);

            try
            {
                XmlNodeList wizardfieldNodeList = xmldoc.SelectNodes("//Field");
                foreach (XmlNode eachNode in wizardfieldNodeList)
                {
                    XmlNode nameNode = eachNode.SelectSingleNode("Name");
                    XmlNode valueNode = eachNode.SelectSingleNode("Value");
                    switch (nameNode.InnerText)
                    {
                        case "Method":
                            valueNode.InnerText = cboAcqMethod.Text;
                            break;
                        case "Method Path":
                            valueNode.InnerText = txtAcqMethodPath.Text;
                            break;
                        case "OverrideAcquisitionDwellTime":
                            valueNode.InnerText = chkOvrAquisitionDTime.Checked.ToString();
                            break;
                        case "AcquisitionDwellTime":
                            valueNode.InnerText = nupAquisitionDwellTime.Value.ToString();
                            break;
                        case "MaxTransPerCmpdInMethod":
                            valueNode.InnerText = nupMaxTransitionsperCompound.Value.ToString();
                            break;
                        case "DataFile1":
                            valueNode.InnerText = DATAFILE_ITEM1_ID;
                            break;
                        case "DataFile2":
                            valueNode.InnerText = DATAFILE_ITEM2_ID;
                            break;
                        case "DataFile3":
                            valueNode.InnerText = DATAFILE_ITEM3_ID;
                            break;
                        case "CustomName1":
                            {
                                if (DATAFILE_ITEM1_ID.Equals("CTM"))
                                {
                                    valueNode.InnerText = cboDataFileItem1.Text.Trim();
                                }
                                else
                                {
                                    valueNode.InnerText = String.Empty;
                                }
                            }
                            break;
                        case "CustomName2":
                            {
                                if (DATAFILE_ITEM2_ID.Equals("CTM"))
                                {
                                    valueNode.InnerText = cboDataFileItem2.Text.Trim();
                                }
                                else
                                {
                                    valueNode.InnerText = String.Empty;
                                }
                            }
                            break;
                        case "CustomName3":
                            {
                                if (DATAFILE_ITEM3_ID.Equals("CTM"))
                                {
                                    valueNode.InnerText = cboDataFileItem3.Text.Trim();
                                }
                                else
                                {
                                    valueNode.InnerText = String.Empty;
                                }
                            }
                            break;

                        case "UseSeperatorBetweenNameItems":
                            valueNode.InnerText = chkSeparator.Checked.ToString();
                            break;
                        case "Seperator":
                            valueNode.InnerText = txtSeparator.Text;
                            break;
                    }
                }
            }

            catch (Exception e)
            {
                TraceMe.TracePrint(4, CONST_FUNCTION_TRACE_STR, "Error: " + e.Message);
            }
            finally
            {
                TraceMe.Exit(4, CONST_FUNCTION_TRACE_STR);
            }
        }

        #endregion

        #region Control Event Handlers

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            const string CONST_FUNCTION_TRACE_STR = "AquisitionWizardPage::ProcessCmdKey";
            TraceMe.Entry(1, CONST_FUNCTION_TRACE_STR);

            try
            {
                if (keyData == Keys.F1)
                {
                    //make sure we have the help file installed, otherwise throw an error
                    if (!File.Exists(m_HelpFilePath))
                    {
                        MessageBox.Show(Properties.Resource.IDS_ERR_HELP_NOT_INSTALLED, this.Name);
                        return true;
                    }

                    // The help topic ID is passed to Help.ShowHelp as a string.
                    string index = 57111L.ToString();
                    Help.ShowHelp(this, m_HelpFilePath, HelpNavigator.TopicId, index);
                    return true;
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, CONST_FUNCTION_TRACE_STR, "Error: " + e.Message);
            }
            finally
            {
                TraceMe.Exit(1, CONST_FUNCTION_TRACE_STR);
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// This function is handler for wizard page load event.
        /// which is raised whenever the user control is loaded.
        /// We will setup the control data here.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AcquisitionWizardPage_Load(object sender, EventArgs e)
        {
            const string CONST_FUNCTION_TRACE_STR = "AcquisitionWizardPage::AcquisitionWizardPage_Load";
            TraceMe.Entry(1, CONST_FUNCTION_TRACE_STR);

            try
            {
                Init();
                bUpdating = false;
                // Init must run first, because it reads the customer home path and builds the
                // naming option list that InitializeDataFileCombos splits. Setting this path also
                // raises TextChanged, which fills the method combo before any saved settings are
                // applied.
                txtAcqMethodPath.Text = Path.Combine(m_PicardCustomerHome, "methods\\");
                InitializeDataFileCombos();
                this.ultraGridPlateAssignment.AfterCellListCloseUp += new Infragistics.Win.UltraWinGrid.CellEventHandler(ultraGridPlateAssignment_AfterCellListCloseUp);

                //Before we update method combo box, we will try to load the previous settings.
                //this will update method combo box, too.
                if ((!String.IsNullOrEmpty(m_StudyCreatorPath)) || (!String.IsNullOrEmpty(m_StudyType)))
                {
                    string filename = String.Empty;
                    filename = GetAppFileName(true);
                    if (File.Exists(filename))
                    {
                        LoadSettings(filename);
                    }
                    else
                    {
                        // Without saved settings, the default name is counter, blank, blank, which
                        // produces names like "001.d", "002.d".
                        cboDataFileItem1.Text = Properties.Resource.IDS_DATAFILE_COUNTER;
                        DATAFILE_ITEM1_ID = "CNTR";

                        cboDataFileItem2.Text = Properties.Resource.IDS_DATAFILE_BLANK;
                        DATAFILE_ITEM2_ID = "BLK";

                        cboDataFileItem3.Text = Properties.Resource.IDS_DATAFILE_BLANK;
                        DATAFILE_ITEM3_ID = "BLK";

                        //update the data file item's combo.
                        bUpdating = true;
                        this.UpdateDataFileCombos();
                        bUpdating = false;
                    }
                }
                else
                {
                    cboDataFileItem1.Text = Properties.Resource.IDS_DATAFILE_COUNTER;
                    DATAFILE_ITEM1_ID = "CNTR";

                    cboDataFileItem2.Text = Properties.Resource.IDS_DATAFILE_BLANK;
                    DATAFILE_ITEM2_ID = "BLK";

                    cboDataFileItem3.Text = Properties.Resource.IDS_DATAFILE_BLANK;
                    DATAFILE_ITEM3_ID = "BLK";

                    //update the data file item's combo.
                    bUpdating = true;
                    this.UpdateDataFileCombos();
                    bUpdating = false;
                }

                // The path is validated last, so the error color reflects whichever path ended up
                // in the box: the default path or the saved one.
                ValidateAcqMethodPath();
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, CONST_FUNCTION_TRACE_STR, "Error: " + ex.Message);
            }
            finally
            {
                TraceMe.Exit(1, CONST_FUNCTION_TRACE_STR);
            }
        }

        private void ultraGridPlateAssignment_AfterCellListCloseUp(object sender, CellEventArgs e)
        {
            const string CONST_FUNCTION_TRACE_STR = "AcquisitionWizardPage::ultraGridPlateAssignment_AfterCellListCloseUp";

            try
            {
                TraceMe.Entry(9, CONST_FUNCTION_TRACE_STR);
                if (ultraGridPlateAssignment.ActiveCell != null)
                {
                    this.ultraGridPlateAssignment.ActiveCell.Row.Selected = true;
                    this.ultraGridPlateAssignment.ActiveCell.Row.Activate();
                }
                TraceMe.Exit(9, CONST_FUNCTION_TRACE_STR);
            }
            catch
            {

            }
        }

        private void txtAcqMethodPath_LostFocus(object sender, EventArgs e)
        {
            const string CONST_FUNCTION_TRACE_STR = "AcquisitionWizardPage::txtAcqMethodPath_LostFocus";
            TraceMe.Entry(1, CONST_FUNCTION_TRACE_STR);

            try
            {
                ValidateAcqMethodPath();
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, CONST_FUNCTION_TRACE_STR, "Error: " + ex.Message);
            }
            finally
            {
                TraceMe.Exit(1, CONST_FUNCTION_TRACE_STR);
            }
        }

        private void txtAcqMethodPath_TextChanged(object sender, EventArgs e)
        {
            const string CONST_FUNCTION_TRACE_STR = "AcquisitionWizardPage::txtAcqMethodPath_TextChanged";
            TraceMe.Entry(1, CONST_FUNCTION_TRACE_STR);

            try
            {
                ValidateAcqMethodPath();

                //update the list of methods.
                this.UpdateMethodCombo();
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, CONST_FUNCTION_TRACE_STR, "Error: " + ex.Message);
            }
            finally
            {
                TraceMe.Exit(1, CONST_FUNCTION_TRACE_STR);
            }
        }

        private void btnAcqMethodPathBrowse_Click(object sender, EventArgs e)
        {
            const string CONST_FUNCTION_TRACE_STR = "AcquisitionWizardPage::btnAcqMethodPathBrowse_Click";
            TraceMe.Entry(1, CONST_FUNCTION_TRACE_STR);

            try
            {
                folderBrowserDialog.Description = Properties.Resource.IDS_STR_METHOD_DIR_SELECTION;

                if (String.IsNullOrEmpty(txtAcqMethodPath.Text) || txtAcqMethodPath.BackColor == Globals.ERROR_COLOR)
                {
                    folderBrowserDialog.SelectedPath = Path.Combine(m_PicardCustomerHome, "methods\\");
                }
                else
                {
                    folderBrowserDialog.SelectedPath = txtAcqMethodPath.Text;
                }

                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    txtAcqMethodPath.Text = folderBrowserDialog.SelectedPath;
                    ValidateAcqMethodPath();
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, CONST_FUNCTION_TRACE_STR, "Error: " + ex.Message);
            }
            finally
            {
                TraceMe.Exit(1, CONST_FUNCTION_TRACE_STR);
            }
        }

        private void txtSeparator_LostFocus(object sender, EventArgs e)
        {
            const string CONST_FUNCTION_TRACE_STR = "AcquisitionWizardPage::txtSeparator_LostFocus";
            TraceMe.Entry(1, CONST_FUNCTION_TRACE_STR);

            try
            {
                ValidateSepartorChar();
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, CONST_FUNCTION_TRACE_STR, "Error: " + ex.Message);
            }
            finally
            {
                TraceMe.Exit(1, CONST_FUNCTION_TRACE_STR);
            }
        }

        private void cboDataFileItem1_TextChanged(object sender, EventArgs e)
        {
            const string CONST_FUNCTION_TRACE_STR = "AcquisitionWizardPage::cboDataFileItem1_TextChanged";
            TraceMe.Entry(1, CONST_FUNCTION_TRACE_STR);

            try
            {
                // This check applies only to typed custom text, not to list labels. Custom text
                // must be non-empty after trimming and must not contain characters that
                // Path.GetInvalidFileNameChars reports, because it becomes part of a file name.
                if (bUpdating == false)
                {
                    if (IsCustomeNameDataItem(cboDataFileItem1.Text))
                    {
                        char[] invalidchars = System.IO.Path.GetInvalidFileNameChars();
                        bool valid = true;

                        if (String.IsNullOrEmpty(cboDataFileItem1.Text.Trim()))
                        {
                            valid = false;
                        }
                        else
                        {
                            for (int valcheck = invalidchars.GetLowerBound(0); valcheck <= invalidchars.GetUpperBound(0); valcheck++)
                            {
                                if (cboDataFileItem1.Text.Contains(invalidchars[valcheck].ToString()))
                                {
                                    valid = false;
                                    break;
                                }
                            }
                        }

                        if (valid == false)
                        {
                            cboDataFileItem1.BackColor = Globals.ERROR_COLOR;
                        }
                        else
                        {
                            cboDataFileItem1.BackColor = SystemColors.Window;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, CONST_FUNCTION_TRACE_STR, "Error: " + ex.Message);
            }
            finally
            {
                TraceMe.Exit(1, CONST_FUNCTION_TRACE_STR);
            }
        }

        private void cboDataFileItem2_TextChanged(object sender, EventArgs e)
        {
            const string CONST_FUNCTION_TRACE_STR = "AcquisitionWizardPage::cboDataFileItem2_TextChanged";
            TraceMe.Entry(1, CONST_FUNCTION_TRACE_STR);
            try
            {
                if (bUpdating == false)
                {
                    if (IsCustomeNameDataItem(cboDataFileItem2.Text))
                    {
                        char[] invalidchars = System.IO.Path.GetInvalidFileNameChars();
                        bool valid = true;
                        if (String.IsNullOrEmpty(cboDataFileItem2.Text.Trim()))
                        {
                            valid = false;
                        }
                        else
                        {

                            for (int valcheck = invalidchars.GetLowerBound(0); valcheck <= invalidchars.GetUpperBound(0); valcheck++)
                            {
                                if (cboDataFileItem2.Text.Contains(invalidchars[valcheck].ToString()))
                                {
                                    valid = false;
                                    break;
                                }
                            }
                        }

                        if (valid == false)
                        {
                            cboDataFileItem2.BackColor = Globals.ERROR_COLOR;
                        }
                        else
                        {
                            cboDataFileItem2.BackColor = SystemColors.Window;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, CONST_FUNCTION_TRACE_STR, "Error: " + ex.Message);
            }
            finally
            {
                TraceMe.Exit(1, CONST_FUNCTION_TRACE_STR);
            }
        }

        private void cboDataFileItem3_TextChanged(object sender, EventArgs e)
        {
            const string CONST_FUNCTION_TRACE_STR = "AcquisitionWizardPage::cboDataFileItem3_TextChanged";
            TraceMe.Entry(1, CONST_FUNCTION_TRACE_STR);

            try
            {
                if (bUpdating == false)
                {
                    if (IsCustomeNameDataItem(cboDataFileItem3.Text))
                    {
                        char[] invalidchars = System.IO.Path.GetInvalidFileNameChars();
                        bool valid = true;

                        if (String.IsNullOrEmpty(cboDataFileItem3.Text.Trim()))
                        {
                            valid = false;
                        }
                        else
                        {
                            for (int valcheck = invalidchars.GetLowerBound(0); valcheck <= invalidchars.GetUpperBound(0); valcheck++)
                            {

                                if (cboDataFileItem3.Text.Contains(invalidchars[valcheck].ToString()))
                                {
                                    valid = false;
                                    break;
                                }
                            }
                        }

                        if (valid == false)
                        {
                            cboDataFileItem3.BackColor = Globals.ERROR_COLOR;
                        }
                        else
                        {
                            cboDataFileItem3.BackColor = SystemColors.Window;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, CONST_FUNCTION_TRACE_STR, "Error: " + ex.Message);
            }
            finally
            {
                TraceMe.Exit(1, CONST_FUNCTION_TRACE_STR);
            }
        }

        private void cboDataFileItem1_SelectedIndexChanged(object sender, EventArgs e)
        {
            const string CONST_FUNCTION_TRACE_STR = "AcquisitionWizardPage::cboDataFileItem1_SelectedIndexChanged";
            TraceMe.Entry(1, CONST_FUNCTION_TRACE_STR);

            try
            {
                // bUpdating blocks re-entry: UpdateDataFileCombos changes the items and text of
                // all three combos, which raises this event again.
                if (bUpdating == false)
                {
                    bUpdating = true;
                    // A fixed label changes the slot ID and rebuilds all three lists. Typed custom
                    // text only gets validated, and the slot ID is left as it was.
                    if (!IsCustomeNameDataItem(cboDataFileItem1.Text))
                    {
                        DATAFILE_ITEM1_ID = GetDataFileItemID(cboDataFileItem1.Text);
                        UpdateDataFileCombos();

                        if (DATAFILE_ITEM1_ID == "CTM")
                        {
                            cboDataFileItem1.DropDownStyle = ComboBoxStyle.DropDown;
                        }
                        else
                        {
                            cboDataFileItem1.DropDownStyle = ComboBoxStyle.DropDownList;
                        }
                        cboDataFileItem1.BackColor = SystemColors.Window;
                    }
                    else
                    {
                        char[] invalidchars = System.IO.Path.GetInvalidFileNameChars();
                        bool valid = true;
                        // This check uses the untrimmed text, unlike the TextChanged handler, so
                        // text made only of spaces passes here.
                        if (String.IsNullOrEmpty(cboDataFileItem1.Text))
                        {
                            valid = false;
                        }
                        else
                        {
                            for (int valcheck = invalidchars.GetLowerBound(0); valcheck <= invalidchars.GetUpperBound(0); valcheck++)
                            {
                                if (cboDataFileItem1.Text.Contains(invalidchars[valcheck].ToString()))
                                {
                                    valid = false;
                                    break;
                                }
                            }
                        }
                        if (valid == false)
                        {
                            cboDataFileItem1.BackColor = Globals.ERROR_COLOR;
                        }
                        else
                        {
                            cboDataFileItem1.BackColor = SystemColors.Window;
                        }
                    }
                    bUpdating = false;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, CONST_FUNCTION_TRACE_STR, "Error: " + ex.Message);
            }
            finally
            {
                TraceMe.Exit(1, CONST_FUNCTION_TRACE_STR);
            }
        }

        private void cboDataFileItem2_SelectedIndexChanged(object sender, EventArgs e)
        {
            const string CONST_FUNCTION_TRACE_STR = "AcquisitionWizardPage::cboDataFileItem2_SelectedIndexChanged";
            TraceMe.Entry(1, CONST_FUNCTION_TRACE_STR);

            try
            {
                if (bUpdating == false)
                {
                    bUpdating = true;
                    if (!IsCustomeNameDataItem(cboDataFileItem2.Text))
                    {
                        DATAFILE_ITEM2_ID = GetDataFileItemID(cboDataFileItem2.Text);
                        UpdateDataFileCombos();

                        if (DATAFILE_ITEM2_ID == "CTM")
                        {
                            cboDataFileItem2.DropDownStyle = ComboBoxStyle.DropDown;
                        }
                        else
                        {
                            cboDataFileItem2.DropDownStyle = ComboBoxStyle.DropDownList;
                        }
                        cboDataFileItem2.BackColor = SystemColors.Window;
                    }
                    else
                    {
                        char[] invalidchars = System.IO.Path.GetInvalidFileNameChars();
                        bool valid = true;
                        if (String.IsNullOrEmpty(cboDataFileItem2.Text))
                        {
                            valid = false;
                        }
                        else
                        {
                            for (int valcheck = invalidchars.GetLowerBound(0); valcheck <= invalidchars.GetUpperBound(0); valcheck++)
                            {
                                if (cboDataFileItem2.Text.Contains(invalidchars[valcheck].ToString()))
                                {
                                    valid = false;
                                    break;
                                }
                            }
                        }
                        if (valid == false)
                        {
                            cboDataFileItem2.BackColor = Globals.ERROR_COLOR;
                        }
                        else
                        {
                            cboDataFileItem2.BackColor = SystemColors.Window;
                        }
                    }
                    bUpdating = false;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, CONST_FUNCTION_TRACE_STR, "Error: " + ex.Message);
            }
            finally
            {
                TraceMe.Exit(1, CONST_FUNCTION_TRACE_STR);
            }
        }

        private void cboDataFileItem3_SelectedIndexChanged(object sender, EventArgs e)
        {
            const string CONST_FUNCTION_TRACE_STR = "AcquisitionWizardPage::cboDataFileItem3_SelectedIndexChanged";
            TraceMe.Entry(1, CONST_FUNCTION_TRACE_STR);

            try
            {
                if (bUpdating == false)
                {
                    bUpdating = true;
                    if (!IsCustomeNameDataItem(cboDataFileItem3.Text))
                    {
                        DATAFILE_ITEM3_ID = GetDataFileItemID(cboDataFileItem3.Text);
                        UpdateDataFileCombos();

                        if (DATAFILE_ITEM3_ID == "CTM")
                        {
                            cboDataFileItem3.DropDownStyle = ComboBoxStyle.DropDown;
                        }
                        else
                        {
                            cboDataFileItem3.DropDownStyle = ComboBoxStyle.DropDownList;
                        }
                        cboDataFileItem3.BackColor = SystemColors.Window;
                    }
                    else
                    {
                        char[] invalidchars = System.IO.Path.GetInvalidFileNameChars();
                        bool valid = true;
                        if (String.IsNullOrEmpty(cboDataFileItem3.Text))
                        {
                            valid = false;
                        }
                        else
                        {
                            for (int valcheck = invalidchars.GetLowerBound(0); valcheck <= invalidchars.GetUpperBound(0); valcheck++)
                            {
                                if (cboDataFileItem3.Text.Contains(invalidchars[valcheck].ToString()))
                                {
                                    valid = false;
                                    break;
                                }
                            }
                        }
                        if (valid == false)
                        {
                            cboDataFileItem3.BackColor = Globals.ERROR_COLOR;
                        }
                        else
                        {
                            cboDataFileItem3.BackColor = SystemColors.Window;
                        }
                    }
                    bUpdating = false;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, CONST_FUNCTION_TRACE_STR, "Error: " + ex.Message);
            }
            finally
            {
                TraceMe.Exit(1, CONST_FUNCTION_TRACE_STR);
            }
        }

        private void chkSeparator_CheckStateChanged(object sender, EventArgs e)
        {
            const string CONST_FUNCTION_TRACE_STR = "AcquisitionWizardPage::chkSeparator_CheckStateChanged";
            TraceMe.Entry(1, CONST_FUNCTION_TRACE_STR);

            try
            {
                if (chkSeparator.Checked)
                {
                    txtSeparator.Enabled = true;
                    txtSeparator.BackColor = SystemColors.Window;
                    ValidateSepartorChar();
                }
                else
                {
                    txtSeparator.Enabled = false;
                    txtSeparator.BackColor = SystemColors.ButtonFace;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, CONST_FUNCTION_TRACE_STR, "Error: " + ex.Message);
            }
            finally
            {
                TraceMe.Exit(1, CONST_FUNCTION_TRACE_STR);
            }
        }

        private void chkOvrAcquisitionDTime_CheckStateChanged(object sender, EventArgs e)
        {
            const string CONST_FUNCTION_TRACE_STR = "AcquisitionWizardPage::chkOvrAcquisitionDTime_CheckStateChanged";
            TraceMe.Entry(1, CONST_FUNCTION_TRACE_STR);

            try
            {
                if (chkOvrAquisitionDTime.Checked)
                {
                    nupAquisitionDwellTime.Enabled = true;
                }
                else
                {
                    nupAquisitionDwellTime.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, CONST_FUNCTION_TRACE_STR, "Error: " + ex.Message);
            }
            finally
            {
                TraceMe.Exit(1, CONST_FUNCTION_TRACE_STR);
            }
        }

        /// <summary>
        /// These menu values match the designer limits of the dwell-time box: maximum 1000, minimum
        /// 1, default 50 ms.
        /// </summary>
        private void menuItemMaximumOverrideDwell_Click(object sender, EventArgs e)
        {
            const string CONST_FUNCTION_TRACE_STR = "AcquisitionWizardPage::menuItemMaximumOverrideDwell_Click";
            TraceMe.Entry(1, CONST_FUNCTION_TRACE_STR);

            try
            {
                nupAquisitionDwellTime.Value = 1000;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, CONST_FUNCTION_TRACE_STR, "Error: " + ex.Message);
            }
            finally
            {
                TraceMe.Exit(1, CONST_FUNCTION_TRACE_STR);
            }
        }

        /// <summary>
        /// These menu values match the designer limits of the transitions box: maximum 4, minimum
        /// 1, default 1.
        /// </summary>
        private void menuItemMaximumMaxTransition_Click(object sender, EventArgs e)
        {
            const string CONST_FUNCTION_TRACE_STR = "AcquisitionWizardPage::menuItemMaximumMaxTransition_Click";
            TraceMe.Entry(1, CONST_FUNCTION_TRACE_STR);

            try
            {
                nupMaxTransitionsperCompound.Value = 4;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, CONST_FUNCTION_TRACE_STR, "Error: " + ex.Message);
            }
            finally
            {
                TraceMe.Exit(1, CONST_FUNCTION_TRACE_STR);
            }
        }

        private void menuItemMinimumMaxTransition_Click(object sender, EventArgs e)
        {
            const string CONST_FUNCTION_TRACE_STR = "AcquisitionWizardPage::menuItemMinimumMaxTransition_Click";
            TraceMe.Entry(1, CONST_FUNCTION_TRACE_STR);

            try
            {
                nupMaxTransitionsperCompound.Value = 1;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, CONST_FUNCTION_TRACE_STR, "Error: " + ex.Message);
            }
            finally
            {
                TraceMe.Exit(1, CONST_FUNCTION_TRACE_STR);
            }
        }

        private void menuItemMinimumOverrideDwell_Click(object sender, EventArgs e)
        {
            const string CONST_FUNCTION_TRACE_STR = "AcquisitionWizardPage::menuItemMinimumOverrideDwell_Click";
            TraceMe.Entry(1, CONST_FUNCTION_TRACE_STR);

            try
            {
                nupAquisitionDwellTime.Value = 1;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, CONST_FUNCTION_TRACE_STR, "Error: " + ex.Message);
            }
            finally
            {
                TraceMe.Exit(1, CONST_FUNCTION_TRACE_STR);
            }
        }

        private void menuItemDefaultMaxTransition_Click(object sender, EventArgs e)
        {
            const string CONST_FUNCTION_TRACE_STR = "AcquisitionWizardPage::menuItemDefaultMaxTransition_Click";
            TraceMe.Entry(1, CONST_FUNCTION_TRACE_STR);

            try
            {
                nupMaxTransitionsperCompound.Value = 1;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, CONST_FUNCTION_TRACE_STR, "Error: " + ex.Message);
            }
            finally
            {
                TraceMe.Exit(1, CONST_FUNCTION_TRACE_STR);
            }
        }

        private void menuItemDefaultOverrideDwell_Click(object sender, EventArgs e)
        {
            const string CONST_FUNCTION_TRACE_STR = "AcquisitionWizardPage::menuItemDefaultOverrideDwell_Click";
            TraceMe.Entry(1, CONST_FUNCTION_TRACE_STR);

            try
            {
                nupAquisitionDwellTime.Value = 50;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, CONST_FUNCTION_TRACE_STR, "Error: " + ex.Message);
            }
            finally
            {
                TraceMe.Exit(1, CONST_FUNCTION_TRACE_STR);
            }
        }

        private void ValidateAcqMethodPath()
        {
            const string CONST_FUNCTION_TRACE_STR = "AcquisitionWizardPage::ValidateAcqMethodPath";
            TraceMe.Entry(2, CONST_FUNCTION_TRACE_STR);

            try
            {
                if (!Directory.Exists(txtAcqMethodPath.Text))
                {
                    txtAcqMethodPath.BackColor = Globals.ERROR_COLOR;
                }
                else
                {
                    txtAcqMethodPath.BackColor = SystemColors.Window;
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(2, CONST_FUNCTION_TRACE_STR, "Error: " + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(2, CONST_FUNCTION_TRACE_STR);
            }
        }

        /// <summary>
        /// The text box allows one character, so matching whole strings covers every single
        /// character that is reserved in Windows file names. An empty separator is accepted.
        /// </summary>
        private void ValidateSepartorChar()
        {
            const string CONST_FUNCTION_TRACE_STR = "AcquisitionWizardPage::ValidateSepartorChar";
            TraceMe.Entry(2, CONST_FUNCTION_TRACE_STR);

            try
            {
                string sepStr = txtSeparator.Text;


                switch (sepStr)
                {
                    case "/":
                    case @"\":
                    case ":":
                    case "*":
                    case "?":
                    case "\"":
                    case "<":
                    case ">":
                    case "|":
                        {
                            txtSeparator.BackColor = Globals.ERROR_COLOR;
                        }
                        break;
                    default:
                        {
                            txtSeparator.BackColor = SystemColors.Window;
                        }
                        break;
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(2, CONST_FUNCTION_TRACE_STR, "Error: " + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(2, CONST_FUNCTION_TRACE_STR);
            }
        }

        /// <summary>
        /// Copies files and subfolders recursively. Files that already exist at the destination are
        /// overwritten. The name is taken after the last backslash, so paths must use backslashes.
        /// </summary>
        private void CopyFolder(string sourcePath, string destPath)
        {
            try
            {
                Directory.CreateDirectory(destPath);

                foreach (string file in Directory.GetFiles(sourcePath))
                {
                    int index = file.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
                    if (index < 0) index = 0; else index++;
                    string afile = file.Substring(index);
                    string dest = Path.Combine(destPath, afile);
                    File.Copy(file, dest, true);
                }

                foreach (string folder in Directory.GetDirectories(sourcePath))
                {
                    int index = folder.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
                    if (index < 0) index = 0; else index++;
                    string afolder = folder.Substring(index);
                    string dest = Path.Combine(destPath, afolder);
                    CopyFolder(folder, dest);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion
    }
}
