/*
 * Implements one page of a study wizard that turns a study's sample list into quantitation inputs.
 * The host hands Initialize a study data accessor, and Init reads the study type and creator path
 * from it. ReadData then derives calibration levels from sample concentrations (PKwithLIMS) or
 * builds one batch per sample group (ADME). WriteData writes the resulting level names back into
 * the sample list and records which data file belongs to each level. Output writes
 * MethodByInputFile.txt, copies scripts and templates into the study's system folder, writes
 * ScriptInfo.xml and registers it as a study operation. Fields such as TargetColumns,
 * __TargetCons, m_QuantBatchColl, dcLevelNameDataFile and scriptInfoPath carry state between these
 * calls, so each step relies on the earlier ones having run, and the page's choices are saved to
 * and restored from an XML file under the study creator's appstore folder.
 */
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Globalization;
using System.Collections.Generic;

using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using IAgtVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.IPelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtStudySystemWizardDefinitions;

namespace Agilent.MassSpectrometry.LCMSAcquisition.SolveRia
{
    /// <summary>
    /// The wizard-page interfaces are implemented explicitly, so the host reaches Initialize,
    /// ReadData, WriteData, Validate, Output, Show and Hide only through the interface.
    /// SetComplianceObjects is the public entry for the compliance objects, and Settings is a
    /// public property the host can fill before Output.
    /// </summary>
    public class QuantitationWizardPage : UserControl, IAgtStudyWizardPageSettings, IAgtStudyWizardPage, AgtPicComplianceSupportIfcLib.IAgtPicComplianceSupport
    {
        #region Private Members

        /// <summary>
        /// Set once by Initialize and then used by every method that reads or writes StudyInfo,
        /// StudySampleList or StudyCompoundList. Calling any of those methods before Initialize
        /// fails with a null reference.
        /// </summary>
        private IAgtStudyDataAccessor m_pStudyDataAccessor = null;

        /// variable stores the Picard Customer Home Path
        private string m_PicardCustomerHome = string.Empty;

        /// variable stores the Study Type
        private string m_StudyType = string.Empty;

        /// variable stores the existing Study Creator Path
        private string m_StudyCreatorPath = string.Empty;

        /// variable stores the Study Path
        private string m_StudyPath = string.Empty;

        /// variable to help file path
        private string m_HelpFilePath = string.Empty;

        /// variable to Script Info Path
        private string scriptInfoPath = string.Empty;

        /// <summary>
        /// Field names taken from the first SampleInfo row. compoundNameColumn holds the names that
        /// start with ~peaknam and compoundConcColumn the names that start with ~peakcon, each in
        /// the order the fields appear. GenerateCalibrationLevels pairs the two arrays by position.
        /// </summary>
        string[] compoundNameColumn;
        string[] compoundConcColumn;

        /// <summary>
        /// compoundNames holds one value per name column; each sample row overwrites it, so the
        /// last row read supplies the final names. compoundConcs holds, per concentration column,
        /// the values parsed from every Calibration or QC row in sample order.
        /// </summary>
        string[] compoundNames;
        double[][] compoundConcs;

        /// <summary>
        /// Concentration columns split by their values. ISTDColumns holds the columns whose
        /// Calibration/QC values are all equal, and TargetColumns holds the others.
        /// GetLevelNameForSample rebuilds the sample-list field names from
        /// TargetColumns[i].ColumnIndex, so the order of TargetColumns must match the column order
        /// of __TargetCons.
        /// </summary>
        CompoundColumn[] ISTDColumns;
        CompoundColumn[] TargetColumns;

        /// <summary>
        /// Comma-separated level numbers such as "1,2,3", rebuilt from scratch each time
        /// GenerateCalibrationLevels runs.
        /// </summary>
        string __LevelName = string.Empty;

        /// <summary>
        /// One row per distinct calibration level after sorting and removing duplicates, with one
        /// column per target compound in TargetColumns order. tempLevelNamesWithTargetCons is the
        /// text shown in the level list; its entries are separated by ';'.
        /// </summary>
        double[][] __TargetCons;
        string tempLevelNamesWithTargetCons = string.Empty;

        /// <summary>
        /// Maps a level name such as "2" to the Data File of the first sample that received that
        /// level. UpdateWorklistForCalibLevels builds it and GetReferenceDataFileByCalibLevel reads
        /// it.
        /// </summary>
        Dictionary<string, string> dcLevelNameDataFile;

        ///For ADME
        Dictionary<string, QuantBatch> m_QuantBatchColl;

        /// user name from compliance object
        string m_UserName = string.Empty;

        /// password from compliance object
        string m_Password = string.Empty;

        /// variable to cached IAgtCompliance
        Agilent.MSAcquisition.Compliance.ITallalorCompliance m_Compliance;

        /// variable to cached IAgtSecurity
        Agilent.MSAcquisition.Compliance.ITallalorSecurity m_Security;

        /// <summary>
        /// Designer container released in Dispose. The controls below are created and wired by
        /// InitializeComponent.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox gbResult;
        private System.Windows.Forms.CheckBox chkGenLIMSOutput;
        private System.Windows.Forms.GroupBox gbQuantMethodGeneration;
        private System.Windows.Forms.ComboBox cboCalibLevels;
        private System.Windows.Forms.Button btnQuantMethodTemplateBrowse;
        private System.Windows.Forms.Button btnRefDataFileBrowse;
        private System.Windows.Forms.TextBox txtQuantMethodTemplate;
        private System.Windows.Forms.TextBox txtRefDataFile;
        private System.Windows.Forms.RadioButton rdbRefFilebyCalibLevel;
        private System.Windows.Forms.RadioButton rdbQuantMethodTemplate;
        private System.Windows.Forms.RadioButton rdbRefDataFile;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.OpenFileDialog openFileDialog;

        /// <summary>
        /// Holds the settings for the wizard page
        /// </summary>
        public string Settings { get; set; }

        #endregion

        ///////////////////////////////////////////////////////////////////////
        /// Function			: QuantitationWizardPage
        /// Class				: QuantitationWizardPage
        /// 
        /// Description			: This is the default constructor which calls 
        ///                       the Form designer generated method to 
        ///                       initialize all the controls.
        ///                      
        /// Return Type			: None
        /// 
        /// Argument            : None
        /// </summary>        
        public QuantitationWizardPage()
        {
            // Trace entry and exit calls surround the designer initialization. Any failure is
            // traced and rethrown, so construction fails outright rather than leaving a half-built
            // page.
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TR_SET_MODULE("CoreWizardPages");
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(1, "QuantitationWizardPage::QuantitationWizardPage");

                // Must run before anything touches the controls. Init, the validators and the
                // settings loader all assume these fields are non-null.
                InitializeComponent();
            }
            catch (System.Exception excep)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "QuantitationWizardPage::QuantitationWizardPage", "Error: " + (object)excep.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(1, "QuantitationWizardPage::QuantitationWizardPage");
            }			
        }

        ///////////////////////////////////////////////////////////////////////
        /// Function			: IAgtStudyWizardPage.Hide
        /// Class				: QuantitationWizardPage
        /// 
        /// Description			: This method is called by the Study Wizard to hide this 
        ///                       particular Wizard Page
        ///                      
        /// Return Type			: boolean
        /// 
        /// Argument            : 
        ///
        /// Arg 1				: None
        /// </summary>
        bool IAgtStudyWizardPage.Hide(out string errorMessage)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(1, "QuantitationWizardPage::");
                // The out parameter has to be assigned on every path. Success leaves it empty, and
                // the catch below fills it with the exception text.
                errorMessage = string.Empty;
                // The interface method is implemented explicitly, so this call binds to
                // Control.Hide on the user control and does not recurse into itself.
                this.Hide();
                return true;
            }
            catch (System.Exception excep)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "QuantitationWizardPage::", "Error: " + (object)excep.Message);
                errorMessage = excep.Message;
                return false;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(1, "QuantitationWizardPage::");
            }
        }

        ///////////////////////////////////////////////////////////////////////
        /// Function			: IAgtStudyWizardPage.Initialize
        /// Class				: QuantitationWizardPage
        /// 
        /// <summary>
        /// This method is called by the Study Wizard to initialize this 
        /// particular Wizard Page
        ///                      
        /// </summary>
        /// <param name="pStudyDataAccessor"></param>
        void IAgtStudyWizardPage.Initialize(ref IAgtStudyDataAccessor pStudyDataAccessor)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(1, "QuantitationWizardPage::IAgtStudyWizardPage.Initialize");
                // Stored before Init runs because Init reads StudyInfo through this accessor to
                // learn the study type and the creator path.
                m_pStudyDataAccessor = pStudyDataAccessor;
                Init();

                // ADME hides both the method-generation group and the result group. The controls
                // still exist and are still read later; chkGenLIMSOutput, for example, is still
                // consulted by UpdateStudyDataAccessor.
                if (m_StudyType == "ADME")
                {
                    gbQuantMethodGeneration.Visible = false;
                    gbResult.Visible = false;
                }

                // The compliance objects come from SetComplianceObjects, so that call must come
                // before Initialize for the user name and encrypted password to be captured. Both
                // values are later written as parameters into ScriptInfo.xml.
                if (m_Compliance != null)
                {
                    m_UserName = m_Compliance.GetUserName();
                }

                if (m_Security != null)
                {
                    m_Password = m_Security.GetEncryptedPassword();
                }
            }
            catch (System.Exception excep)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "QuantitationWizardPage::IAgtStudyWizardPage.Initialize", "Error: " + (object)excep.Message);
                // Initialize has no error out-parameter, so failures are traced and then
                // propagated to the host as exceptions.
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(1, "QuantitationWizardPage::IAgtStudyWizardPage.Initialize");
            }
        }

        ///////////////////////////////////////////////////////////////////////
        /// Function			: IAgtStudyWizardPage.Output
        /// Class				: QuantitationWizardPage
        /// 
        /// <summary>
        /// This method is called by the Study Wizard at the time of 
        /// the study generation (when clicking "Finish")
        ///                      
        /// </summary>
        /// 
        bool IAgtStudyWizardPage.Output(out string errorMessage)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(1, "QuantitationWizardPage::IAgtStudyWizardPage.Output");
                errorMessage = string.Empty;

                string sStudyName = string.Empty;
                string sStudyPath = string.Empty;
                string sStudyInfo = string.Empty;

                // StudyInfo is parsed again here rather than cached, so the name and path are
                // whatever the accessor holds at the time Output runs.
                m_pStudyDataAccessor.Get("StudyInfo", ref sStudyInfo);

                AgtStudyInfoRW.IAgtStudyInfoRW pStudyInfoRW = new AgtStudyInfoRW.AgtStudyInfoRW();
                pStudyInfoRW.LoadStudyXML(sStudyInfo);

                pStudyInfoRW.GetStudyInfoField("StudyName", out sStudyName);
                pStudyInfoRW.GetStudyInfoField("StudyPath", out sStudyPath);

                pStudyInfoRW = null;

                // The study folder is built from the two fields. For example, StudyPath
                // "D:\Studies" and StudyName "Run1.s" give "D:\Studies\Run1.s". Every generated
                // file goes into its system subfolder.
                m_StudyPath = Path.Combine(sStudyPath, sStudyName);

                // Each generator sets scriptInfoPath, which UpdateStudyDataAccessor then
                // registers, so the order inside each branch matters. PKwithoutLIMS and any other
                // study type write no quant files here.
                if (m_StudyType == "PKwithLIMS")
                {
                    GenerateQuantInputFiles();

                    UpdateStudyDataAccessor();
                }
                else if (m_StudyType == "ADME")
                {
                    GenerateQuantInputFilesForADME();

                    UpdateStudyDataAccessor();
                }

                // Settings are saved for every study type. SaveAppFile logs and swallows its own
                // errors, so a failed settings write does not fail Output.
                SaveAppFile();

                return true;
            }
            catch (System.Exception excep)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "QuantitationWizardPage::IAgtStudyWizardPage.Output", "Error: " + (object)excep.Message);
                // Any failure becomes a false return plus a message rather than an exception; this
                // is how the host learns that study generation failed on this page.
                errorMessage = excep.Message;
                return false;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(1, "QuantitationWizardPage::IAgtStudyWizardPage.Output");
            }

        }

        #region Functions Generating Input File and Script Info - For LIMS Scenario

        ///////////////////////////////////////////////////////////////////////
        /// Function			: QuantitationWizardPage.GenerateCalibrationLevels
        /// Class				: QuantitationWizardPage
        /// 
        /// Description			: This method determines the names / concentration of
        /// Compounds
        ///                      
        /// Return Type			: None
        /// 
        /// Argument            : None
        /// </summary>        
        private void GenerateCalibrationLevels()
        {
            // All derived state is cleared first, so a repeated ReadData starts fresh instead of
            // appending to the arrays from an earlier call.
            compoundNameColumn = null;
            compoundConcColumn = null;

            compoundNames = null;
            compoundConcs = null;

            ISTDColumns = null;
            TargetColumns = null;

            __TargetCons = null;

            __LevelName = string.Empty;
            tempLevelNamesWithTargetCons = string.Empty;

            XmlNode nodeSampleListCols = null;

            string sSampleList = string.Empty;
            // The sample list arrives as an XML string. With XmlResolver set to null, the document
            // resolves no external resources while loading.
            m_pStudyDataAccessor.Get("StudySampleList", ref sSampleList);

            XmlDocument xmlDocSampleList = new XmlDocument();
            xmlDocSampleList.XmlResolver = null;
            xmlDocSampleList.LoadXml(sSampleList);

            XmlNodeList nodeList = xmlDocSampleList.SelectNodes("//SampleList/SampleInfo");

            // Field names are taken from the first SampleInfo row only, so the set of ~peaknam and
            // ~peakcon columns is whatever that row contains. An empty sample list leaves every
            // array null.
            if (nodeList.Count > 0)
                nodeSampleListCols = nodeList.Item(0);

            if (nodeSampleListCols != null)
            {
                XmlNodeList pFieldList = nodeSampleListCols.SelectNodes("Field");
                foreach (XmlNode pField in pFieldList)
                {
                    XmlNode pFieldName = pField.SelectSingleNode("Name");

                    // The two prefixes are checked separately. The order of the fields decides the
                    // order of the name and concentration arrays, and that order is what pairs a
                    // name with a concentration later.
                    if (pFieldName.InnerText.StartsWith("~peaknam"))
                    {
                        if (compoundNameColumn == null)
                        {
                            compoundNameColumn = new string[1];
                            compoundNameColumn[0] = pFieldName.InnerText;
                        }
                        else if (compoundNameColumn.Length > 0)
                        {
                            System.Array.Resize<string>(ref compoundNameColumn, compoundNameColumn.Length + 1);
                            compoundNameColumn[compoundNameColumn.Length - 1] = pFieldName.InnerText;
                        }
                    }

                    if (pFieldName.InnerText.StartsWith("~peakcon"))
                    {
                        if (compoundConcColumn == null)
                        {
                            compoundConcColumn = new string[1];
                            compoundConcColumn[0] = pFieldName.InnerText;
                        }
                        else if (compoundConcColumn.Length > 0)
                        {
                            System.Array.Resize<string>(ref compoundConcColumn, compoundConcColumn.Length + 1);
                            compoundConcColumn[compoundConcColumn.Length - 1] = pFieldName.InnerText;
                        }
                    }
                }
            }

            if (compoundNameColumn != null && compoundNameColumn.Length > 0)
                compoundNames = new string[compoundNameColumn.Length];

            if (compoundConcColumn != null && compoundConcColumn.Length > 0)
                compoundConcs = new double[compoundConcColumn.Length][];


            // Each row's inner XML is wrapped again in a SampleInfo element so that the
            // sample-info reader can cache just that one row. A row with no inner XML aborts with
            // "Sample info null".
            foreach (XmlNode pRowInfo in nodeList)
            {
                string sSampleType = string.Empty;
                string sFieldName = string.Empty;
                string sFieldValue = string.Empty;
                // We need all these variables as ref parameters, but in this function only a few of them are actually used.
                string sFieldGroup = string.Empty;
                string sFieldUnits = string.Empty;
                string sFieldType = string.Empty;

                Agilent.MSAcquisition.SampleInfoRW.ITallalorSampleInfoXMLStringMgr pSampleInfoRW = new Agilent.MSAcquisition.SampleInfoRW.TallalorSampleInfo();
                string sSampleListXML = pRowInfo.InnerXml;

                if (string.IsNullOrEmpty(sSampleListXML))
                    throw new System.Exception("Sample info null");

                sSampleListXML = "<SampleInfo>" + sSampleListXML;
                sSampleListXML = sSampleListXML + "</SampleInfo>";

                pSampleInfoRW.CacheSampleInfoFromXMLString(sSampleListXML);

                // A Sample Type field that cannot be read is tolerated. The empty catch leaves
                // sSampleType empty, and the row then contributes no concentrations, though its
                // names are still read below.
                try
                {
                    pSampleInfoRW.GetSampleInfoField("Sample Type", out sFieldName, out sSampleType, out sFieldType, out sFieldGroup, out sFieldUnits);
                }
                catch { }

                if (!string.IsNullOrEmpty(sSampleType))
                {
                    // Only Calibration and QC rows supply concentrations, and the comparison is
                    // case-sensitive, so "calibration" in lower case is treated as some other
                    // type.
                    if (sSampleType.Equals("Calibration") || sSampleType.Equals("QC"))
                    {
                        if (compoundConcColumn != null && compoundConcColumn.Length > 0)
                        {
                            for (int j = 0; j < compoundConcColumn.Length; j++)
                            {
                                pSampleInfoRW.GetSampleInfoField(compoundConcColumn[j], out sFieldName, out sFieldValue, out sFieldType, out sFieldGroup, out sFieldUnits);

                                //As part of Bio PQ, added a check for valid double values for concentrations.
                                double tmpFieldValue = 0;

                                // double.TryParse uses the current culture. A value that does not
                                // parse, including an empty field, throws IDS_ERR_INVALID_CONC,
                                // which ReadData returns as its error message.
                                if (double.TryParse(sFieldValue, out tmpFieldValue))
                                {
                                    // One value is appended per qualifying row, so
                                    // compoundConcs[j][r] is column j's value in the r-th
                                    // Calibration/QC row. Arrays are grown by one element at a
                                    // time with Array.Resize.
                                    if (compoundConcs[j] == null)
                                    {
                                        compoundConcs[j] = new double[1];
                                        compoundConcs[j][0] = tmpFieldValue;
                                    }
                                    else if (compoundConcs[j].Length > 0)
                                    {
                                        System.Array.Resize<double>(ref compoundConcs[j], compoundConcs[j].Length + 1);
                                        compoundConcs[j][compoundConcs[j].Length - 1] = tmpFieldValue;
                                    }
                                }
                                else
                                {
                                    throw new System.Exception(string.Format(Properties.Resource.IDS_ERR_INVALID_CONC, sFieldValue));
                                }
                            }
                        }
                    }
                }

                // Names are read from every row, including rows that are not calibration rows.
                // Each row overwrites the previous values, so the last row in the sample list sets
                // the final compound names.
                if (compoundNameColumn != null && compoundNameColumn.Length > 0)
                {
                    for (int j = 0; j < compoundNameColumn.Length; j++)
                    {
                        pSampleInfoRW.GetSampleInfoField(compoundNameColumn[j], out sFieldName, out sFieldValue, out sFieldType, out sFieldGroup, out sFieldUnits);
                        compoundNames[j] = sFieldValue;
                    }
                }

                pSampleInfoRW = null;
            }

            if (compoundConcColumn != null && compoundConcColumn.Length > 0)
            {
                for (int i = 0; i < compoundConcColumn.Length; i++)
                {
                    #region To obtain the names / concentration of Compounds

                    int compoundIndex = -1;
                    // Name and concentration columns are paired by index i, so the i-th ~peaknam
                    // field names the compound of the i-th ~peakcon field. This requires at least
                    // as many name columns as concentration columns.
                    string compoundName = compoundNames[i];
                    double[] Concs = compoundConcs[i];
                    bool isISTD = true;

                    string curCompoundColumn = compoundConcColumn[i];
                    // Removes the 8-character ~peakcon prefix to recover the column number; for
                    // example, "~peakcon3" gives 3. A suffix that is not numeric makes int.Parse
                    // throw, and the exception leaves through ReadData.
                    string temp = curCompoundColumn.Remove(0, 8);
                    compoundIndex = int.Parse(temp);

                    // A column counts as an ISTD when all its Calibration/QC values are the same,
                    // for example 5,5,5. Any change, such as 1,5,10, makes it a target. A column
                    // with zero values or one value stays an ISTD.
                    if (Concs != null && Concs.Length > 1)
                    {
                        for (int j = 0; j < Concs.Length - 1; j++)
                        {
                            if (Concs[j] != Concs[j + 1])
                            {
                                isISTD = false;
                                break;
                            }
                        }
                    }

                    // CompoundColumn is a struct whose fields are assigned one by one.
                    // CompoundGroup is left empty, which is why the group slot in
                    // MethodByInputFile.txt is blank for PK studies.
                    CompoundColumn structCompoundColumn;

                    structCompoundColumn.ColumnIndex = compoundIndex;
                    structCompoundColumn.CompoundName = compoundName;
                    structCompoundColumn.CompoundGroup = string.Empty;
                    structCompoundColumn.bIsISTD = isISTD;
                    structCompoundColumn.Concs = Concs;

                    if (isISTD)
                    {
                        if (ISTDColumns == null)
                        {
                            ISTDColumns = new CompoundColumn[1];
                            ISTDColumns[0] = structCompoundColumn;
                        }
                        else if (ISTDColumns.Length > 0)
                        {
                            System.Array.Resize<CompoundColumn>(ref ISTDColumns, ISTDColumns.Length + 1);
                            ISTDColumns[ISTDColumns.Length - 1] = structCompoundColumn;
                        }
                    }
                    else
                    {
                        if (TargetColumns == null)
                        {
                            TargetColumns = new CompoundColumn[1];
                            TargetColumns[0] = structCompoundColumn;
                        }
                        else if (TargetColumns.Length > 0)
                        {
                            System.Array.Resize<CompoundColumn>(ref TargetColumns, TargetColumns.Length + 1);
                            TargetColumns[TargetColumns.Length - 1] = structCompoundColumn;
                        }
                    }

                    #endregion
                }
            }

            try
            {
                #region To determine all the possible combinations for Concentration

                // Consolidating the Target concentration...
                if (TargetColumns != null && TargetColumns.Length > 0)
                {
                    // Transposes the target columns into level rows. For example, targets
                    // A=[1,5,10] and B=[2,10,20] become rows [1,2], [5,10] and [10,20]. The row
                    // count comes from the first target, so every other target needs at least as
                    // many values, or the indexing throws and the catch reports
                    // IDS_ERR_CALIBLEVEL_GENERATION.
                    __TargetCons = new double[TargetColumns[0].Concs.Length][];
                    for (int i = 0; i < TargetColumns[0].Concs.Length; i++)
                        __TargetCons[i] = new double[TargetColumns.Length];

                    for (int i = 0; i < TargetColumns[0].Concs.Length; i++)
                    {
                        for (int j = 0; j < TargetColumns.Length; j++)
                            __TargetCons[i][j] = TargetColumns[j].Concs[i];
                    }
                }
                // Sorting the concentration vectors
                if (__TargetCons != null && __TargetCons.Length > 0)
                {
                    // Exchange sort into ascending order using IsFirstGreater, which compares two
                    // rows element by element and decides at the first difference. For each
                    // position j, every later row that is smaller than row j is swapped into j.
                    // The outer loop repeats this whole pass once per target column.
                    for (int i = 0; i < __TargetCons[0].Length; i++)
                    {
                        for (int j = 0; j < __TargetCons.Length; j++)
                        {
                            for (int k = j; k < __TargetCons.Length; k++)
                            {
                                double[] first = __TargetCons[j];
                                double[] second = __TargetCons[k];
                                bool firstGreater = false;

                                firstGreater = IsFirstGreater(first, second);

                                if (firstGreater)
                                {
                                    double[] temp = __TargetCons[j];
                                    __TargetCons[j] = __TargetCons[k];
                                    __TargetCons[k] = temp;
                                }
                            }
                        }
                    }
                }

                int[] indexesToBeDeleted = null;
                if (__TargetCons != null && __TargetCons.Length > 0)
                {

                    // After the sort, equal rows sit next to each other. Each row equal to the row
                    // before it is marked for removal; for example, [1,2],[1,2],[5,10] marks index
                    // 1.
                    for (int i = 1; i < __TargetCons.Length; i++)
                    {
                        double[] first = __TargetCons[i - 1];
                        double[] second = __TargetCons[i];
                        bool areEqual = false;

                        areEqual = AreEqual(first, second);

                        if (areEqual)
                        {
                            if (indexesToBeDeleted == null)
                            {
                                indexesToBeDeleted = new int[1];
                                indexesToBeDeleted[0] = i;
                            }
                            else if (indexesToBeDeleted.Length > 0)
                            {
                                System.Array.Resize<int>(ref indexesToBeDeleted, indexesToBeDeleted.Length + 1);
                                indexesToBeDeleted[indexesToBeDeleted.Length - 1] = i;
                            }
                        }
                    }
                }

                double[][] tempTargetCons = null;
                if (indexesToBeDeleted != null && indexesToBeDeleted.Length > 0)
                {
                    // Copies the unmarked rows in order, leaving one row per distinct level. In
                    // the example above, [1,2] and [5,10] remain, and their positions become
                    // levels 1 and 2.
                    tempTargetCons = new double[__TargetCons.Length - indexesToBeDeleted.Length][];
                    int newIndex = 0;
                    for (int i = 0; i < __TargetCons.Length; i++)
                    {
                        bool found = false;
                        for (int j = 0; j < indexesToBeDeleted.Length; j++)
                        {
                            if (i == indexesToBeDeleted[j])
                            {
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                            tempTargetCons[newIndex++] = __TargetCons[i];
                    }
                    __TargetCons = tempTargetCons;
                }

                #endregion

                #region To generate Level Names

                // Level numbers are 1-based row positions. For rows [1,2],[5,10] with targets A
                // and B, this produces __LevelName "1,2" and display text "1 = A:1, B:2;2 = A:5,
                // B:10". Values are turned into text with the current culture.
                if (__TargetCons != null && __TargetCons.Length > 0)
                {
                    for (int j = 0; j < __TargetCons.Length; j++)
                    {
                        if (j != 0)
                        {
                            __LevelName += ",";
                            tempLevelNamesWithTargetCons += ";";
                        }

                        int currentLevel = j + 1;

                        __LevelName += currentLevel.ToString();

                        tempLevelNamesWithTargetCons += currentLevel.ToString();
                        tempLevelNamesWithTargetCons += " = ";

                        for (int k = 0; k < TargetColumns.Length; k++)
                        {
                            if (k != 0)
                                tempLevelNamesWithTargetCons += ", ";

                            tempLevelNamesWithTargetCons += TargetColumns[k].CompoundName;
                            tempLevelNamesWithTargetCons += ":";
                            tempLevelNamesWithTargetCons += __TargetCons[j][k];
                        }
                    }
                }

                #endregion
            }
            catch (System.Exception)
            {
                // Any failure during consolidation or naming is replaced by one generic message.
                // The underlying exception's text is not passed on.
                throw new System.Exception(Properties.Resource.IDS_ERR_CALIBLEVEL_GENERATION);
            }
        }


        ///////////////////////////////////////////////////////////////////////
        /// Function			: QuantitationWizardPage.UpdateRefDataFileByCalibLevel
        /// Class				: QuantitationWizardPage
        /// 
        /// Description			: This method fills the calibration level list
        /// with the generated level names and their target concentrations
        ///                      
        /// Return Type			: None
        /// 
        /// Argument            : None: None
        /// </summary>    
        private void UpdateRefDataFileByCalibLevel()
        {
            // Refills the level list from the ';'-separated display text, one entry per level,
            // such as "1 = A:1, B:2". When the text is empty, the list stays empty and the radio
            // selection is not changed.
            cboCalibLevels.Items.Clear();

            if (!string.IsNullOrEmpty(tempLevelNamesWithTargetCons))
            {
                string[] histogramTypes = tempLevelNamesWithTargetCons.Split(';');

                foreach (string type in histogramTypes)
                {
                    cboCalibLevels.Items.Add(type);
                }

                if (cboCalibLevels.Items.Count > 0)
                {
                    // Selects the first level in advance so that GetReferenceDataFileByCalibLevel
                    // receives an entry even if the user never opens the list.
                    cboCalibLevels.Text = cboCalibLevels.Items[0].ToString();
                }
                else
                {
                    rdbRefDataFile.Checked = true;
                    cboCalibLevels.Enabled = false;
                }
            }
        }

        ///////////////////////////////////////////////////////////////////////
        /// Function			: QuantitationWizardPage.GenerateQuantInputFiles
        /// Class				: QuantitationWizardPage
        /// 
        /// Description			: This method generates the Input configuration file
        /// 
        /// </summary>    
        private void GenerateQuantInputFiles()
        {
            const string METHODNAME = "QuantitationWizardPage.GenerateQuantInputFiles";
            const int TRACELEVEL = 3;
            string quantHome = string.Empty;

            Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(TRACELEVEL, METHODNAME);

            try
            {
                // Fails early when the quant installation folder cannot be found, before anything
                // is written into the study folder.
                quantHome = GetQuantHome();
                if (string.IsNullOrEmpty(quantHome))
                {
                    throw new System.InvalidOperationException(Properties.Resource.IDS_ERR_QUANT_STUDYOP_ADD);
                }
            }
            catch (System.Exception excep)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(TRACELEVEL, METHODNAME, excep.ToString());
                throw;
            }


            try
            {
                //To Generate Configuration File
                string sInputFile = string.Empty;
                string sReferenceFile = string.Empty;
                string sReferenceFileType = "[DataFile]";
                string sSourceFile = string.Empty;
                string sTargetFile = string.Empty;

                // Both reference-data modes write a [DataFile] header; only the method-template
                // mode writes [MethodFile]. The input file name and location are the same in every
                // mode.
                if (rdbRefDataFile.Checked || rdbRefFilebyCalibLevel.Checked)
                {
                    // Create MethodByInputFile.txt for analysis.script
                    sInputFile = Path.Combine(m_StudyPath, "system");
                    sInputFile = Path.Combine(sInputFile, "MethodByInputFile.txt");

                    if (rdbRefDataFile.Checked)
                    {
                        // The selected .d folder is copied into the study's system folder,
                        // replacing any earlier copy, and the path of the copy is what gets
                        // written. For example, "C:\data\ref.d" becomes "<study>\system\ref.d".
                        string goldenDataFilePath = txtRefDataFile.Text;

                        // If d is not in GoldenDataFile then System Folder wont get the data
                        var systemFolder = Path.Combine(m_StudyPath, "system");
                        var goldenDataFolder = Path.Combine(systemFolder, Path.GetFileName(goldenDataFilePath));

                        if (Directory.Exists(goldenDataFolder))
                        {
                            var directory = new DirectoryInfo(goldenDataFolder);
                            // DeleteDirectory resets attributes recursively before deleting, so
                            // read-only files inside the old copy do not block its removal.
                            DeleteDirectory(directory);
                        }
                        
                        CopyFolder(goldenDataFilePath, goldenDataFolder);

                        sReferenceFile = goldenDataFolder;
                    }

                    if (rdbRefFilebyCalibLevel.Checked)
                    {
                        // Looks up the data file of the sample whose level matches the selected
                        // list entry. This needs dcLevelNameDataFile, which
                        // UpdateWorklistForCalibLevels builds, and it yields an empty path when no
                        // sample has that level.
                        sReferenceFile = GetReferenceDataFileByCalibLevel(cboCalibLevels.Text);
                    }

                    sReferenceFileType = "[DataFile]";
                }
                else
                {
                    // Create MethodByInputFile.txt for analysis.quant.script
                    sInputFile = Path.Combine(m_StudyPath, "system");
                    sInputFile = Path.Combine(sInputFile, "MethodByInputFile.txt");

                    sReferenceFileType = "[MethodFile]";
                    // The chosen method XML is copied into the system folder, after any leftover
                    // copy there has been made writable and deleted. The path of the copy is
                    // written to the input file.
                    sSourceFile = txtQuantMethodTemplate.Text;
                    sTargetFile = Path.Combine(m_StudyPath, "system");
                    sTargetFile = Path.Combine(sTargetFile, Path.GetFileName(sSourceFile));

                    if (File.Exists(sTargetFile))
                    {
                        File.SetAttributes(sTargetFile, FileAttributes.Normal);
                        File.Delete(sTargetFile);
                    }

                    File.Copy(sSourceFile, sTargetFile);
                    sReferenceFile = sTargetFile;
                }

                // The input file is always recreated, so nothing from an earlier run is left in
                // it.
                if (File.Exists(sInputFile))
                    File.Delete(sInputFile);

                // File layout: a header line, the reference path, then "[Compound]", then one
                // comma-separated line per target compound.
                StreamWriter swTextInput = new StreamWriter(sInputFile);
                swTextInput.WriteLine(sReferenceFileType);
                swTextInput.WriteLine(sReferenceFile);
                swTextInput.WriteLine("[Compound]");

                string sCalibrationLevel = string.Empty;
                int ISTDIndex = 0;

                // Compound lines are written only when both target and ISTD columns exist.
                // Otherwise the file ends right after the [Compound] line.
                if (TargetColumns != null && ISTDColumns != null && TargetColumns.Length > 0 && ISTDColumns.Length > 0)
                {
                    for (int i = 0; i < TargetColumns.Length; i++)
                    {
                        sCalibrationLevel = string.Empty;
                        sCalibrationLevel = TargetColumns[i].CompoundName;
                        sCalibrationLevel = sCalibrationLevel + ",";
                        sCalibrationLevel = sCalibrationLevel + TargetColumns[i].CompoundGroup;

                        // ISTDs are assigned round robin: with ISTDs IS1 and IS2 and three
                        // targets, the lines get IS1, IS2, IS1. Each line starts
                        // name,group,ISTD,ISTD concentration,mg/l, for example "A,,IS1,5,mg/l".
                        // The ISTD concentration is its first value.
                        if (rdbRefDataFile.Checked || rdbRefFilebyCalibLevel.Checked)
                        {
                            sCalibrationLevel = sCalibrationLevel + ",";
                            sCalibrationLevel = sCalibrationLevel + ISTDColumns[ISTDIndex].CompoundName;
                            sCalibrationLevel = sCalibrationLevel + ",";
                            sCalibrationLevel = sCalibrationLevel + ISTDColumns[ISTDIndex].Concs[0].ToString();
                            sCalibrationLevel = sCalibrationLevel + ",";
                            sCalibrationLevel = sCalibrationLevel + "mg/l";
                            if ((ISTDIndex + 1) < ISTDColumns.Length)
                            {
                                ISTDIndex++;
                            }
                            else
                            {
                                ISTDIndex = 0;
                            }
                        }
                        else
                        {
                            // Method-template mode leaves the ISTD name and concentration blank,
                            // which gives lines such as "A,,,,mg/l".
                            sCalibrationLevel = sCalibrationLevel + ",";
                            sCalibrationLevel = sCalibrationLevel + string.Empty;
                            sCalibrationLevel = sCalibrationLevel + ",";
                            sCalibrationLevel = sCalibrationLevel + string.Empty;
                            sCalibrationLevel = sCalibrationLevel + ",";
                            sCalibrationLevel = sCalibrationLevel + "mg/l";
                        }

                        // Appends this target's value at each level, the first after ',' and the
                        // rest after ';'. For target A over levels [1,2],[5,10], this adds ",1;5".
                        // The values come from ToString in the current culture.
                        for (int j = 0; j < __TargetCons.Length; j++)
                        {
                            if (j == 0)
                                sCalibrationLevel = sCalibrationLevel + ",";
                            else
                                sCalibrationLevel = sCalibrationLevel + ";";

                            sCalibrationLevel = sCalibrationLevel + __TargetCons[j][i].ToString();
                        }

                        swTextInput.WriteLine(sCalibrationLevel);
                    }
                }

                swTextInput.Close();
                
                // scriptInfoPath is kept in a field because UpdateStudyDataAccessor registers it
                // after this method has returned.
                scriptInfoPath = Path.Combine(m_StudyPath, "system");
                scriptInfoPath = Path.Combine(scriptInfoPath, "ScriptInfo.xml");

                #region Execution Parameter

                string strScriptPath = string.Empty;

                string strExecutable = string.Empty;

                string strSystemPath = string.Empty;

                // Decides whether the result and report steps are added to ScriptInfo.xml below.
                bool isChecked = chkGenLIMSOutput.Checked;

                // Both programs sit in the quant home's bin folder. The report generator is
                // referenced only when LIMS output is requested.
                strExecutable = Path.Combine(quantHome, "bin\\QuantConsole.exe");
                strSystemPath = Path.Combine(quantHome, "bin\\QuantReportGenerator.exe");

                if (File.Exists(scriptInfoPath))
                    File.Delete(scriptInfoPath);

                // strStudyPath
                strScriptPath = Path.Combine(m_StudyCreatorPath, @"scripts\GenerateMethodByInputFile.quant.script");

                // strworkDir
                sTargetFile = Path.Combine(m_StudyPath, "system");
                // The method-generation script is copied from the study creator's scripts folder
                // into system, and ScriptInfo.xml points at the copy rather than at the source.
                sTargetFile = Path.Combine(sTargetFile, "GenerateMethodByInputFile.quant.script");

                if (File.Exists(sTargetFile))
                {
                    File.SetAttributes(sTargetFile, FileAttributes.Normal);
                    File.Delete(sTargetFile);
                }

                File.Copy(strScriptPath, sTargetFile, true);
                
                // strScriptInfoPath
                strScriptPath = sTargetFile;

                // .xltx file
                sSourceFile = Path.Combine(m_StudyCreatorPath, @"report_templates\Bioanalysis.xltx");
                // Bioanalysis.xltx is copied into system on every run, whether or not LIMS output
                // is chosen. The path of the copy becomes the report step's Template parameter.
                string sPath = m_StudyPath;
                string sTarget = Path.Combine(sPath, "system");
                sTarget = Path.Combine(sTarget, "Bioanalysis.xltx");

                if (File.Exists(sTarget))
                {
                    File.SetAttributes(sTarget, FileAttributes.Normal);
                    File.Delete(sTarget);
                }

                File.Copy(sSourceFile, sTarget, true);



                string templatefile = sTarget;


                string sCheck = sPath;

                // Takes the study folder's own name. For example, "D:\Studies\Run1.s\" loses its
                // trailing backslash and yields "Run1.s".
                if (sCheck.EndsWith(@"\"))
                {
                    sCheck = sCheck.Remove(sCheck.Length - 1, 1);
                }

                int index = sCheck.LastIndexOf(@"\");
                string sStudPath = sCheck.Substring(index + 1);

                XmlDocument xmldoc = new XmlDocument();
                // ScriptInfo.xml layout: StudyFolder and OperationMessage first, then one
                // QuantExecutionInfo per program run. Each run holds QuantProgram,
                // SubOperationMessage and a ParameterList of Name/Value pairs.
                xmldoc.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\"?><QuantExecutionInfoList Version=\"1.0\"></QuantExecutionInfoList>");

                XmlNode oNode_ParentRoot_List = xmldoc.SelectSingleNode("//QuantExecutionInfoList");

                XmlNode oNode_Child_StudyFolder = xmldoc.CreateElement("StudyFolder", "");
                oNode_Child_StudyFolder.InnerText = sPath;
                oNode_ParentRoot_List.AppendChild(oNode_Child_StudyFolder);

                XmlNode oNode_Child_OperationMessage = xmldoc.CreateElement("OperationMessage", "");
                oNode_Child_OperationMessage.InnerText = "Quant Operation";
                oNode_ParentRoot_List.AppendChild(oNode_Child_OperationMessage);

                // Create First ExecutionInfo
                XmlNode oNode_Root_Execution = xmldoc.CreateElement("QuantExecutionInfo", "");

                XmlNode oNode_Child_Program = xmldoc.CreateElement("QuantProgram", "");
                oNode_Child_Program.InnerText = strExecutable;
                oNode_Root_Execution.AppendChild(oNode_Child_Program);

                XmlNode oNode_Child_SubMessage = xmldoc.CreateElement("SubOperationMessage", "");
                oNode_Child_SubMessage.InnerText = "Generating Quant method by reference file";
                oNode_Root_Execution.AppendChild(oNode_Child_SubMessage);

                XmlNode oNode_Root_ParameterList = xmldoc.CreateElement("ParameterList", "");

                // The first step always runs QuantConsole with the copied
                // GenerateMethodByInputFile script.
                XmlNode oNode_Child_ParameterList = xmldoc.CreateElement("Parameter", "");
                XmlNode oNode_Child_ParameterName = xmldoc.CreateElement("Name", "");
                oNode_Child_ParameterName.InnerText = "script";
                XmlNode oNode_Child_ParameterValue = xmldoc.CreateElement("Value", "");
                oNode_Child_ParameterValue.InnerText = sTargetFile;
                oNode_Child_ParameterList.AppendChild(oNode_Child_ParameterName);
                oNode_Child_ParameterList.AppendChild(oNode_Child_ParameterValue);
                oNode_Root_ParameterList.AppendChild(oNode_Child_ParameterList);

                // Credentials are added when either value is set, and both entries are written
                // even if one of them is empty. Their names are lowercase here and in the second
                // step but capitalized in the report step.
                if (!string.IsNullOrEmpty(m_UserName) || !string.IsNullOrEmpty(m_Password))
                {
                    XmlNode oNode_UserName_Parameter = xmldoc.CreateElement("Parameter", "");
                    XmlNode oNode_UserName_Name = xmldoc.CreateElement("Name", "");
                    oNode_UserName_Name.InnerText = "user";
                    XmlNode oNode_UserName_Value = xmldoc.CreateElement("Value", "");
                    oNode_UserName_Value.InnerText = m_UserName;
                    oNode_UserName_Parameter.AppendChild(oNode_UserName_Name);
                    oNode_UserName_Parameter.AppendChild(oNode_UserName_Value);

                    XmlNode oNode_Password_Parameter = xmldoc.CreateElement("Parameter", "");
                    XmlNode oNode_Password_Name = xmldoc.CreateElement("Name", "");
                    oNode_Password_Name.InnerText = "password";
                    XmlNode oNode_Password_Value = xmldoc.CreateElement("Value", "");
                    oNode_Password_Value.InnerText = m_Password;
                    oNode_Password_Parameter.AppendChild(oNode_Password_Name);
                    oNode_Password_Parameter.AppendChild(oNode_Password_Value);

                    oNode_Root_ParameterList.AppendChild(oNode_UserName_Parameter);
                    oNode_Root_ParameterList.AppendChild(oNode_Password_Parameter);
                }

                oNode_Root_Execution.AppendChild(oNode_Root_ParameterList);

                oNode_ParentRoot_List.AppendChild(oNode_Root_Execution);

                // Two more steps are added only when Generate LIMS Output is checked: QuantConsole
                // with gen_quant_results, then the report generator.
                if (isChecked)
                {
                    // Create Second ExecutionInfo
                    XmlNode oNode_Root_Execution1 = xmldoc.CreateElement("QuantExecutionInfo", "");

                    XmlNode oNode_Child_Program1 = xmldoc.CreateElement("QuantProgram", "");
                    oNode_Child_Program1.InnerText = strExecutable;
                    oNode_Root_Execution1.AppendChild(oNode_Child_Program1);

                    XmlNode oNode_Child_SubMessage1 = xmldoc.CreateElement("SubOperationMessage", "");
                    oNode_Child_SubMessage1.InnerText = "Generating Quant results";
                    oNode_Root_Execution1.AppendChild(oNode_Child_SubMessage1);

                    #region Script

                    // Create gen_quant_results.quant.script
                    sSourceFile = Path.Combine(m_StudyCreatorPath, @"scripts\gen_quant_results.quant.script");
                    sTargetFile = Path.Combine(m_StudyPath, "system");
                    sTargetFile = Path.Combine(sTargetFile, "gen_quant_results.quant.script");

                    if (File.Exists(sTargetFile))
                    {
                        File.SetAttributes(sTargetFile, FileAttributes.Normal);
                        File.Delete(sTargetFile);
                    }

                    File.Copy(sSourceFile, sTargetFile, true);

                    // strScriptPath1
                    strScriptPath = sTargetFile;

                    #endregion

                    XmlNode oNode_Root_ParameterList1 = xmldoc.CreateElement("ParameterList", "");

                    XmlNode oNode_Child_ParameterList1 = xmldoc.CreateElement("Parameter", "");
                    XmlNode oNode_Child_ParameterName1 = xmldoc.CreateElement("Name", "");
                    oNode_Child_ParameterName1.InnerText = "script";
                    XmlNode oNode_Child_ParameterValue1 = xmldoc.CreateElement("Value", "");
                    oNode_Child_ParameterValue1.InnerText = strScriptPath;
                    oNode_Child_ParameterList1.AppendChild(oNode_Child_ParameterName1);
                    oNode_Child_ParameterList1.AppendChild(oNode_Child_ParameterValue1);
                    oNode_Root_ParameterList1.AppendChild(oNode_Child_ParameterList1);

                    if (!string.IsNullOrEmpty(m_UserName) || !string.IsNullOrEmpty(m_Password))
                    {
                        XmlNode oNode_Child_ParameterList_UserName = xmldoc.CreateElement("Parameter", "");
                        XmlNode oNode_Child_ParameterName_UserName = xmldoc.CreateElement("Name", "");
                        oNode_Child_ParameterName_UserName.InnerText = "user";
                        XmlNode oNode_Child_ParameterValue_UserName = xmldoc.CreateElement("Value", "");
                        oNode_Child_ParameterValue_UserName.InnerText = m_UserName;
                        oNode_Child_ParameterList_UserName.AppendChild(oNode_Child_ParameterName_UserName);
                        oNode_Child_ParameterList_UserName.AppendChild(oNode_Child_ParameterValue_UserName);
                        XmlNode oNode_Child_ParameterList_Password = xmldoc.CreateElement("Parameter", "");
                        XmlNode oNode_Child_ParameterName_Password = xmldoc.CreateElement("Name", "");
                        oNode_Child_ParameterName_Password.InnerText = "password";
                        XmlNode oNode_Child_ParameterValue_Password = xmldoc.CreateElement("Value", "");
                        oNode_Child_ParameterValue_Password.InnerText = m_Password;
                        oNode_Child_ParameterList_Password.AppendChild(oNode_Child_ParameterName_Password);
                        oNode_Child_ParameterList_Password.AppendChild(oNode_Child_ParameterValue_Password);
                        oNode_Root_ParameterList1.AppendChild(oNode_Child_ParameterList_UserName);
                        oNode_Root_ParameterList1.AppendChild(oNode_Child_ParameterList_Password);
                    }

                    oNode_Root_Execution1.AppendChild(oNode_Root_ParameterList1);

                    oNode_ParentRoot_List.AppendChild(oNode_Root_Execution1);

                    // Create Third ExecutionInfo
                    XmlNode oNode_Root_Execution2 = xmldoc.CreateElement("QuantExecutionInfo", "");

                    XmlNode oNode_Child_Program2 = xmldoc.CreateElement("QuantProgram", "");
                    oNode_Child_Program2.InnerText = strSystemPath;
                    oNode_Root_Execution2.AppendChild(oNode_Child_Program2);

                    XmlNode oNode_Child_SubMessage2 = xmldoc.CreateElement("SubOperationMessage", "");
                    oNode_Child_SubMessage2.InnerText = "Generating Quant report";
                    oNode_Root_Execution2.AppendChild(oNode_Child_SubMessage2);

                    XmlNode oNode_Root_ParameterList2 = xmldoc.CreateElement("ParameterList", "");

                    XmlNode oNode_Child_ParameterList2 = xmldoc.CreateElement("Parameter", "");
                    XmlNode oNode_Child_ParameterName2 = xmldoc.CreateElement("Name", "");
                    oNode_Child_ParameterName2.InnerText = "BatchPath";
                    XmlNode oNode_Child_ParameterValue2 = xmldoc.CreateElement("Value", "");
                    oNode_Child_ParameterValue2.InnerText = sPath;
                    oNode_Child_ParameterList2.AppendChild(oNode_Child_ParameterName2);
                    oNode_Child_ParameterList2.AppendChild(oNode_Child_ParameterValue2);
                    oNode_Root_ParameterList2.AppendChild(oNode_Child_ParameterList2);

                    XmlNode oNode_Child_ParameterList3 = xmldoc.CreateElement("Parameter", "");
                    XmlNode oNode_Child_ParameterName3 = xmldoc.CreateElement("Name", "");
                    oNode_Child_ParameterName3.InnerText = "BatchFile";
                    XmlNode oNode_Child_ParameterValue3 = xmldoc.CreateElement("Value", "");
                    // BatchFile is <study>\QuantResults\<folder name>.batch.bin; for example,
                    // "D:\Studies\Run1.s\QuantResults\Run1.s.batch.bin".
                    oNode_Child_ParameterValue3.InnerText = Path.Combine(Path.Combine(sPath, "QuantResults"), sStudPath + ".batch.bin");
                    oNode_Child_ParameterList3.AppendChild(oNode_Child_ParameterName3);
                    oNode_Child_ParameterList3.AppendChild(oNode_Child_ParameterValue3);
                    oNode_Root_ParameterList2.AppendChild(oNode_Child_ParameterList3);

                    XmlNode oNode_Child_ParameterList4 = xmldoc.CreateElement("Parameter", "");
                    XmlNode oNode_Child_ParameterName4 = xmldoc.CreateElement("Name", "");
                    oNode_Child_ParameterName4.InnerText = "OutputPath";
                    XmlNode oNode_Child_ParameterValue4 = xmldoc.CreateElement("Value", "");
                    oNode_Child_ParameterValue4.InnerText = Path.Combine(sPath, "Reports");
                    oNode_Child_ParameterList4.AppendChild(oNode_Child_ParameterName4);
                    oNode_Child_ParameterList4.AppendChild(oNode_Child_ParameterValue4);
                    oNode_Root_ParameterList2.AppendChild(oNode_Child_ParameterList4);

                    XmlNode oNode_Child_ParameterList5 = xmldoc.CreateElement("Parameter", "");
                    XmlNode oNode_Child_ParameterName5 = xmldoc.CreateElement("Name", "");
                    oNode_Child_ParameterName5.InnerText = "Template";
                    XmlNode oNode_Child_ParameterValue5 = xmldoc.CreateElement("Value", "");
                    oNode_Child_ParameterValue5.InnerText = templatefile;
                    oNode_Child_ParameterList5.AppendChild(oNode_Child_ParameterName5);
                    oNode_Child_ParameterList5.AppendChild(oNode_Child_ParameterValue5);
                    oNode_Root_ParameterList2.AppendChild(oNode_Child_ParameterList5);

                    XmlNode oNode_Child_ParameterList6 = xmldoc.CreateElement("Parameter", "");
                    XmlNode oNode_Child_ParameterName6 = xmldoc.CreateElement("Name", "");
                    oNode_Child_ParameterName6.InnerText = "OutputExcelFile";
                    XmlNode oNode_Child_ParameterValue6 = xmldoc.CreateElement("Value", "");
                    // When the folder name ends in ".s", everything from the first ".s" onward is
                    // dropped, so "Run1.s" gives "<study>\Run1.txt". Publish is fixed to TXT.
                    string sExcelName = sStudPath;
                    if (sExcelName.EndsWith(".s"))
                    {
                        sExcelName = sExcelName.Substring(0, sExcelName.IndexOf(".s"));
                    }
                    oNode_Child_ParameterValue6.InnerText = Path.Combine(sPath, sExcelName + ".txt");
                    oNode_Child_ParameterList6.AppendChild(oNode_Child_ParameterName6);
                    oNode_Child_ParameterList6.AppendChild(oNode_Child_ParameterValue6);
                    oNode_Root_ParameterList2.AppendChild(oNode_Child_ParameterList6);

                    XmlNode oNode_Child_ParameterList7 = xmldoc.CreateElement("Parameter", "");
                    XmlNode oNode_Child_ParameterName7 = xmldoc.CreateElement("Name", "");
                    oNode_Child_ParameterName7.InnerText = "Publish";
                    XmlNode oNode_Child_ParameterValue7 = xmldoc.CreateElement("Value", "");
                    oNode_Child_ParameterValue7.InnerText = "TXT";
                    oNode_Child_ParameterList7.AppendChild(oNode_Child_ParameterName7);
                    oNode_Child_ParameterList7.AppendChild(oNode_Child_ParameterValue7);
                    oNode_Root_ParameterList2.AppendChild(oNode_Child_ParameterList7);

                    if (!string.IsNullOrEmpty(m_UserName) || !string.IsNullOrEmpty(m_Password))
                    {
                        XmlNode oNode_Child_ParameterList_UserName = xmldoc.CreateElement("Parameter", "");
                        XmlNode oNode_Child_ParameterName_UserName = xmldoc.CreateElement("Name", "");
                        oNode_Child_ParameterName_UserName.InnerText = "User";
                        XmlNode oNode_Child_ParameterValue_UserName = xmldoc.CreateElement("Value", "");
                        oNode_Child_ParameterValue_UserName.InnerText = m_UserName;
                        oNode_Child_ParameterList_UserName.AppendChild(oNode_Child_ParameterName_UserName);
                        oNode_Child_ParameterList_UserName.AppendChild(oNode_Child_ParameterValue_UserName);
                        XmlNode oNode_Child_ParameterList_Password = xmldoc.CreateElement("Parameter", "");
                        XmlNode oNode_Child_ParameterName_Password = xmldoc.CreateElement("Name", "");
                        oNode_Child_ParameterName_Password.InnerText = "Password";
                        XmlNode oNode_Child_ParameterValue_Password = xmldoc.CreateElement("Value", "");
                        oNode_Child_ParameterValue_Password.InnerText = m_Password;
                        oNode_Child_ParameterList_Password.AppendChild(oNode_Child_ParameterName_Password);
                        oNode_Child_ParameterList_Password.AppendChild(oNode_Child_ParameterValue_Password);
                        oNode_Root_ParameterList2.AppendChild(oNode_Child_ParameterList_UserName);
                        oNode_Root_ParameterList2.AppendChild(oNode_Child_ParameterList_Password);
                    }

                    oNode_Root_Execution2.AppendChild(oNode_Root_ParameterList2);

                    oNode_ParentRoot_List.AppendChild(oNode_Root_Execution2);

                }

                // The document is saved and then checked for existence, and a file that does not
                // exist afterwards is reported like any other failure.
                xmldoc.Save(scriptInfoPath);
                if (!File.Exists(scriptInfoPath))
                {
                    throw new System.Exception(Properties.Resource.IDS_ERR_SCRIPTINFO_CREATION);
                }

                #endregion
            }
            catch (System.Exception)
            {
                // Every error raised in this block, including failed file copies and writes, is
                // reported as IDS_ERR_SCRIPTINFO_CREATION without the underlying exception's text.
                throw new System.Exception(Properties.Resource.IDS_ERR_SCRIPTINFO_CREATION);
            }
        }

        #endregion

        #region Functions Generating Input File and Script Info - For non LIMS /WORKLIST Scenario

        ///////////////////////////////////////////////////////////////////////
        /// Function			: QuantitationWizardPage.GenerateQuantInputFilesForADME
        /// Class				: QuantitationWizardPage
        /// 
        /// Description			: This method generates the Input configuration file
        /// 
        /// </summary>
        private void GenerateQuantInputFilesForADME()
        {
            const string METHODNAME = "QuantitationWizardPage.GenerateQuantInputFilesForADME";
            const int TRACELEVEL = 3;

            Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(TRACELEVEL, METHODNAME);

            string quantHome = string.Empty;

            try
            {
                // As in the PK path, the study folder is left untouched when the quant
                // installation folder cannot be found.
                quantHome = GetQuantHome();
                if (string.IsNullOrEmpty(quantHome))
                {
                    throw new System.InvalidOperationException(Properties.Resource.IDS_ERR_QUANT_STUDYOP_ADD);
                }
            }
            catch (System.Exception excep)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(TRACELEVEL, METHODNAME, excep.ToString());
                throw;
            }


            try
            {
                //To Generate Configuration File
                string inputFile = string.Empty;
                // ADME always uses the data-file form. The header is followed by one reference
                // path per batch that has one, in the dictionary's enumeration order.
                string sReferenceFile = "[DataFile]";

                //Create MethodByInputFile.txt for analysis.script
                inputFile = Path.Combine(m_StudyPath, "system");
                inputFile = Path.Combine(inputFile, "MethodByInputFile.txt");

                if (File.Exists(inputFile))
                    File.Delete(inputFile);

                StreamWriter swTextInput = new StreamWriter(inputFile);
                swTextInput.WriteLine(sReferenceFile);

                // m_QuantBatchColl is created by ReadData, so calling Output for an ADME study
                // without a prior ReadData fails here.
                if (m_QuantBatchColl.Count > 0)
                {
                    string[] keys = new string[m_QuantBatchColl.Count];
                    m_QuantBatchColl.Keys.CopyTo(keys, 0);

                    for (int i = 0; i < keys.Length; i++)
                    {
                        QuantBatch curObject = GetQuantBatch(keys[i]);
                        if (!string.IsNullOrEmpty(curObject.QuantReferenceFile))
                        {
                            // QuantReferenceFile is the reference sample's Data File value, and it
                            // is combined with the study folder as a relative path.
                            string referenceDataFile = Path.Combine(m_StudyPath, curObject.QuantReferenceFile);
                            swTextInput.WriteLine(referenceDataFile);
                        }
                    }
                }

                swTextInput.WriteLine("[Compound]");

                string sCalibrationLevel = string.Empty;
                if (m_QuantBatchColl.Count > 0)
                {
                    string[] keys = new string[m_QuantBatchColl.Count];
                    m_QuantBatchColl.Keys.CopyTo(keys, 0);

                    for (int i = 0; i < keys.Length; i++)
                    {
                        QuantBatch curObject = GetQuantBatch(keys[i]);

                        if (curObject.Compounds != null)
                        {
                            foreach (string currCompound in curObject.Compounds)
                            {
                                // Compounds that are the ISTD of any batch are skipped, so only
                                // analytes get lines. Names with a " - group" suffix match ISTDs
                                // named with the same suffix.
                                if (!IsISTDCompound(currCompound))
                                {
                                    // A line reads compound,group,ISTD,1,mg/l,concentrations.
                                    // Compound A in group G1 with ISTD IS and levels 1,5,10 gives
                                    // "A,G1,IS,1,mg/l,1;5;10"; without an ISTD it gives
                                    // "A,G1,,,mg/l,1;5;10".
                                    sCalibrationLevel = string.Empty;
                                    sCalibrationLevel = currCompound;
                                    sCalibrationLevel = sCalibrationLevel + ",";
                                    sCalibrationLevel = sCalibrationLevel + curObject.SampleGroup;
                                    sCalibrationLevel = sCalibrationLevel + ",";
                                    if (!currCompound.Equals(curObject.ISTDCompoundName))
                                    {
                                        sCalibrationLevel = sCalibrationLevel + curObject.ISTDCompoundName;
                                    }
                                    else
                                    {
                                        sCalibrationLevel = sCalibrationLevel + string.Empty;
                                    }

                                    sCalibrationLevel = sCalibrationLevel + ",";
                                    if (string.IsNullOrEmpty(curObject.ISTDCompoundName) || currCompound.Equals(curObject.ISTDCompoundName))
                                    {
                                        sCalibrationLevel += string.Empty;
                                    }
                                    else
                                    {
                                        sCalibrationLevel = sCalibrationLevel + 1;
                                    }

                                    sCalibrationLevel = sCalibrationLevel + ",";
                                    sCalibrationLevel = sCalibrationLevel + "mg/l";
                                    sCalibrationLevel = sCalibrationLevel + ",";

                                    // Concentrations have been sorted ascending by
                                    // SorQuantBatchCollectionForConcs, so their order matches the
                                    // level numbers that GetLevelFromConcentration assigned.
                                    if (curObject.Concentrations != null)
                                    {
                                        for (int j = 0; j < curObject.Concentrations.Length; j++)
                                        {
                                            if (j != 0)
                                                sCalibrationLevel += ";";

                                            sCalibrationLevel += curObject.Concentrations[j].ToString();
                                        }
                                    }

                                    swTextInput.WriteLine(sCalibrationLevel);
                                }
                            }
                        }
                    }
                }
                swTextInput.Close();

                scriptInfoPath = Path.Combine(m_StudyPath, "system");
                scriptInfoPath = Path.Combine(scriptInfoPath, "ScriptInfo.xml");

                #region Execution Parameter

                string strScriptPath = string.Empty;

                string strExecutable = string.Empty;

                // Only QuantConsole is used; the ADME flow never adds a report-generator step.
                strExecutable = Path.Combine(quantHome, @"bin\QuantConsole.exe");

                if (File.Exists(scriptInfoPath))
                    File.Delete(scriptInfoPath);

                // strStudyPath
                strScriptPath = Path.Combine(m_StudyCreatorPath, @"scripts\GenerateMethodByInputFile.quant.script");

                // strworkDir
                string sTargetFile = Path.Combine(m_StudyPath, "system");
                sTargetFile = Path.Combine(sTargetFile, "GenerateMethodByInputFile.quant.script");

                if (File.Exists(sTargetFile))
                {
                    File.SetAttributes(sTargetFile, FileAttributes.Normal);
                    File.Delete(sTargetFile);
                }

                File.Copy(strScriptPath, sTargetFile, true);

                // strScriptInfoPath
                strScriptPath = sTargetFile;

                string sPath = m_StudyPath;

                XmlDocument xmldoc = new XmlDocument();
                xmldoc.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\"?><QuantExecutionInfoList Version=\"1.0\"></QuantExecutionInfoList>");

                XmlNode oNode_ParentRoot_List = xmldoc.SelectSingleNode("//QuantExecutionInfoList");

                XmlNode oNode_Child_StudyFolder = xmldoc.CreateElement("StudyFolder", "");
                oNode_Child_StudyFolder.InnerText = sPath;
                oNode_ParentRoot_List.AppendChild(oNode_Child_StudyFolder);

                XmlNode oNode_Child_OperationMessage = xmldoc.CreateElement("OperationMessage", "");
                oNode_Child_OperationMessage.InnerText = "Quant Operation";
                oNode_ParentRoot_List.AppendChild(oNode_Child_OperationMessage);

                // Create First ExecutionInfo
                XmlNode oNode_Root_Execution = xmldoc.CreateElement("QuantExecutionInfo", "");

                XmlNode oNode_Child_Program = xmldoc.CreateElement("QuantProgram", "");
                oNode_Child_Program.InnerText = strExecutable;
                oNode_Root_Execution.AppendChild(oNode_Child_Program);

                XmlNode oNode_Child_SubMessage = xmldoc.CreateElement("SubOperationMessage", "");
                oNode_Child_SubMessage.InnerText = "Generating Quant method by reference file";
                oNode_Root_Execution.AppendChild(oNode_Child_SubMessage);

                XmlNode oNode_Root_ParameterList = xmldoc.CreateElement("ParameterList", "");

                XmlNode oNode_Child_ParameterList = xmldoc.CreateElement("Parameter", "");
                XmlNode oNode_Child_ParameterName = xmldoc.CreateElement("Name", "");
                oNode_Child_ParameterName.InnerText = "script";
                XmlNode oNode_Child_ParameterValue = xmldoc.CreateElement("Value", "");
                oNode_Child_ParameterValue.InnerText = sTargetFile;
                oNode_Child_ParameterList.AppendChild(oNode_Child_ParameterName);
                oNode_Child_ParameterList.AppendChild(oNode_Child_ParameterValue);
                oNode_Root_ParameterList.AppendChild(oNode_Child_ParameterList);

                if (!string.IsNullOrEmpty(m_UserName) || !string.IsNullOrEmpty(m_Password))
                {
                    XmlNode oNode_UserName_Parameter = xmldoc.CreateElement("Parameter", "");
                    XmlNode oNode_UserName_Name = xmldoc.CreateElement("Name", "");
                    oNode_UserName_Name.InnerText = "user";
                    XmlNode oNode_UserName_Value = xmldoc.CreateElement("Value", "");
                    oNode_UserName_Value.InnerText = m_UserName;
                    oNode_UserName_Parameter.AppendChild(oNode_UserName_Name);
                    oNode_UserName_Parameter.AppendChild(oNode_UserName_Value);

                    XmlNode oNode_Password_Parameter = xmldoc.CreateElement("Parameter", "");
                    XmlNode oNode_Password_Name = xmldoc.CreateElement("Name", "");
                    oNode_Password_Name.InnerText = "password";
                    XmlNode oNode_Password_Value = xmldoc.CreateElement("Value", "");
                    oNode_Password_Value.InnerText = m_Password;
                    oNode_Password_Parameter.AppendChild(oNode_Password_Name);
                    oNode_Password_Parameter.AppendChild(oNode_Password_Value);

                    oNode_Root_ParameterList.AppendChild(oNode_UserName_Parameter);
                    oNode_Root_ParameterList.AppendChild(oNode_Password_Parameter);
                }

                oNode_Root_Execution.AppendChild(oNode_Root_ParameterList);

                oNode_ParentRoot_List.AppendChild(oNode_Root_Execution);

                // Create Second ExecutionInfo
                XmlNode oNode_Root_Execution1 = xmldoc.CreateElement("QuantExecutionInfo", "");

                XmlNode oNode_Child_Program1 = xmldoc.CreateElement("QuantProgram", "");
                oNode_Child_Program1.InnerText = strExecutable;
                oNode_Root_Execution1.AppendChild(oNode_Child_Program1);

                XmlNode oNode_Child_SubMessage1 = xmldoc.CreateElement("SubOperationMessage", "");
                oNode_Child_SubMessage1.InnerText = "Generating Quant results";
                oNode_Root_Execution1.AppendChild(oNode_Child_SubMessage1);

                #region Script

                // Create gen_quant_results.quant.script
                string sSourceFile = Path.Combine(m_StudyCreatorPath, @"scripts\gen_quant_results.quant.script");
                sTargetFile = Path.Combine(m_StudyPath, "system");
                sTargetFile = Path.Combine(sTargetFile, "gen_quant_results.quant.script");

                if (File.Exists(sTargetFile))
                {
                    File.SetAttributes(sTargetFile, FileAttributes.Normal);
                    File.Delete(sTargetFile);
                }

                File.Copy(sSourceFile, sTargetFile, true);

                // strScriptPath1
                strScriptPath = sTargetFile;

                #endregion

                XmlNode oNode_Root_ParameterList1 = xmldoc.CreateElement("ParameterList", "");

                XmlNode oNode_Child_ParameterList1 = xmldoc.CreateElement("Parameter", "");
                XmlNode oNode_Child_ParameterName1 = xmldoc.CreateElement("Name", "");
                oNode_Child_ParameterName1.InnerText = "script";
                XmlNode oNode_Child_ParameterValue1 = xmldoc.CreateElement("Value", "");
                oNode_Child_ParameterValue1.InnerText = strScriptPath;
                oNode_Child_ParameterList1.AppendChild(oNode_Child_ParameterName1);
                oNode_Child_ParameterList1.AppendChild(oNode_Child_ParameterValue1);
                oNode_Root_ParameterList1.AppendChild(oNode_Child_ParameterList1);

                if (!string.IsNullOrEmpty(m_UserName) || !string.IsNullOrEmpty(m_Password))
                {
                    XmlNode oNode_Child_ParameterList_UserName = xmldoc.CreateElement("Parameter", "");
                    XmlNode oNode_Child_ParameterName_UserName = xmldoc.CreateElement("Name", "");
                    oNode_Child_ParameterName_UserName.InnerText = "user";
                    XmlNode oNode_Child_ParameterValue_UserName = xmldoc.CreateElement("Value", "");
                    oNode_Child_ParameterValue_UserName.InnerText = m_UserName;
                    oNode_Child_ParameterList_UserName.AppendChild(oNode_Child_ParameterName_UserName);
                    oNode_Child_ParameterList_UserName.AppendChild(oNode_Child_ParameterValue_UserName);
                    XmlNode oNode_Child_ParameterList_Password = xmldoc.CreateElement("Parameter", "");
                    XmlNode oNode_Child_ParameterName_Password = xmldoc.CreateElement("Name", "");
                    oNode_Child_ParameterName_Password.InnerText = "password";
                    XmlNode oNode_Child_ParameterValue_Password = xmldoc.CreateElement("Value", "");
                    oNode_Child_ParameterValue_Password.InnerText = m_Password;
                    oNode_Child_ParameterList_Password.AppendChild(oNode_Child_ParameterName_Password);
                    oNode_Child_ParameterList_Password.AppendChild(oNode_Child_ParameterValue_Password);
                    oNode_Root_ParameterList1.AppendChild(oNode_Child_ParameterList_UserName);
                    oNode_Root_ParameterList1.AppendChild(oNode_Child_ParameterList_Password);
                }

                oNode_Root_Execution1.AppendChild(oNode_Root_ParameterList1);

                oNode_ParentRoot_List.AppendChild(oNode_Root_Execution1);

                #endregion

                xmldoc.Save(scriptInfoPath);
                if (!File.Exists(scriptInfoPath))
                {
                    throw new System.Exception(Properties.Resource.IDS_ERR_SCRIPTINFO_CREATION);
                }
            }
            catch (System.Exception)
            {
                // Traces the exit and then, as in the PK path, reports any failure as
                // IDS_ERR_SCRIPTINFO_CREATION.
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(TRACELEVEL, METHODNAME);
                throw new System.Exception(Properties.Resource.IDS_ERR_SCRIPTINFO_CREATION);
            }
        }

        ///////////////////////////////////////////////////////////////////////
        /// Function			: QuantitationWizardPage.IsISTDCompound
        /// Class				: QuantitationWizardPage
        /// 
        /// Description			: This method determines the Compound is ISTD or Not
        /// 
        /// Return Type			: bool
        /// Argument            : string compound
        /// </summary>
        private bool IsISTDCompound(string compound)
        {
            // Checks the name against every batch's ISTDCompoundName with an ordinal,
            // case-sensitive match. An empty dictionary gives false.
            bool isISTD = false;
            if (m_QuantBatchColl.Count > 0)
            {
                string[] keys = new string[m_QuantBatchColl.Count];
                m_QuantBatchColl.Keys.CopyTo(keys, 0);

                for (int i = 0; i < keys.Length; i++)
                {
                    if (GetQuantBatch(keys[i]).ISTDCompoundName.Equals(compound))
                    {
                        isISTD = true;
                        break;
                    }
                }
            }
            return isISTD;
        }

        ///////////////////////////////////////////////////////////////////////
        /// Function			: QuantitationWizardPage.GetReferenceDataFileByCalibLevel
        /// Class				: QuantitationWizardPage
        /// 
        /// Description			: This method determines the Reference Data File path 
        /// by Calib level.
        /// 
        /// Return Type			: string
        /// Argument            : string calibrationLevel
        /// </summary>        
        private string GetReferenceDataFileByCalibLevel(string calibrationLevel)
        {
            // Takes the level number before '=' in the list entry, so "2 = A:5, B:10" gives "2".
            // An entry without '=' gives an empty key that matches nothing. A found data-file name
            // gets ".d" appended if it lacks that ending (a case-sensitive check) and is combined
            // with the study folder, so "Cal2" becomes "<study>\Cal2.d".
            string sReferenceFile = string.Empty;
            string levelName = string.Empty;
            if (calibrationLevel.Contains("="))
            {
                levelName = calibrationLevel.Substring(0, calibrationLevel.IndexOf("="));
                levelName = levelName.Trim();
            }

            if (dcLevelNameDataFile.TryGetValue(levelName, out sReferenceFile))
            {
                if (!string.IsNullOrEmpty(sReferenceFile))
                {
                    if (!sReferenceFile.EndsWith(".d"))
                    {
                        sReferenceFile = sReferenceFile + ".d";
                    }

                    sReferenceFile = Path.Combine(m_StudyPath, sReferenceFile);
                }
            }
            else
            {
                sReferenceFile = string.Empty;
            }

            return sReferenceFile;
        }

        ///////////////////////////////////////////////////////////////////////
        /// Function			: QuantitationWizardPage.IsFirstGreater
        /// Class				: QuantitationWizardPage
        /// 
        /// Description			: This method compares the 2 arrays of elements
        /// and determines if the first array ordinally greater than the second
        ///                      
        /// Return Type			: bool
        /// 
        /// Argument(s)         : double[] first, double[] second
        /// </summary>        
        private bool IsFirstGreater(double[] first, double[] second)
        {
            // Compares element by element and stops at the first difference. [1,5] against [1,3]
            // is true, [1,3] against [1,5] is false, and equal arrays give false. second is read
            // at the same indices, so it must be at least as long as first.
            bool firstGreater = false;

            for (int j = 0; j < first.Length; j++)
            {
                if (first[j] > second[j])
                {
                    firstGreater = true;
                    break;
                }
                else if (first[j] < second[j])
                {
                    firstGreater = false;
                    break;
                }
            }

            return firstGreater;
        }

        ///////////////////////////////////////////////////////////////////////
        /// Function			: QuantitationWizardPage.AreEqual
        /// Class				: QuantitationWizardPage
        /// 
        /// Description			: This method compares the 2 arrays of elements
        /// and determines if they are equal or not
        ///                      
        /// Return Type			: bool
        /// 
        /// Argument(s)         : double[] first, double[] second
        /// </summary>        
        public bool AreEqual(double[] first, double[] second)
        {
            // True only when first is non-empty and each of its elements is exactly equal to the
            // element at the same index in second. Extra elements in second are ignored, an empty
            // first gives false, and no tolerance is applied.
            bool areEqual = false;

            for (int j = 0; j < first.Length; j++)
            {
                if (first[j] == second[j])
                    areEqual = true;
                else
                {
                    areEqual = false;
                    break;
                }
            }

            return areEqual;
        }

        /// <summary>
        /// Registers the quant run with the study. It reads StudyInfo, adds a QUANTITATION
        /// operation that points at scriptInfoPath with a status value and a timeout, and writes
        /// StudyInfo back. The status value is 1 without LIMS output and 3 with it, and the timeout
        /// stays -1 unless Settings supplies DefaultStudyOperationTimeout.
        /// </summary>
        private void UpdateStudyDataAccessor()
        {
            string sStudyInfoXml = string.Empty;
            const string METHODNAME = "QuantitationWizardPage.UpdateStudyDataAccessor";
            const int TRACELEVEL = 3;

            double dKeepRunningStatus = 0;
            double userTimeout = -1;

            Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(TRACELEVEL, METHODNAME);
            try
            {
                m_pStudyDataAccessor.Get("StudyInfo", ref sStudyInfoXml);
                AgtStudyInfoRW.IAgtStudyInfoRW pStudyInfoRW = new AgtStudyInfoRW.AgtStudyInfoRW();
                pStudyInfoRW.LoadStudyXML(sStudyInfoXml);

                // The check box is read even for ADME, where its group is hidden, so its designer
                // default (checked) or its restored state decides the value there.
                if (!chkGenLIMSOutput.Checked)
                {
                    dKeepRunningStatus = 1;
                }
                else
                {
                    dKeepRunningStatus = 3;
                }

                if (!string.IsNullOrEmpty(Settings))
                {
                    Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceInfo(TRACELEVEL, METHODNAME, "Settings string from config file-: " + Settings);

                    // Settings is a ';'-separated list of key=value pairs; for example,
                    // "DefaultStudyOperationTimeout=0.01;" gives a timeout of 0.01. Empty entries
                    // are skipped and other keys are ignored. An entry without '=' throws
                    // STR_INVALID_SETTINGS, and the first matching key ends the scan.
                    string[] eachCore = Settings.Split(new char[] { ';' });
                    char[] delimiter = new char[] { '=' };

                    for (int i = 0; i < eachCore.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(eachCore[i]))
                        {
                            string[] eachCoreName = eachCore[i].Split(delimiter);

                            if ((eachCoreName == null) || (eachCoreName.Length < 2))
                            {
                                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceError(TRACELEVEL, METHODNAME, "Invalid settings for Quant wizard page. Timeout definition not correct. Too few values. Should be in the form - \"DefaultStudyOperationTimeout=0.01;\"");
                                throw new System.InvalidOperationException(Properties.Resource.STR_INVALID_SETTINGS);
                            }

                            if (string.Equals(eachCoreName[0], "DefaultStudyOperationTimeout", System.StringComparison.OrdinalIgnoreCase))
                            {
                                // Parsed with the invariant culture so that '.' is the decimal
                                // separator whatever the machine's locale. A value that does not
                                // parse throws.
                                if (!double.TryParse(eachCoreName[1], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out userTimeout))
                                {
                                    Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceError(TRACELEVEL, METHODNAME, "Invalid settings for Quant wizard page. Timeout definition not correct. Timeout must be a double value. Conversion failed for {0}", eachCoreName[1]);

                                    userTimeout = -1;
                                    throw new System.InvalidOperationException(Properties.Resource.STR_INVALID_SETTINGS);
                                }

                                break;
                            }
                        }
                    }
                }
                else
                {
                    Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceInfo(TRACELEVEL, METHODNAME, "No timeout for study so using default timeout i.e. -1.");
                }

                // scriptInfoPath must already point at the generated ScriptInfo.xml, which is why
                // Output calls this method only after one of the generators.
                pStudyInfoRW.AddStudyOperation("QUANTITATION", scriptInfoPath, dKeepRunningStatus, userTimeout);

                pStudyInfoRW.GetStudyXML(out sStudyInfoXml);
                m_pStudyDataAccessor.Set("StudyInfo", sStudyInfoXml);

                pStudyInfoRW = null;
            }
            catch (System.Exception excep)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(TRACELEVEL, METHODNAME, excep.ToString());
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(TRACELEVEL, METHODNAME);
            }
        }
        #endregion

        #region For ADME ONLY

        ///////////////////////////////////////////////////////////////////////
        /// Function			: QuantitationWizardPage.PopulateQuantBatchInfo
        /// Class				: QuantitationWizardPage
        /// 
        /// <summary>
        /// This method populates all the required Quant Batch collection 
        /// Info
        ///                      
        /// </summary>  
        private void PopulateQuantBatchInfo()
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(2, "QuantitationWizardPage::PopulateQuantBatchInfo");

                string sSampleList = string.Empty;
                m_pStudyDataAccessor.Get("StudySampleList", ref sSampleList);

                XmlDocument xmlDocSampleList = new XmlDocument();
                xmlDocSampleList.XmlResolver = null;
                xmlDocSampleList.LoadXml(sSampleList);

                // Builds one QuantBatch per SampleGroup value from the sample list. Rows whose
                // SampleGroup cannot be read are collected under the empty-string key.
                XmlNodeList xmlSampleListNodeList = xmlDocSampleList.SelectNodes(@"//SampleList/SampleInfo");

                foreach (XmlNode pRowInfo in xmlSampleListNodeList)
                {
                    #region To obtain the required SampleInfo

                    string sFieldName = string.Empty;
                    // We need all these variables as ref parameters, but in this function only a few of them are actually used.
                    string sFieldGroup = string.Empty;
                    string sFieldUnits = string.Empty;
                    string sFieldType = string.Empty;

                    Agilent.MSAcquisition.SampleInfoRW.ITallalorSampleInfoXMLStringMgr pSampleInfoRW = new Agilent.MSAcquisition.SampleInfoRW.TallalorSampleInfo();
                    string sampleListXml = pRowInfo.InnerXml;

                    if (string.IsNullOrEmpty(sampleListXml))
                        throw new System.Exception("Sample info null");

                    sampleListXml = "<SampleInfo>" + sampleListXml;
                    sampleListXml = sampleListXml + "</SampleInfo>";

                    pSampleInfoRW.CacheSampleInfoFromXMLString(sampleListXml);
                    string sampleGroup = string.Empty;

                    try
                    {
                        pSampleInfoRW.GetSampleInfoField("SampleGroup", out sFieldName, out sampleGroup, out sFieldType, out sFieldGroup, out sFieldUnits);
                    }
                    catch { }

                    string quantReferenceFlag = string.Empty;
                    try
                    {
                        pSampleInfoRW.GetSampleInfoField("Quant Reference Flag", out sFieldName, out quantReferenceFlag, out sFieldType, out sFieldGroup, out sFieldUnits);
                    }

                    catch { }

                    // A flag of X, YES or TRUE (in any case) marks the row as a reference sample,
                    // and the flag value is replaced by the row's Data File. Any other value
                    // clears it.
                    if (!string.IsNullOrEmpty(quantReferenceFlag))
                    {
                        if (quantReferenceFlag.Equals("X", System.StringComparison.OrdinalIgnoreCase)
                            || quantReferenceFlag.Equals("YES", System.StringComparison.OrdinalIgnoreCase)
                            || quantReferenceFlag.Equals("TRUE", System.StringComparison.OrdinalIgnoreCase))
                        {
                            string sampleDataFile = string.Empty;

                            try
                            {
                                pSampleInfoRW.GetSampleInfoField("Data File", out sFieldName, out sampleDataFile, out sFieldType, out sFieldGroup, out sFieldUnits);
                                quantReferenceFlag = sampleDataFile;
                            }
                            catch { }
                        }
                        else
                        {
                            quantReferenceFlag = string.Empty;
                        }
                    }

                    QuantBatch quantBatch = GetQuantBatch(sampleGroup);
                    quantBatch.SampleGroup = sampleGroup;

                    // Only the first reference sample found in each group is kept; later ones do
                    // not replace it.
                    if (string.IsNullOrEmpty(quantBatch.QuantReferenceFile))
                    {
                        quantBatch.QuantReferenceFile = quantReferenceFlag;
                    }

                    string sampleType = string.Empty;
                    try
                    {
                        pSampleInfoRW.GetSampleInfoField("Sample Type", out sFieldName, out sampleType, out sFieldType, out sFieldGroup, out sFieldUnits);
                    }
                    catch { }

                    if (!string.IsNullOrEmpty(sampleType))
                    {
                        if (sampleType.Equals("Calibration") || sampleType.Equals("QC"))
                        {
                            string concString = string.Empty;
                            try
                            {
                                pSampleInfoRW.GetSampleInfoField("Concentration", out sFieldName, out concString, out sFieldType, out sFieldGroup, out sFieldUnits);
                            }
                            catch { }

                            double dConc = 0;
                            // Parsed with the current culture. An unreadable or unparsable
                            // Concentration on a Calibration or QC row aborts with
                            // IDS_ERR_INVALID_CONC, which ReadData returns as its message.
                            if (double.TryParse(concString, out dConc))
                            {
                                if (quantBatch.Concentrations == null)
                                {
                                    quantBatch.Concentrations = new double[1];
                                    quantBatch.Concentrations[0] = dConc;
                                }
                                else if (quantBatch.Concentrations.Length > 0)
                                {
                                    // Concentrations are kept distinct, in the order first seen,
                                    // so 10, 1, 10, 5 gives [10, 1, 5].
                                    // SorQuantBatchCollectionForConcs puts them in order
                                    // afterwards.
                                    bool isValid = true;

                                    foreach (double concValue in quantBatch.Concentrations)
                                    {
                                        double thisConcValue = (double)concValue;
                                        if (thisConcValue.Equals(dConc))
                                        {
                                            isValid = false;
                                            break;
                                        }
                                    }

                                    if (isValid)
                                    {
                                        System.Array.Resize<double>(ref quantBatch.Concentrations, quantBatch.Concentrations.Length + 1);
                                        quantBatch.Concentrations[quantBatch.Concentrations.Length - 1] = dConc;
                                    }
                                }
                            }
                            else
                            {
                                throw new System.Exception(string.Format(Properties.Resource.IDS_ERR_INVALID_CONC, concString));
                            }
                        }
                    }

                    pSampleInfoRW = null;

                    #endregion

                    // QuantBatch is a value type, so the changed copy has to be stored back.
                    // Without this, the group's reference file and concentrations would be lost.
                    SetQuantBatch(sampleGroup, quantBatch);
                }
            }
            catch (System.Exception exc)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(2, "QuantitationWizardPage::PopulateQuantBatchInfo", "Error: " + (object)exc.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(2, "QuantitationWizardPage::PopulateQuantBatchInfo");
            }
        }

        ///////////////////////////////////////////////////////////////////////
        /// Function			: QuantitationWizardPage.SetQuantBatch
        /// Class				: QuantitationWizardPage
        /// 
        /// <summary>
        /// This method sets the quant batch object according to their sample
        /// group
        ///                      
        /// </summary>
        /// <param name="sampleGroup"></param>
        /// <param name="quantBatch"></param>
        private void SetQuantBatch(string sampleGroup, QuantBatch quantBatch)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(3, "QuantitationWizardPage::SetQuantBatch");

                // Adds the entry for the group or replaces the existing one.
                m_QuantBatchColl[sampleGroup] = quantBatch;
            }
            catch (System.Exception exc)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(3, "QuantitationWizardPage::SetQuantBatch", "Error: " + (object)exc.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(3, "QuantitationWizardPage::SetQuantBatch");
            }
        }

        ///////////////////////////////////////////////////////////////////////
        /// Function			: QuantitationWizardPage.GetQuantBatch
        /// Class				: QuantitationWizardPage
        /// 
        /// <summary>
        /// This method returns the quant batch based on the sample group
        ///                      
        /// </summary>
        /// <param name="sampleGroup"></param>
        /// <returns></returns>
        private QuantBatch GetQuantBatch(string sampleGroup)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(3, "QuantitationWizardPage::GetQuantBatch");
                QuantBatch obj;
                // Returns a copy of the stored struct. For an unknown group it first adds an empty
                // batch (null concentrations, empty ISTD name), so even a lookup can grow the
                // dictionary.
                if (m_QuantBatchColl.ContainsKey(sampleGroup))
                {
                    obj = m_QuantBatchColl[sampleGroup];
                }
                else
                {
                    obj = default(QuantBatch);
                    obj.Concentrations = null;
                    obj.ISTDCompoundName = string.Empty;
                    obj.SampleGroup = sampleGroup;
                    m_QuantBatchColl.Add(sampleGroup, obj);
                }
                return obj;
            }
            catch (System.Exception exc)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(3, "QuantitationWizardPage::GetQuantBatch", "Error: " + (object)exc.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(3, "QuantitationWizardPage::GetQuantBatch");
            }
        }

        ///////////////////////////////////////////////////////////////////////
        /// Function			: QuantitationWizardPage.SorQuantBatchCollectionForConcs
        /// Class				: QuantitationWizardPage
        /// 
        /// <summary>
        /// This method sorts all the concentrations in QuantBatch
        ///                      
        /// </summary>
        private void SorQuantBatchCollectionForConcs()
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(2, "QuantitationWizardPage::SorQuantBatchCollectionForConcs");

                if (m_QuantBatchColl.Count > 0)
                {
                    string[] keys = new string[m_QuantBatchColl.Count];
                    m_QuantBatchColl.Keys.CopyTo(keys, 0);

                    for (int i = 0; i < keys.Length; i++)
                    {
                        // Sorts in place through the array reference held in the stored struct, so
                        // no write-back is needed; [10, 1, 5] becomes [1, 5, 10].
                        if (m_QuantBatchColl[keys[i]].Concentrations != null)
                            System.Array.Sort<double>(m_QuantBatchColl[keys[i]].Concentrations);
                    }
                }
            }
            catch (System.Exception exc)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(2, "QuantitationWizardPage::SorQuantBatchCollectionForConcs", "Error: " + (object)exc.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(2, "QuantitationWizardPage::SorQuantBatchCollectionForConcs");
            }
        }

        ///////////////////////////////////////////////////////////////////////
        /// Function			: QuantitationWizardPage.UpdateQuantBatchCollectionForCompounds
        /// Class				: QuantitationWizardPage
        /// 
        /// <summary>
        /// This method populates the Compounds in all the Quant Batch
        ///                      
        /// </summary>
        private void UpdateQuantBatchCollectionForCompounds()
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(2, "QuantitationWizardPage::UpdateQuantBatchCollectionForCompounds");

                string sStudyCompoundList = string.Empty;
                m_pStudyDataAccessor.Get("StudyCompoundList", ref sStudyCompoundList);

                XmlDocument xmlDocCompoundList = new XmlDocument();
                xmlDocCompoundList.XmlResolver = null;
                xmlDocCompoundList.LoadXml(sStudyCompoundList);

                XmlNodeList xmlCompoundListNodeList = xmlDocCompoundList.SelectNodes(@"//CompoundList/Compound");

                foreach (XmlNode pRowInfo in xmlCompoundListNodeList)
                {
                    string compoundName = string.Empty;
                    string compoundGroup = string.Empty;
                    string sISTDFlag = string.Empty;
                    bool isISTD = false;

                    // CompoundName and CompoundGroup are required; if either element is absent the
                    // read throws and ReadData fails. ISTDFlag is optional.
                    compoundName = pRowInfo.SelectSingleNode("CompoundName").InnerText;
                    compoundGroup = pRowInfo.SelectSingleNode("CompoundGroup").InnerText;
                    XmlNode isIstdNode = pRowInfo.SelectSingleNode("ISTDFlag");

                    if (isIstdNode != null)
                        sISTDFlag = isIstdNode.InnerText;

                    // Compounds with an empty CompoundGroup are not attached to any batch.
                    if (!string.IsNullOrEmpty(compoundGroup))
                    {
                        if (sISTDFlag.Equals("X", System.StringComparison.OrdinalIgnoreCase)
                            || sISTDFlag.Equals("YES", System.StringComparison.OrdinalIgnoreCase)
                            || sISTDFlag.Equals("TRUE", System.StringComparison.OrdinalIgnoreCase))
                        {
                            isISTD = true;
                        }

                        // CompoundGroup lists sample groups separated by ','. The pieces are not
                        // trimmed, so they must match SampleGroup values exactly. When more than
                        // one group is listed the name gets a " - group" suffix, so X in "G1,G2"
                        // becomes "X - G1" and "X - G2".
                        string[] sampleGroups = compoundGroup.Split(',');
                        bool context = false;
                        if (sampleGroups.Length > 1)
                        {
                            context = true;
                        }
                        foreach (string sampleGroup in sampleGroups)
                        {
                            QuantBatch qb = GetQuantBatch(sampleGroup);
                            // A flagged ISTD becomes the batch's ISTDCompoundName, replacing any
                            // earlier one, and is still added to Compounds. The ADME generator
                            // filters it out by name.
                            if (isISTD)
                            {
                                if (context)
                                {
                                    qb.ISTDCompoundName = compoundName + " - " + sampleGroup;
                                }
                                else
                                {
                                    qb.ISTDCompoundName = compoundName;
                                }

                            }

                            if (qb.Compounds == null)
                            {
                                qb.Compounds = new string[1];
                                if (context)
                                {
                                    qb.Compounds[0] = compoundName + " - " + sampleGroup;
                                }
                                else
                                {
                                    qb.Compounds[0] = compoundName;
                                }
                            }
                            else if (qb.Compounds.Length > 0)
                            {
                                System.Array.Resize<string>(ref qb.Compounds, qb.Compounds.Length + 1);
                                if (context)
                                {
                                    qb.Compounds[qb.Compounds.Length - 1] = compoundName + " - " + sampleGroup;
                                }
                                else
                                {
                                    qb.Compounds[qb.Compounds.Length - 1] = compoundName;
                                }
                            }

                            // Write-back of the changed struct copy, which is required for the
                            // same reason as in PopulateQuantBatchInfo.
                            SetQuantBatch(sampleGroup, qb);
                        }
                    }
                }
            }
            catch (System.Exception exc)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(2, "QuantitationWizardPage::UpdateQuantBatchCollectionForCompounds", "Error: " + (object)exc.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(2, "QuantitationWizardPage::UpdateQuantBatchCollectionForCompounds");
            }
        }

        #endregion

        #region On Load

        ///////////////////////////////////////////////////////////////////////
        /// Function			: IAgtStudyWizardPage.ReadData
        /// Class				: QuantitationWizardPage
        /// 
        /// <summary>
        /// This method is called by the Study Wizard to validate user input on 
        /// this particular Wizard Page and move to the next page of the wizard
        /// (in most cases, it corresponds to the Next button)
        ///                      
        /// </summary>
        bool IAgtStudyWizardPage.ReadData(out string errorMessage)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(1, "QuantitationWizardPage::IAgtStudyWizardPage.ReadData");
                errorMessage = string.Empty;

                // PKwithLIMS derives levels from the ~peakcon columns and fills the level list.
                // ADME rebuilds the batch dictionary on every call. Sorting must happen before
                // WriteData numbers the levels, because a level is a position in the sorted list.
                if (m_StudyType == "PKwithLIMS")
                {
                    // Calib Level Names
                    GenerateCalibrationLevels();

                    UpdateRefDataFileByCalibLevel();
                }
                else if (m_StudyType == "ADME")
                {
                    // A new dictionary is created on each call, so repeated calls do not pile up
                    // concentrations or compounds.
                    m_QuantBatchColl = new Dictionary<string, QuantBatch>(System.StringComparer.Ordinal);
                    m_QuantBatchColl.Clear();

                    PopulateQuantBatchInfo();

                    SorQuantBatchCollectionForConcs();

                    UpdateQuantBatchCollectionForCompounds();
                }

                return true;
            }
            catch (System.Exception excep)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "QuantitationWizardPage::IAgtStudyWizardPage.ReadData", "Error: " + (object)excep.Message);
                errorMessage = excep.Message;
                return false;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(1, "QuantitationWizardPage::IAgtStudyWizardPage.ReadData");
            }
        }
        #endregion

        ///////////////////////////////////////////////////////////////////////
        /// Function			: IAgtStudyWizardPage.Release
        /// Class				: QuantitationWizardPage
        /// 
        /// <summary>
        /// This method is called by the Study Wizard when this particular
        /// Wizard Page is (or should be) released and dismissed
        ///                      
        /// </summary>
        void IAgtStudyWizardPage.Release()
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(1, "QuantitationWizardPage::IAgtStudyWizardPage.Release");
            }
            catch (System.Exception excep)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "QuantitationWizardPage::IAgtStudyWizardPage.Release", "Error: " + (object)excep.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(1, "QuantitationWizardPage::IAgtStudyWizardPage.Release");
            }
        }

        ///////////////////////////////////////////////////////////////////////
        /// Function			: IAgtStudyWizardPage.SetHelpFile
        /// Class				: QuantitationWizardPage
        /// 
        /// <summary>
        /// This method is called by the Study Wizard to set the help file path from
        /// the wizard the help file path will be unknown to the UI at runtime.
        /// 
        /// </summary>
        void IAgtStudyWizardPage.SetHelpFile(string helpFilePath)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(1, "QuantitationWizardPage::IAgtStudyWizardPage.SetHelpFile");

                // Kept for F1 handling in ProcessCmdKey; whether the file exists is checked only
                // when F1 is pressed.
                m_HelpFilePath = helpFilePath;
            }
            catch (System.Exception excep)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "QuantitationWizardPage::IAgtStudyWizardPage.SetHelpFile", "Error: " + (object)excep.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(1, "QuantitationWizardPage::IAgtStudyWizardPage.SetHelpFile");
            }
        }

        ///////////////////////////////////////////////////////////////////////
        /// Function			: IAgtStudyWizardPage.Show
        /// Class				: QuantitationWizardPage
        /// 
        /// <summary>
        /// This method is called by the Study Wizard to show this particular 
        /// Wizard Page
        ///                      
        /// </summary>
        bool IAgtStudyWizardPage.Show(out string errorMessage)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(1, "QuantitationWizardPage::IAgtStudyWizardPage.Show");
                errorMessage = string.Empty;
                // As in Hide, this call binds to Control.Show because the interface method is
                // explicit.
                this.Show();
                return true;
            }
            catch (System.Exception excep)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "QuantitationWizardPage::IAgtStudyWizardPage.Show", "Error: " + (object)excep.Message);
                errorMessage = excep.Message;
                return false;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(1, "QuantitationWizardPage::IAgtStudyWizardPage.Show");
            }
        }

        /////////////////////////////////////////////////////////////////////
        // Function			: QuantitationWizardPage.IAgtStudyWizardPage.Validate
        // Class			: QuantitationWizardPage
        // 
        // Description		: This method is called by the Study Wizard
        //                    to determine whether this particular Wizard Page
        //                    is currently filled with all the required 
        //                    parameters or not.
        //                    
        // Return Type		: bool
        // 
        // Argument(s)      : out string errorMessage
        /////////////////////////////////////////////////////////////////////
        bool IAgtStudyWizardPage.Validate(out string errorMessage)
        {
            string methodName = "QuantitationWizardPage.IAgtStudyWizardPage.Validate()";
            Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(1, methodName);

            try
            {
                errorMessage = string.Empty;

                // Only the PK study types are checked; ADME and any other type always pass.
                if (m_StudyType == "PKwithLIMS" || m_StudyType == "PKwithoutLIMS")
                {
                    ValidateRefDataFile();
                    ValidateQuantMethTemplate();

                    // The error state is read from the text-box colours that the two validators
                    // set, so both validators must run first.
                    if (IsWizardPageInErrorState())
                    {
                        throw new System.Exception(Properties.Resource.IDS_ERR_INVALID_INPUT_FIELDS);
                    }

                    // When LIMS output is requested, Bin\QuantReport.exe must exist under the
                    // quant home. A quant home that cannot be found is reported as its own error.
                    if (chkGenLIMSOutput.Checked)
                    {
                        string quantHome = string.Empty;
                        quantHome = GetQuantHome();
                        if (!string.IsNullOrEmpty(quantHome))
                        {
                            string reportPath = Path.Combine(quantHome, @"Bin\QuantReport.exe");
                            if (!File.Exists(reportPath))
                            {
                                throw new System.Exception(Properties.Resource.IDS_ERR_NO_QUANT_REPORT_INSTALLED);
                            }
                        }
                        else
                        {
                            throw new System.InvalidOperationException(Properties.Resource.IDS_ERR_QUANT_STUDYOP_ADD);
                        }
                    }
                }

                return true;
            }
            catch (System.Exception excep)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(1, methodName, excep.ToString());
                errorMessage = excep.Message;
                return false;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(1, methodName);
            }
        }

        ///////////////////////////////////////////////////////////////////////
        /// Function			: IAgtStudyWizardPage.WriteData
        /// Class				: QuantitationWizardPage
        /// 
        /// <summary>
        /// This method is called by the Study Wizard when "Back" is called.
        /// The methods is used to cache user input (if necessary) and allows
        /// the user to get back to the page without losing his input.
        ///                      
        /// </summary>
        bool IAgtStudyWizardPage.WriteData(out string errorMessage)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(1, "QuantitationWizardPage::IAgtStudyWizardPage.WriteData");
                errorMessage = string.Empty;

                // Writes level names into the sample list for PKwithLIMS and ADME using what
                // ReadData computed. Other study types change nothing.
                if (m_StudyType == "PKwithLIMS" || m_StudyType == "ADME")
                {
                    UpdateWorklistForCalibLevels();
                }

                return true;
            }
            catch (System.Exception excep)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "QuantitationWizardPage::IAgtStudyWizardPage.WriteData", "Error: " + (object)excep.Message);
                errorMessage = excep.Message;
                return false;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(1, "QuantitationWizardPage::IAgtStudyWizardPage.WriteData");
            }
        }

        ///////////////////////////////////////////////////////////////////////
        /// Function			: QuantitationWizardPage.UpdateWorklistForCalibLevels
        /// Class				: QuantitationWizardPage
        /// 
        /// <summary>
        /// This method generates and update the worklist with the Calib level
        /// Names
        ///                      
        /// </summary>
        private void UpdateWorklistForCalibLevels()
        {
            const int traceLevel = 6;
            // For worklist file
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(2, "QuantitationWizardPage::UpdateWorklistForCalibLevels");

                // Rebuilt on every call so that it matches the current sample list.
                dcLevelNameDataFile = new Dictionary<string, string>(System.StringComparer.Ordinal);
                dcLevelNameDataFile.Clear();

                string sSampleList = string.Empty;
                m_pStudyDataAccessor.Get("StudySampleList", ref sSampleList);

                XmlDocument xmlDocSampleList = new XmlDocument();
                xmlDocSampleList.XmlResolver = null;
                xmlDocSampleList.LoadXml(sSampleList);

                XmlNodeList xmlSampleListNodeList = xmlDocSampleList.SelectNodes(@"//SampleList/SampleInfo");

                foreach (XmlNode pRowInfo in xmlSampleListNodeList)
                {
                    string referenceFile = string.Empty;
                    string levelName = string.Empty;

                    // PK levels come from matching the sample's target concentrations against the
                    // __TargetCons rows. ADME levels come from the sample's position among its
                    // group's sorted concentrations.
                    if (m_StudyType == "PKwithLIMS")
                    {
                        levelName = GetLevelNameForSample(pRowInfo);
                    }
                    else if (m_StudyType == "ADME")
                    {
                        levelName = GetLevelNameForSampleFromConcentration(pRowInfo);
                    }

                    XmlNodeList pFieldList = pRowInfo.SelectNodes("Field");
                    foreach (XmlNode pField in pFieldList)
                    {
                        XmlNode pFieldName = pField.SelectSingleNode("Name");

                        // Every row's Level Name value is overwritten, so rows that are not
                        // calibration rows get an empty level. A row without a Level Name field
                        // receives none but still feeds the map.
                        if (pFieldName.InnerText.Equals("Level Name"))
                        {
                            XmlNode pLevelNameValue = pFieldName.ParentNode.SelectSingleNode("Value");
                            pLevelNameValue.InnerText = levelName;
                        }

                        if (pFieldName.InnerText.Equals("Data File"))
                        {
                            XmlNode pDataFileValue = pFieldName.ParentNode.SelectSingleNode("Value");
                            referenceFile = pDataFileValue.InnerText;
                        }
                    }

                    // The first sample of each level supplies that level's reference data file;
                    // later samples with the same level are ignored.
                    if (!string.IsNullOrEmpty(levelName) && !dcLevelNameDataFile.ContainsKey(levelName))
                    {
                        dcLevelNameDataFile.Add(levelName, referenceFile);
                    }
                }

                // The edited XML is written back as StudySampleList, so the accessor now holds the
                // level names.
                sSampleList = xmlDocSampleList.InnerXml;
                m_pStudyDataAccessor.Set("StudySampleList", sSampleList);
            }
            catch (System.Exception excep)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(traceLevel, "QuantitationWizardPage::UpdateWorklistForCalibLevels", "Error: " + excep.Message);
                // Every failure surfaces as IDS_ERR_WKL_UPDATE; the detail goes only to the trace.
                throw new System.Exception(Properties.Resource.IDS_ERR_WKL_UPDATE);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(traceLevel, "QuantitationWizardPage::UpdateWorklistForCalibLevels");
            }
        }

        /// <summary>
        /// Returns the 1-based level whose __TargetCons row equals this sample's target
        /// concentrations, or empty. Each target's field name is rebuilt from its column number
        /// (ColumnIndex 3 gives "~peakcon3"), and a value double.Parse cannot read stays 0. With
        /// rows [1,2],[5,10], a sample with A=5 and B=10 gets "2". Errors are traced and swallowed,
        /// which yields empty.
        /// </summary>
        private string GetLevelNameForSample(XmlNode nodeSampleInfo)
        {
            string levelName = string.Empty;

            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(6, "QuantitationWizardPage::GetLevelNameForSample");
                
                double[] peakConc = null;
                string[] peakConcCol = null;

                string type = string.Empty;
                string sFieldName = string.Empty;
                
                // We need all these variables as ref parameters, but in this function only a few of them are actually used.
                string sFieldGroup = string.Empty;
                string sFieldUnits = string.Empty;
                string sFieldType = string.Empty;

                Agilent.MSAcquisition.SampleInfoRW.ITallalorSampleInfoXMLStringMgr pSampleInfoRW = new Agilent.MSAcquisition.SampleInfoRW.TallalorSampleInfo();
                string sampleListXml = nodeSampleInfo.InnerXml;

                if (string.IsNullOrEmpty(sampleListXml))
                    throw new System.Exception("Sample info null");

                sampleListXml = "<SampleInfo>" + sampleListXml;
                sampleListXml = sampleListXml + "</SampleInfo>";

                pSampleInfoRW.CacheSampleInfoFromXMLString(sampleListXml);

                try
                {
                    pSampleInfoRW.GetSampleInfoField("Sample Type", out sFieldName, out type, out sFieldType, out sFieldGroup, out sFieldUnits);
                }
                catch { }

                if (!string.IsNullOrEmpty(type))
                {
                    if (type.Equals("Calibration") || type.Equals("QC"))
                    {
                        if (TargetColumns != null && TargetColumns.Length > 0)
                        {
                            peakConcCol = new string[TargetColumns.Length];
                            for (int i = 0; i < TargetColumns.Length; i++)
                            {
                                peakConcCol[i] = "~peakcon" + TargetColumns[i].ColumnIndex.ToString();
                            }
                        }

                        if (peakConcCol != null && peakConcCol.Length > 0)
                            peakConc = new double[peakConcCol.Length];

                        if (peakConcCol != null && peakConcCol.Length > 0)
                        {
                            for (int i = 0; i < peakConcCol.Length; i++)
                            {
                                // The type variable is reused here to receive each concentration
                                // value.
                                pSampleInfoRW.GetSampleInfoField(peakConcCol[i], out sFieldName, out type, out sFieldType, out sFieldGroup, out sFieldUnits);
                                try
                                {
                                    peakConc[i] = double.Parse(type);
                                }
                                catch { }
                            }
                        }
                        pSampleInfoRW = null;

                        if (peakConc != null)
                        {
                            for (int i = 0; i < __TargetCons.Length; i++)
                            {
                                bool isEqual = false;
                                isEqual = AreEqual(peakConc, __TargetCons[i]);
                                if (isEqual)
                                {
                                    levelName = (i + 1).ToString();
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        levelName = string.Empty;
                    }
                }
            }
            catch (System.Exception excep)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(6, "QuantitationWizardPage::GetLevelNameForSample", "Error: " + (object)excep.Message);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(6, "QuantitationWizardPage::GetLevelNameForSample");
            }

            return levelName;
        }

        /// <summary>
        /// ADME counterpart of GetLevelNameForSample. For a Calibration or QC row it reads
        /// SampleGroup and Concentration and asks GetLevelFromConcentration for the level. Other
        /// rows, unparsable values and any error give an empty level.
        /// </summary>
        private string GetLevelNameForSampleFromConcentration(XmlNode nodeSampleInfo)
        {
            string levelName = string.Empty;

            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(6, "QuantitationWizardPage::GetLevelNameForSampleFromConcentration");

                string sSampleType = string.Empty;
                string sFieldName = string.Empty;

                // We need all these variables as ref parameters, but in this function only a few of them are actually used.
                string sFieldGroup = string.Empty;
                string sFieldUnits = string.Empty;
                string sFieldType = string.Empty;

                Agilent.MSAcquisition.SampleInfoRW.ITallalorSampleInfoXMLStringMgr pSampleInfoRW = new Agilent.MSAcquisition.SampleInfoRW.TallalorSampleInfo();
                string sampleListXml = nodeSampleInfo.InnerXml;

                if (string.IsNullOrEmpty(sampleListXml))
                    throw new System.Exception("Sample info null");

                sampleListXml = "<SampleInfo>" + sampleListXml;
                sampleListXml = sampleListXml + "</SampleInfo>";

                pSampleInfoRW.CacheSampleInfoFromXMLString(sampleListXml);

                try
                {
                    pSampleInfoRW.GetSampleInfoField("Sample Type", out sFieldName, out sSampleType, out sFieldType, out sFieldGroup, out sFieldUnits);
                }
                catch { }

                if (sSampleType.Equals("Calibration") || sSampleType.Equals("QC"))
                {
                    string sampleGroup = string.Empty;
                    string concString = string.Empty;
                    double concValue = 0;

                    try
                    {
                        pSampleInfoRW.GetSampleInfoField("SampleGroup", out sFieldName, out sampleGroup, out sFieldType, out sFieldGroup, out sFieldUnits);
                    }
                    catch { }

                    try
                    {
                        pSampleInfoRW.GetSampleInfoField("Concentration", out sFieldName, out concString, out sFieldType, out sFieldGroup, out sFieldUnits);
                    }
                    catch { }

                    if (!string.IsNullOrEmpty(concString) && double.TryParse(concString, out concValue))
                    {
                        levelName = GetLevelFromConcentration(sampleGroup, concValue);
                    }
                }
                else
                {
                    levelName = string.Empty;
                }
            }
            catch (System.Exception excep)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(6, "QuantitationWizardPage::GetLevelNameForSampleFromConcentration", "Error: " + (object)excep.Message);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(6, "QuantitationWizardPage::GetLevelNameForSampleFromConcentration");
            }

            return levelName;
        }

        /// <summary>
        /// The level is the 1-based index of an exact match in the group's sorted distinct
        /// concentrations; for example, [1,5,10] and 5 give "2", while 7 gives empty. Calling
        /// GetQuantBatch for an unknown group adds an empty batch as a side effect.
        /// </summary>
        private string GetLevelFromConcentration(string sampleGroup, double dConcentration)
        {
            string levelName = string.Empty;

            if (m_QuantBatchColl.Count > 0)
            {
                QuantBatch qb = GetQuantBatch(sampleGroup);

                if (qb.Concentrations != null && qb.Concentrations.Length > 0)
                {
                    for (int i = 0; i < qb.Concentrations.Length; i++)
                    {
                        if (qb.Concentrations[i].Equals(dConcentration))
                        {
                            levelName = (i + 1).ToString();
                            break;
                        }
                    }
                }
            }

            return levelName;
        }

        private void btnRefDataFileBrowse_Click(object sender, System.EventArgs e)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(1, "QuantitationWizardPage::btnRefDataFileBrowse_Click");
                folderBrowserDialog.Description = Properties.Resource.IDS_STR_SELECT_REF_DATA_FILE;
                // Starts in the customer home's data folder when the box is empty or marked
                // invalid, and otherwise at the current path. The chosen folder is validated at
                // once so the colour reflects it. Errors are logged and swallowed.
                if (string.IsNullOrEmpty(txtRefDataFile.Text) || (txtRefDataFile.BackColor == Globals.ERROR_COLOR))
                {
                    folderBrowserDialog.SelectedPath = System.IO.Path.Combine(m_PicardCustomerHome, @"data\");
                }
                else
                {
                    folderBrowserDialog.SelectedPath = txtRefDataFile.Text;
                }

                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    txtRefDataFile.Text = folderBrowserDialog.SelectedPath;
                    ValidateRefDataFile();
                }
            }
            catch (System.Exception excep)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "QuantitationWizardPage::btnRefDataFileBrowse_Click", "Error: " + (object)excep.Message);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(1, "QuantitationWizardPage::btnRefDataFileBrowse_Click");
            }
        }

        private void btnQuantMethodTemplateBrowse_Click(object sender, System.EventArgs e)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(1, "QuantitationWizardPage::btnQuantMethodTemplateBrowse_Click");
                string initDir = m_PicardCustomerHome;

                openFileDialog.FileName = string.Empty;

                // Same starting rule, using the methods folder. For an existing entry the dialog
                // opens in its parent folder, so "C:\m\q.xml" opens "C:\m". The filter offers only
                // .xml files.
                if (string.IsNullOrEmpty(txtQuantMethodTemplate.Text) || (txtQuantMethodTemplate.BackColor == Globals.ERROR_COLOR))
                {
                    initDir = System.IO.Path.Combine(m_PicardCustomerHome, @"methods\");
                }
                else
                {
                    string filePath = txtQuantMethodTemplate.Text;
                    int index = filePath.LastIndexOf(@"\");
                    if (index != -1)
                    {
                        initDir = filePath.Substring(0, index);
                    }
                }

                openFileDialog.InitialDirectory = initDir;
                openFileDialog.Filter = @"Quant Methods (*.xml)|*.xml";

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    txtQuantMethodTemplate.Text = openFileDialog.FileName;
                    ValidateQuantMethTemplate();
                }
            }
            catch (System.Exception excep)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "QuantitationWizardPage::btnQuantMethodTemplateBrowse_Click", "Error: " + (object)excep.Message);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(1, "QuantitationWizardPage::btnQuantMethodTemplateBrowse_Click");
            }
        }

        private void QuantitationWizardPage_Load(object sender, System.EventArgs e)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(1, "QuantitationWizardPage::QuantitationWizardPage_Load");

                // Saved choices are loaded only once Initialize has supplied the study type or
                // creator path. GetAppFileName(true) does not create the appstore folder.
                if (!string.IsNullOrEmpty(m_StudyCreatorPath) || !string.IsNullOrEmpty(m_StudyType))
                {
                    string appfile = string.Empty;
                    appfile = GetAppFileName(true);
                    if (File.Exists(appfile))
                    {
                        LoadSettings(appfile);
                    }
                }

                // Validation runs after loading so that restored paths get the right colours.
                // Errors are logged, not rethrown.
                ValidateRefDataFile();
                ValidateQuantMethTemplate();
            }
            catch (System.Exception excep)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "QuantitationWizardPage::QuantitationWizardPage_Load", "Error: " + (object)excep.Message);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(1, "QuantitationWizardPage::QuantitationWizardPage_Load");
            }
        }

        /// Function			: QuantitationWizardPage.ValidateRefDataFile
        /// Class				: QuantitationWizardPage
        /// 
        /// Description			: This method does the Validation on Reference
        /// File path entered because this field is mandatory for PK
        ///                      
        /// Return Type			: None
        /// 
        /// Argument            : None: None
        /// </summary>
        private void ValidateRefDataFile()
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(2, "QuantitationWizardPage::ValidateRefDataFile");

                // Valid only when the folder exists and its name ends in .d or .D. The page's
                // error state is this colour: IsWizardPageInErrorState compares BackColor with
                // Globals.ERROR_COLOR, so the two must stay in step.
                if (rdbRefDataFile.Checked)
                {
                    if (!System.IO.Directory.Exists(txtRefDataFile.Text))
                    {
                        txtRefDataFile.BackColor = Globals.ERROR_COLOR;
                    }
                    else if (txtRefDataFile.Text.EndsWith(".d") || txtRefDataFile.Text.EndsWith(".D"))
                    {
                        txtRefDataFile.BackColor = System.Drawing.SystemColors.Window;
                    }
                    else
                    {
                        txtRefDataFile.BackColor = Globals.ERROR_COLOR;
                    }
                }
                else
                {
                    txtRefDataFile.BackColor = System.Drawing.SystemColors.Control;
                }
            }
            catch (System.Exception exc)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(2, "QuantitationWizardPage::ValidateRefDataFile", "Error: " + (object)exc.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(2, "QuantitationWizardPage::ValidateRefDataFile");
            }
        }

        private void ValidateQuantMethTemplate()
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(2, "QuantitationWizardPage::ValidateQuantMethTemplate");

                // Same scheme for the template: the file must exist and end in .xml or .XML. When
                // this mode is not selected, a neutral colour clears any error.
                if (rdbQuantMethodTemplate.Checked)
                {
                    if (!File.Exists(txtQuantMethodTemplate.Text))
                    {
                        txtQuantMethodTemplate.BackColor = Globals.ERROR_COLOR;
                    }
                    else if (txtQuantMethodTemplate.Text.EndsWith(".xml") || txtQuantMethodTemplate.Text.EndsWith(".XML"))
                    {
                        txtQuantMethodTemplate.BackColor = System.Drawing.SystemColors.Window;
                    }
                    else
                    {
                        txtQuantMethodTemplate.BackColor = Globals.ERROR_COLOR;
                    }
                }
                else
                {
                    txtQuantMethodTemplate.BackColor = System.Drawing.SystemColors.Control;
                }
            }
            catch (System.Exception exc)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(2, "QuantitationWizardPage::ValidateQuantMethTemplate", "Error: " + (object)exc.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(2, "QuantitationWizardPage::ValidateQuantMethTemplate");
            }
        }

        /// Function			: QuantitationWizardPage.Init
        /// Class				: QuantitationWizardPage
        /// 
        /// Description			: This method initializes class members,
        ///                       reads the picard customer home path and
        ///                       the study creator path and study type
        ///                      
        /// Return Type			: None
        /// 
        /// Argument            : None
        /// <summary>
        private void Init()
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(2, "QuantitationWizardPage::Init");
                // Gets the customer home path that the browse dialogs start from, then releases
                // the COM object straight away.
                AGTPICSYSSERVICESLib.IUtility pUtility = new AGTPICSYSSERVICESLib.UtilityClass();
                m_PicardCustomerHome = pUtility.GetPicardCustomerHome();
                if (pUtility != null)
                {
                    if (System.Runtime.InteropServices.Marshal.IsComObject(pUtility)) System.Runtime.InteropServices.Marshal.ReleaseComObject(pUtility);
                    pUtility = null;
                }

                string sStudyInfoXml = string.Empty;

                // The creator path and study type decide where scripts and templates come from,
                // the appstore file name, and the branch taken by ReadData, WriteData, Validate
                // and Output.
                m_pStudyDataAccessor.Get("StudyInfo", ref sStudyInfoXml);

                AgtStudyInfoRW.IAgtStudyInfoRW pStudyInfoRW = new AgtStudyInfoRW.AgtStudyInfoRW();
                pStudyInfoRW.LoadStudyXML(sStudyInfoXml);

                pStudyInfoRW.GetStudyInfoField("StudyCreatorPath", out m_StudyCreatorPath);
                pStudyInfoRW.GetStudyInfoField("StudyType", out m_StudyType);

                pStudyInfoRW = null;

                // Resets the page to reference-data-file mode; LoadSettings may later restore a
                // different choice.
                rdbRefDataFile.Checked = true;
                rdbQuantMethodTemplate.Checked = false;
                rdbRefFilebyCalibLevel.Checked = false;
                cboCalibLevels.Enabled = false;
            }
            catch (System.Exception exc)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(2, "QuantitationWizardPage::Init", "Error: " + (object)exc.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(2, "QuantitationWizardPage::Init");
            }
        }

        private bool IsWizardPageInErrorState()
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(2, "QuantitationWizardPage::IsWizardPageInErrorState");
                bool retVal = false;

                // Only the field of the selected mode counts, and the level-list mode never
                // reports an error here.
                if (rdbRefDataFile.Checked && (txtRefDataFile.BackColor == Globals.ERROR_COLOR))
                {
                    retVal = true;
                }

                if (rdbQuantMethodTemplate.Checked && (txtQuantMethodTemplate.BackColor == Globals.ERROR_COLOR))
                {
                    retVal = true;
                }

                return retVal;
            }
            catch (System.Exception exc)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(2, "QuantitationWizardPage::IsWizardPageInErrorState", "Error: " + (object)exc.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(2, "QuantitationWizardPage::IsWizardPageInErrorState");
            }
        }

        private void LoadSettings(string appstorefilename)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(2, "QuantitationWizardPage::LoadSettings");

                XmlDocument appstorexmldoc = null;
                appstorexmldoc = new XmlDocument();
                appstorexmldoc.XmlResolver = null;
                appstorexmldoc.Load(appstorefilename);
                // Reads every Field element's Name and Value and ignores names it does not know.
                // GenerateLIMSOutput goes through Convert.ToBoolean, so any text other than True
                // or False (in any case) throws, is rethrown, and stops the remaining fields from
                // being applied.
                XmlNodeList oNodeList = appstorexmldoc.SelectNodes("//Field");
                foreach (XmlNode oNode in oNodeList)
                {
                    XmlNode oNode_Child_Name = oNode.SelectSingleNode("Name");
                    XmlNode oNode_Child_Value = oNode.SelectSingleNode("Value");
                    switch (oNode_Child_Name.InnerText)
                    {
                        case "ReferenceDataFile":
                            txtRefDataFile.Text = oNode_Child_Value.InnerText;
                            break;

                        case "QuantMethodTemplate":
                            txtQuantMethodTemplate.Text = oNode_Child_Value.InnerText;
                            break;

                        case "CheckedQuantMethodGeneration":
                            // Matched without regard to case. Checking one radio button unchecks
                            // its siblings in the group box and fires their CheckedChanged
                            // handlers.
                            if (oNode_Child_Value.InnerText.Equals("ReferenceDataFile", System.StringComparison.InvariantCultureIgnoreCase))
                            {
                                rdbRefDataFile.Checked = true;
                            }
                            else if (oNode_Child_Value.InnerText.Equals("QuantMethodTemplate", System.StringComparison.InvariantCultureIgnoreCase))
                            {
                                rdbQuantMethodTemplate.Checked = true;
                            }
                            else if (oNode_Child_Value.InnerText.Equals("ReferenceDataFilebyCalibrationLevel", System.StringComparison.InvariantCultureIgnoreCase))
                            {
                                rdbRefFilebyCalibLevel.Checked = true;
                            }
                            break;

                        case "GenerateLIMSOutput":
                            chkGenLIMSOutput.Checked = System.Convert.ToBoolean(oNode_Child_Value.InnerText);
                            break;
                    }
                }
                appstorexmldoc = null;
            }
            catch (System.Exception e)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(2, "QuantitionWizardPage::LoadSettings", "Error: " + e.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(2, "QuantitionWizardPage::LoadSettings");
            }
        }

        /// <summary>
        /// The path is &lt;StudyCreatorPath&gt;\appstore\&lt;StudyType&gt;_&lt;Name&gt;.xml, for
        /// example "PKwithLIMS_QuantitationWizardPage.xml" with the designer's Name. With
        /// isSavedFile false the folder is created if needed. An empty string is returned when both
        /// path and type are empty, or after a logged error.
        /// </summary>
        private string GetAppFileName(bool isSavedFile)
        {
            string appFile = string.Empty;
            string fileName = string.Empty;
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(2, "QuantitionWizardPage::GetAppFileName");

                if (!string.IsNullOrEmpty(m_StudyCreatorPath) || !string.IsNullOrEmpty(m_StudyType))
                {
                    appFile = System.IO.Path.Combine(m_StudyCreatorPath, @"appstore\");
                    if ((!isSavedFile) && (!System.IO.Directory.Exists(appFile)))
                    {
                        System.IO.Directory.CreateDirectory(appFile);
                    }

                    fileName = m_StudyType + "_" + this.Name;
                    fileName = fileName + ".xml";

                    appFile = Path.Combine(appFile, fileName);
                }
            }
            catch (System.Exception e)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(2, "QuantitionWizardPage::GetAppFileName", "Error: " + e.Message);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(2, "QuantitionWizardPage::GetAppFileName");
            }
            return appFile;
        }

        private void SaveAppFile()
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(2, "QuantitionWizardPage::SaveAppFile");
                string AppFileName = string.Empty;
                AppFileName = GetAppFileName(false);
                if (!string.IsNullOrEmpty(AppFileName))
                {
                    // An existing file is loaded and only the Field values already in it are
                    // updated; otherwise a new file with all four fields is built.
                    if (File.Exists(AppFileName))
                    {
                        SaveAppFileSettings(AppFileName, true);
                    }
                    else
                    {
                        SaveAppFileSettings(AppFileName, false);
                    }
                }
                else
                {
                    return;
                }
            }
            catch (System.Exception e)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(2, "QuantitionWizardPage::SaveAppFile", "Error: " + e.Message);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(2, "QuantitionWizardPage::SaveAppFile");
            }
        }

        private void SaveAppFileSettings(string settingsXMLOrFile, bool bToFile)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(3, "QuantitionWizardPage::SaveAppFileSettings");
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.XmlResolver = null;
                if (!bToFile)
                {
                    // A new document gets the four Field elements with empty values, and
                    // SaveAppNodeValue then fills them from the controls.
                    xmldoc.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\"?><QuantitationWizardInputParameter></QuantitationWizardInputParameter>");
                    SaveAppNode(xmldoc, "ReferenceDataFile");
                    SaveAppNode(xmldoc, "QuantMethodTemplate");
                    SaveAppNode(xmldoc, "CheckedQuantMethodGeneration");
                    SaveAppNode(xmldoc, "GenerateLIMSOutput");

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
            catch (System.Exception e)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(3, "QuantitionWizardPage::SaveAppFileSettings", "Error: " + e.Message);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(3, "QuantitionWizardPage::SaveAppFileSettings");
            }
        }

        private void SaveAppNode(XmlDocument xmldoc, string nodename)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(4, "QuantitionWizardPage::SaveAppNode");
                // Appends <Field><Name>nodename</Name><Value/></Field> to the document's root
                // element.
                XmlNode nodefield = xmldoc.CreateElement("Field");
                XmlNode nodefieldname = xmldoc.CreateElement("Name");
                XmlNode nodefieldvalue = xmldoc.CreateElement("Value");

                XmlText textNodename = xmldoc.CreateTextNode(nodename);
                nodefieldname.AppendChild(textNodename);
                XmlText textNodefieldvalue = xmldoc.CreateTextNode(string.Empty);
                nodefieldvalue.AppendChild(textNodefieldvalue);

                nodefield.AppendChild(nodefieldname);
                nodefield.AppendChild(nodefieldvalue);

                xmldoc.DocumentElement.AppendChild(nodefield);
            }
            catch (System.Exception e)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(4, "QuantitionWizardPage::SaveAppNode", "Error: " + e.Message);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(4, "QuantitionWizardPage::SaveAppNode");
            }
        }

        private void SaveAppNodeValue(XmlDocument xmldoc)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(4, "QuantitionWizardPage::SaveAppNodeValue");
                XmlNodeList Node_list = xmldoc.SelectNodes("//Field");
                foreach (XmlNode Node in Node_list)
                {
                    XmlNode Node_Name = Node.SelectSingleNode("Name");
                    XmlNode Node_Value = Node.SelectSingleNode("Value");
                    // The names must match the cases in LoadSettings. The radio choice is stored
                    // by mode name and the check box as "True" or "False".
                    switch (Node_Name.InnerText)
                    {
                        case "ReferenceDataFile":
                            Node_Value.InnerText = txtRefDataFile.Text;
                            break;

                        case "QuantMethodTemplate":
                            Node_Value.InnerText = txtQuantMethodTemplate.Text;
                            break;

                        case "CheckedQuantMethodGeneration":
                            if (rdbRefDataFile.Checked)
                            {
                                Node_Value.InnerText = "ReferenceDataFile";
                            }
                            else if (rdbQuantMethodTemplate.Checked)
                            {
                                Node_Value.InnerText = "QuantMethodTemplate";
                            }
                            else if (rdbRefFilebyCalibLevel.Checked)
                            {
                                Node_Value.InnerText = "ReferenceDataFilebyCalibrationLevel";
                            }
                            break;

                        case "GenerateLIMSOutput":
                            Node_Value.InnerText = chkGenLIMSOutput.Checked.ToString();
                            break;
                    }
                }
            }
            catch (System.Exception e)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(4, "QuantitionWizardPage::SaveAppFileSettings", "Error: " + e.Message);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(4, "QuantitionWizardPage::SaveAppFileSettings");
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(1, "QuantitionWizardPage::ProcessCmdKey");
                // F1 opens the help file at a fixed topic id; returning true marks the key as
                // handled so it goes no further. If the help file does not exist, a message is
                // shown instead. Other keys go to the base class.
                if (keyData == Keys.F1)
                {
                    string dwKeyWordId = string.Empty;

                    if (!System.IO.File.Exists(m_HelpFilePath))
                    {
                        MessageBox.Show(Properties.Resource.IDS_ERR_HELP_NOT_INSTALLED, this.Name);
                        return true;
                    }

                    dwKeyWordId = (57113).ToString();
                    Help.ShowHelp(this, m_HelpFilePath, HelpNavigator.TopicId, dwKeyWordId);
                    return true;
                }
            }
            catch (System.Exception e)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "QuantitionWizardPage::ProcessCmdKey", "Error: " + e.Message);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(1, "QuantitionWizardPage::ProcessCmdKey");
            }
            // Also reached after a traced exception during F1 handling.
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #region Event Handler

        /// <summary>
        /// This method handles the Property changed event of rdbRefDataFile radio button and the following operation will happen:
        /// 1. Reference Data file path textbox will be enabled and browse button will be visible respectively.
        /// 2. If false, Reference Data file path textbox will be disabled and browse button will hidden respectively.
        /// </summary>        
        private void rdbRefDataFile_CheckedChanged(object sender, System.EventArgs e)
        {
            // Enables the path box and browse button together with the mode and validates the
            // path. Unchecking disables them and gives the box a neutral background.
            if (rdbRefDataFile.Checked)
            {
                txtRefDataFile.Enabled = true;
                txtRefDataFile.BackColor = System.Drawing.SystemColors.Window;
                btnRefDataFileBrowse.Enabled = true;

                ValidateRefDataFile();
            }
            else
            {
                txtRefDataFile.Enabled = false;
                txtRefDataFile.BackColor = System.Drawing.SystemColors.ButtonFace;
                btnRefDataFileBrowse.Enabled = false;
            }
        }

        /// <summary>
        /// This method handles the Property changed event of rdbQuantMethodTemplate radio button and the following operation will happen:
        /// 1. Quant Method Template file path textbox will be enabled and browse button will be visible respectively.
        /// 2. If false, Quant Method Template file path textbox will be disabled and browse button will hidden respectively.
        /// </summary>        
        private void rdbQuantMethodTemplate_CheckedChanged(object sender, System.EventArgs e)
        {
            if (rdbQuantMethodTemplate.Checked)
            {
                txtQuantMethodTemplate.Enabled = true;
                txtQuantMethodTemplate.BackColor = System.Drawing.SystemColors.Window;
                btnQuantMethodTemplateBrowse.Enabled = true;

                ValidateQuantMethTemplate();
            }
            else
            {
                txtQuantMethodTemplate.Enabled = false;
                txtQuantMethodTemplate.BackColor = System.Drawing.SystemColors.ButtonFace;
                btnQuantMethodTemplateBrowse.Enabled = false;
            }
        }

        /// <summary>
        /// This method handles the Property changed event of rdbRefFilebyCalibLevel radio button:
        /// 1. If checked, the calibration level list will be enabled.
        /// 2. If false, the calibration level list will be disabled.
        /// </summary>        
        private void rdbRefFilebyCalibLevel_CheckedChanged(object sender, System.EventArgs e)
        {
            // The level list is usable only in the level-based mode; its contents come from
            // UpdateRefDataFileByCalibLevel.
            if (rdbRefFilebyCalibLevel.Checked)
            {
                cboCalibLevels.Enabled = true;
            }
            else
            {
                cboCalibLevels.Enabled = false;
            }
        }

        #endregion

        #region Misc Functions

        void DeleteDirectory(System.IO.FileSystemInfo fileSystemObject)
        {
            try
            {
                // Attributes are reset to Normal before deleting so read-only entries can be
                // removed. Directories are emptied depth-first, because Delete on a directory that
                // still has entries throws.
                fileSystemObject.Attributes = FileAttributes.Normal;

                System.IO.DirectoryInfo directoryInfo = fileSystemObject as System.IO.DirectoryInfo;

                if (directoryInfo != null)
                {
                    var subfilesystemEntries = directoryInfo.GetFileSystemInfos();
                    foreach (var childInfo in subfilesystemEntries)
                    {
                        DeleteDirectory(childInfo);
                    }
                }

                fileSystemObject.Delete();
                // Refresh reloads the cached state so that Exists reflects the delete. While the
                // object is still reported, the loop sleeps in 100 ms steps, at most
                // REG_RESOURCE_REQUIREMENTS_LIST (10) times.
                fileSystemObject.Refresh();
                
                int i = 0;
                while (fileSystemObject.Exists)
                {
                    System.Threading.Thread.Sleep(100);
                    i++;
                    if (i >= REG_RESOURCE_REQUIREMENTS_LIST)
                        break;
                }
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        void CopyFolder(string sourcePath, string destPath)
        {
            try
            {
                // Recursively copies the files and then the subfolders, overwriting files that
                // already exist. CreateDirectory does nothing if the folder is already there.
                System.IO.Directory.CreateDirectory(destPath);
                string[] files = System.IO.Directory.GetFiles(sourcePath);

                foreach (string file in files)
                {
                    // Takes the name after the last separator, so "C:\src\a.txt" gives "a.txt". A
                    // path with no separator is used whole.
                    int lastSlash = file.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
                    if (lastSlash < 0)
                    { 
                        lastSlash = 0;
                    }
                    else
                    { 
                        lastSlash++;
                    }

                    string name = file.Substring(lastSlash);
                    string dest = Path.Combine(destPath, name);
                    System.IO.File.Copy(file, dest, true);
                }

                string[] folders = System.IO.Directory.GetDirectories(sourcePath);

                foreach (string folder in folders)
                {
                    int lastSlash = folder.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
                    if (lastSlash < 0)
                    { 
                        lastSlash = 0;
                    }
                    else
                    { 
                        lastSlash++;
                    }

                    string name = folder.Substring(lastSlash);
                    string dest = Path.Combine(destPath, name);
                    CopyFolder(folder, dest);
                }
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        private string GetQuantHome()
        {
            string METHODNAME = "QuantitationWizardPage.GetQuantHome";
            Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(5, METHODNAME);
            IAgtVoySystemHelper pVoySystemHelper = null;
            string quantHome = string.Empty;
            try
            {
                // Asks the PelriBex helper for the quant installation folder. Callers treat an
                // empty result as not installed; exceptions are traced and rethrown.
                pVoySystemHelper = new Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex();
                quantHome = pVoySystemHelper.GetQuantHome();
                return quantHome;
            }
            catch (System.Exception e)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(5, METHODNAME, e);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(5, METHODNAME);
            }
        }

        // Function			: QuantitationWizardPage.RegQueryValue
        // Class			: QuantitationWizardPage
        // Description		: This method provides a bridge to the Windows Registry
        // Return Type		: Object
        // Argument1        : IntPtr key      (In)  - This argument receives a handle to an open registry key
        // Argument2        : string value    (In)  - This argument receives the name of the subkey something similar to the object key
        public void LaunchAuditTrailViewer(string bstrObjectPath)
        {
        }

        private object RegQueryValue(System.IntPtr key, string value)
        {
            const string METHODNAME = "QuantitationWizardPage.RegQueryValue()";

            Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(3, METHODNAME);

            try
            {
                // Passes null as the default, so a value that is not found comes back as null,
                // which ReadValueFromRegistry treats as absent.
                return RegQueryValue(key, value, null);
            }
            catch (System.Exception excep)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(3, METHODNAME, excep.ToString());
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(3, METHODNAME);
            }
        }

        // Function			: QuantitationWizardPage.RegQueryValue
        // Class			: QuantitationWizardPage
        // Description		: This method provides a bridge to the Windows Registry
        // Return Type		: Object
        // Argument1        : IntPtr key      (In)  - This argument receives a handle to an open registry key
        // Argument2        : string value    (In)  - This argument receives the name of the subkey something similar to the object key
        // Argument3        : object default  (In)  - This argument receives the object (interface)
        private object RegQueryValue(System.IntPtr key, string value, object defaultValue)
        {
            const string METHODNAME = "QuantitationWizardPage.RegQueryValue()";

            Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(3, METHODNAME);
            try
            {
                int result;
                int type, count, newCount;
                byte[] data;
                // Starts with a 65000-byte buffer and doubles it, resetting newCount, while the
                // call returns 234 (ERROR_MORE_DATA). On success, newCount holds the byte count of
                // the data.
                count = newCount = 65000;
                data = new byte[count];
                while ((result = RegQueryValueEx(key,
                    value, System.IntPtr.Zero, out type, data, ref newCount))
                    == 234)
                {
                    // Too small - double the size
                    count *= 2;
                    newCount = count;
                    data = new byte[count];
                }
                // 2 is ERROR_FILE_NOT_FOUND, meaning the value does not exist. Any other non-zero
                // code becomes a Win32Exception.
                if (result == 2)
                {
                    // Not found => default 
                    return defaultValue;
                }
                else if (result != 0)
                {
                    throw new System.ComponentModel.Win32Exception(result);
                }

                switch (type)
                {
                    case REG_NONE:
                    case REG_BINARY:
                        return data;
                    case REG_DWORD:
                        // Little-endian DWORD: the bytes 10 27 00 00 (hex) give 10000.
                        return data[0] | (data[1] << 8) | (data[2] << 16) | (data[3] << 24);
                    case REG_DWORD_BIG_ENDIAN:
                        // The big-endian variant reads the same four bytes in reverse order.
                        return data[3] | (data[2] << 8) | (data[1] << 16) | (data[0] << 24);
                    case REG_QWORD:
                        {
                            // The low four bytes form the low half. Casting to uint makes it
                            // zero-extend when it is ORed with the shifted high half, so no sign
                            // bits leak into the upper 32 bits.
                            uint low = (uint)(data[0] | (data[1] << 8) | (data[2] << 16) | (data[3] << 24));
                            uint high = (uint)(data[4] | (data[5] << 8) | (data[6] << 16) | (data[7] << 24));
                            return (((long)high) << 32) | low;
                        }
                    case REG_SZ:
                        // Strings are UTF-16, two bytes per character, and trailing NULs are
                        // trimmed. REG_EXPAND_SZ values additionally have their environment
                        // variables expanded.
                        return System.Text.Encoding.Unicode.GetString(data, 0, newCount).Trim('\0');
                    case REG_EXPAND_SZ:
                        return System.Environment.ExpandEnvironmentVariables(System.Text.Encoding.Unicode.GetString(data, 0, newCount));
                    case REG_MULTI_SZ:
                        List<string> strings = new List<string>();
                        // Splits the null-separated list until it reaches an empty entry, so
                        // "a\0bc\0\0" gives ["a","bc"].
                        string all = System.Text.Encoding.Unicode.GetString(data, 0, newCount);
                        int cur = 0;

                        int end = all.IndexOf('\0', cur);
                        while (end > cur)
                        {
                            strings.Add(all.Substring(cur, end - cur));
                            cur = end + 1;
                            end = all.IndexOf('\0', cur);
                        }
                        return strings.ToArray();
                    default:
                        // Any other value type, such as REG_LINK, is rejected.
                        throw new System.NotSupportedException();
                }
            }
            catch (System.Exception excep)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(3, METHODNAME, excep.ToString());
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(3, METHODNAME);
            }
        }

        /// Function			: QuantitationWizardPage.ReadValueFromRegistry
        /// Class				: QuantitationWizardPage
        /// 
        /// Description			: This method read value from the registry by 
        ///                       opening the registry.
        /// Return Type			: string
        /// 
        /// Argument(s)         : string keyPath, string value
        /// Argument1           : This argument receives keypath
        /// Argument2           : This argument receives name of the key
        private string ReadValueFromRegistry(string keyPath, string value)
        {
            // Tries the 32-bit registry view first and falls back to the 64-bit view only when the
            // value was not found. If neither view has it, IDS_ERR_QUANT_STUDYOP_ADD is thrown.
            // The result comes back through ToString, so a DWORD arrives as decimal text.
            const string METHODNAME = "QuantitationWizardPage.ReadValueFromRegistry()";
            System.IntPtr userKey;
            object objValue = null;

            try
            {
                // First open it in the 32-bit view.
                if (OpenRegistryByWindowsAPIFor32(keyPath, out userKey) == 0)
                {
                    objValue = RegQueryValue(userKey, value);
                    RegCloseKey(userKey);
                }

                if (objValue == null)
                {
                    // Now try the 64-bit view
                    if (OpenRegistryByWindowsAPIFor64(keyPath, out userKey) == 0)
                    {
                        objValue = RegQueryValue(userKey, value);
                        RegCloseKey(userKey);
                    }

                    if (objValue == null)
                    {
                        Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceError(5, METHODNAME, Properties.Resource.IDS_ERR_QUANT_STUDYOP_ADD);
                        throw new System.InvalidOperationException(Properties.Resource.IDS_ERR_QUANT_STUDYOP_ADD);
                    }
                }

                return objValue.ToString();
            }
            catch (System.Exception excep)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(3, METHODNAME, excep.ToString());
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(3, METHODNAME);
            }
        }

        /// Function			: QuantitationWizardPage.OpenRegistryByWindowsAPIFor32
        /// Class				: QuantitationWizardPage
        /// 
        /// Description			: This method opens the 32-bit view of
        /// the registry directly by using Windows API.
        /// Return Type			: int
        /// 
        /// Argument(s)         : string keyPath
        /// Argument1           : This argument receives the key path of the 
        ///                       registry.
        private int OpenRegistryByWindowsAPIFor32(string keyPath, out System.IntPtr key)
        {
            const string METHODNAME = "QuantitationWizardPage.OpenRegistryByWindowsAPIFor32()";
            Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(3, METHODNAME);
            try
            {
                // Opens the key under HKEY_LOCAL_MACHINE for reading in the 32-bit view. Any error
                // code is collapsed to 1, and the caller treats anything non-zero as not opened.
                int result = RegOpenKeyEx(HKEY_LOCAL_MACHINE, keyPath, 0, KEY_READ | KEY_QUERY_VALUE | KEY_WOW64_32KEY, out key);
                if (result == 0)
                {
                    return result;
                }

                return 1;
            }
            catch (System.Exception excep)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(3, METHODNAME, excep.ToString());
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(3, METHODNAME);
            }
        }

        /// Function			: QuantitationWizardPage.OpenRegistryByWindowsAPIFor64
        /// Class				: QuantitationWizardPage
        /// 
        /// Description			: This method opens the 64-bit view of
        /// the registry directly by using Windows API.
        /// Return Type			: int
        /// 
        /// Argument(s)         : string keyPath
        /// Argument1           : This argument receives the key path of the 
        ///                       registry.
        private int OpenRegistryByWindowsAPIFor64(string keyPath, out System.IntPtr key)
        {
            const string METHODNAME = "QuantitationWizardPage.OpenRegistryByWindowsAPIFor64()";
            Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(3, METHODNAME);
            try
            {
                // Same as the 32-bit helper, but KEY_WOW64_64KEY selects the 64-bit view.
                int result = RegOpenKeyEx(HKEY_LOCAL_MACHINE, keyPath, 0, KEY_READ | KEY_QUERY_VALUE | KEY_WOW64_64KEY, out key);
                if (result == 0)
                {
                    return result;
                }

                return 1;
            }
            catch (System.Exception excep)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(3, METHODNAME, excep.ToString());
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(3, METHODNAME);
            }
        }

        #endregion

        #region IAgtPicComplianceSupport Members

        public void SetComplianceObjects(ref object pCompliance, ref object pSecurity)
        {
            try
            {
                // The as casts leave the fields null for objects of other types, and Initialize
                // then skips reading the user name or the password.
                m_Compliance = pCompliance as Agilent.MSAcquisition.Compliance.ITallalorCompliance;
                m_Security = pSecurity as Agilent.MSAcquisition.Compliance.ITallalorSecurity;
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            // Standard designer disposal pattern: the components container is released only on
            // explicit disposal.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The reference-data-file radio and the LIMS-output box start checked,
        /// and both path boxes start disabled. CheckedChanged handlers are attached after Checked
        /// is set, so they do not run during construction.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbResult = new System.Windows.Forms.GroupBox();
            this.chkGenLIMSOutput = new System.Windows.Forms.CheckBox();
            this.gbQuantMethodGeneration = new System.Windows.Forms.GroupBox();
            this.cboCalibLevels = new System.Windows.Forms.ComboBox();
            this.btnQuantMethodTemplateBrowse = new System.Windows.Forms.Button();
            this.btnRefDataFileBrowse = new System.Windows.Forms.Button();
            this.txtQuantMethodTemplate = new System.Windows.Forms.TextBox();
            this.txtRefDataFile = new System.Windows.Forms.TextBox();
            this.rdbRefFilebyCalibLevel = new System.Windows.Forms.RadioButton();
            this.rdbQuantMethodTemplate = new System.Windows.Forms.RadioButton();
            this.rdbRefDataFile = new System.Windows.Forms.RadioButton();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.gbResult.SuspendLayout();
            this.gbQuantMethodGeneration.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbResult
            // 
            this.gbResult.Controls.Add(this.chkGenLIMSOutput);
            this.gbResult.Location = new System.Drawing.Point(69, 201);
            this.gbResult.Name = "gbResult";
            this.gbResult.Size = new System.Drawing.Size(457, 63);
            this.gbResult.TabIndex = 3;
            this.gbResult.TabStop = false;
            this.gbResult.Text = "Result";
            // 
            // chkGenLIMSOutput
            // 
            this.chkGenLIMSOutput.AutoSize = true;
            this.chkGenLIMSOutput.Checked = true;
            this.chkGenLIMSOutput.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkGenLIMSOutput.Location = new System.Drawing.Point(65, 29);
            this.chkGenLIMSOutput.Name = "chkGenLIMSOutput";
            this.chkGenLIMSOutput.Size = new System.Drawing.Size(133, 17);
            this.chkGenLIMSOutput.TabIndex = 2;
            this.chkGenLIMSOutput.Text = "Generate LIMS Output";
            this.chkGenLIMSOutput.UseVisualStyleBackColor = true;
            // 
            // gbQuantMethodGeneration
            // 
            this.gbQuantMethodGeneration.Controls.Add(this.cboCalibLevels);
            this.gbQuantMethodGeneration.Controls.Add(this.btnQuantMethodTemplateBrowse);
            this.gbQuantMethodGeneration.Controls.Add(this.btnRefDataFileBrowse);
            this.gbQuantMethodGeneration.Controls.Add(this.txtQuantMethodTemplate);
            this.gbQuantMethodGeneration.Controls.Add(this.txtRefDataFile);
            this.gbQuantMethodGeneration.Controls.Add(this.rdbRefFilebyCalibLevel);
            this.gbQuantMethodGeneration.Controls.Add(this.rdbQuantMethodTemplate);
            this.gbQuantMethodGeneration.Controls.Add(this.rdbRefDataFile);
            this.gbQuantMethodGeneration.Location = new System.Drawing.Point(69, 37);
            this.gbQuantMethodGeneration.Name = "gbQuantMethodGeneration";
            this.gbQuantMethodGeneration.Size = new System.Drawing.Size(457, 135);
            this.gbQuantMethodGeneration.TabIndex = 2;
            this.gbQuantMethodGeneration.TabStop = false;
            this.gbQuantMethodGeneration.Text = "Quant Method Generation";
            // 
            // cboCalibLevels
            // 
            this.cboCalibLevels.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCalibLevels.FormattingEnabled = true;
            this.cboCalibLevels.Location = new System.Drawing.Point(65, 101);
            this.cboCalibLevels.Name = "cboCalibLevels";
            this.cboCalibLevels.Size = new System.Drawing.Size(356, 21);
            this.cboCalibLevels.TabIndex = 2;
            // 
            // btnQuantMethodTemplateBrowse
            // 
            this.btnQuantMethodTemplateBrowse.Location = new System.Drawing.Point(427, 48);
            this.btnQuantMethodTemplateBrowse.Name = "btnQuantMethodTemplateBrowse";
            this.btnQuantMethodTemplateBrowse.Size = new System.Drawing.Size(24, 23);
            this.btnQuantMethodTemplateBrowse.TabIndex = 5;
            this.btnQuantMethodTemplateBrowse.Text = "...";
            this.btnQuantMethodTemplateBrowse.UseVisualStyleBackColor = true;
            this.btnQuantMethodTemplateBrowse.Click += new System.EventHandler(this.btnQuantMethodTemplateBrowse_Click);
            // 
            // btnRefDataFileBrowse
            // 
            this.btnRefDataFileBrowse.Location = new System.Drawing.Point(427, 19);
            this.btnRefDataFileBrowse.Name = "btnRefDataFileBrowse";
            this.btnRefDataFileBrowse.Size = new System.Drawing.Size(24, 23);
            this.btnRefDataFileBrowse.TabIndex = 1;
            this.btnRefDataFileBrowse.Text = "...";
            this.btnRefDataFileBrowse.UseVisualStyleBackColor = true;
            this.btnRefDataFileBrowse.Click += new System.EventHandler(this.btnRefDataFileBrowse_Click);
            // 
            // txtQuantMethodTemplate
            // 
            this.txtQuantMethodTemplate.Enabled = false;
            this.txtQuantMethodTemplate.Location = new System.Drawing.Point(172, 48);
            this.txtQuantMethodTemplate.Name = "txtQuantMethodTemplate";
            this.txtQuantMethodTemplate.Size = new System.Drawing.Size(249, 20);
            this.txtQuantMethodTemplate.TabIndex = 4;
            // 
            // txtRefDataFile
            // 
            this.txtRefDataFile.Enabled = false;
            this.txtRefDataFile.Location = new System.Drawing.Point(172, 19);
            this.txtRefDataFile.Name = "txtRefDataFile";
            this.txtRefDataFile.Size = new System.Drawing.Size(249, 20);
            this.txtRefDataFile.TabIndex = 1;
            // 
            // rdbRefFilebyCalibLevel
            // 
            this.rdbRefFilebyCalibLevel.AutoSize = true;
            this.rdbRefFilebyCalibLevel.Location = new System.Drawing.Point(26, 78);
            this.rdbRefFilebyCalibLevel.Name = "rdbRefFilebyCalibLevel";
            this.rdbRefFilebyCalibLevel.Size = new System.Drawing.Size(215, 17);
            this.rdbRefFilebyCalibLevel.TabIndex = 3;
            this.rdbRefFilebyCalibLevel.Text = "Reference Data File by Calibration Level";
            this.rdbRefFilebyCalibLevel.UseVisualStyleBackColor = true;
            this.rdbRefFilebyCalibLevel.CheckedChanged += new System.EventHandler(this.rdbRefFilebyCalibLevel_CheckedChanged);
            // 
            // rdbQuantMethodTemplate
            // 
            this.rdbQuantMethodTemplate.AutoSize = true;
            this.rdbQuantMethodTemplate.Location = new System.Drawing.Point(26, 48);
            this.rdbQuantMethodTemplate.Name = "rdbQuantMethodTemplate";
            this.rdbQuantMethodTemplate.Size = new System.Drawing.Size(140, 17);
            this.rdbQuantMethodTemplate.TabIndex = 2;
            this.rdbQuantMethodTemplate.Text = "Preliminary Quant Method";
            this.rdbQuantMethodTemplate.UseVisualStyleBackColor = true;
            this.rdbQuantMethodTemplate.CheckedChanged += new System.EventHandler(this.rdbQuantMethodTemplate_CheckedChanged);
            // 
            // rdbRefDataFile
            // 
            this.rdbRefDataFile.AutoSize = true;
            this.rdbRefDataFile.Checked = true;
            this.rdbRefDataFile.Location = new System.Drawing.Point(26, 19);
            this.rdbRefDataFile.Name = "rdbRefDataFile";
            this.rdbRefDataFile.Size = new System.Drawing.Size(120, 17);
            this.rdbRefDataFile.TabIndex = 1;
            this.rdbRefDataFile.TabStop = true;
            this.rdbRefDataFile.Text = "Reference Data File";
            this.rdbRefDataFile.UseVisualStyleBackColor = true;
            this.rdbRefDataFile.CheckedChanged += new System.EventHandler(this.rdbRefDataFile_CheckedChanged);
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = "openFileDialog1";
            // 
            // QuantitationWizardPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbResult);
            this.Controls.Add(this.gbQuantMethodGeneration);
            this.Name = "QuantitationWizardPage";
            this.Size = new System.Drawing.Size(594, 368);
            this.Load += new System.EventHandler(this.QuantitationWizardPage_Load);
            this.gbResult.ResumeLayout(false);
            this.gbResult.PerformLayout();
            this.gbQuantMethodGeneration.ResumeLayout(false);
            this.gbQuantMethodGeneration.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        #region Native Methods

        // Registry Usage descriptors (Code That is not compulsory but used for the reference of the Registry Call)
        public const int KEY_READ = 0x20019;
        public const int KEY_WRITE = 0x20006;
        public const int KEY_QUERY_VALUE = 0x1;
        public const int KEY_SET_VALUE = 0x2;
        /// <summary>
        /// The WOW64 flags choose the 32-bit or 64-bit registry view regardless of the process's
        /// own bitness.
        /// </summary>
        public const int KEY_WOW64_64KEY = 0x0100;
        public const int KEY_WOW64_32KEY = 0x0200;

        // Registry value types
        public const int REG_NONE = 0;
        /// <summary>
        /// Registry value type codes reported by RegQueryValueEx and matched in RegQueryValue.
        /// </summary>
        public const int REG_SZ = 1;
        public const int REG_EXPAND_SZ = 2;
        public const int REG_BINARY = 3;
        public const int REG_DWORD = 4;
        public const int REG_DWORD_BIG_ENDIAN = 5;
        public const int REG_LINK = 6;
        public const int REG_MULTI_SZ = 7;
        public const int REG_RESOURCE_LIST = 8;
        public const int REG_FULL_RESOURCE_DESCRIPTOR = 9;
        /// <summary>
        /// Also used by DeleteDirectory as the maximum number of 100 ms waits.
        /// </summary>
        public const int REG_RESOURCE_REQUIREMENTS_LIST = 10;
        public const int REG_QWORD = 11;

        //---------------- Native methods Declaration ---------------
        [System.Runtime.InteropServices.DllImport("Advapi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode, EntryPoint = "RegOpenKeyExW")]
        private static extern int RegOpenKeyEx(System.IntPtr hKey, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr), System.Runtime.InteropServices.In] string lpSubKey, int ulOptions, int samDesired, out System.IntPtr phkResult);

        // Function			: QuantitationWizardPage.RegQueryValueEx
        // Class			: QuantitationWizardPage
        // Description		: This method provides a bridge to the Windows Registry
        // Return Type		: Int32
        // Argument1        : IntPtr key    (In)  - This argument receives a handle to an open registry key
        // Argument2        : string value  (In)  - This argument receives the name of the subkey something similar to the object name
        // Argument3        : IntPtr        (In)  - This argument is reserved
        // Argument4        : int           (Out) - This argument receives the registry value type
        // Argument5        : byte[]        (Out) - This argument receives the registry data
        // Argument6        : ref int       (In)  - This argument receives size of the register data which is ref for future purpose if the data size more than it will re-initialize it automatically
        [System.Runtime.InteropServices.DllImport("Advapi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode, EntryPoint = "RegQueryValueExW")]
        private static extern int RegQueryValueEx(System.IntPtr hKey, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr), System.Runtime.InteropServices.In] string lpValueName, System.IntPtr lpReserved, out int lpType, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray), System.Runtime.InteropServices.Out] byte[] lpData, ref int lpcbData);


        // Function			: QuantitationWizardPage.RegCloseKey
        // Class			: QuantitationWizardPage
        // Description		: This method has been used to release the Registry varible
        // Return Type		: Int32
        // Argument1        : IntPtr key (In)  - This argument receives a handle to an open registry key
        [System.Runtime.InteropServices.DllImport("advapi32.dll")]
        private static extern int RegCloseKey(System.IntPtr key);

        // Function			: QuantitationWizardPage.RegEnumValue
        // Class			: QuantitationWizardPage
        // Description		: This method is a bridge between the registry and the User to access the common call functionality
        // Return Type		: Int32
        // Argument1        : IntPtr key (In)  - This argument is a handle to an open registry key
        // Argument2        : uint dwIndex (In)  - This argument is an indx which enables the registry to retrieve an appropriate 
        // Argument3        : StringBuilder lpValueName (Out)  - This argument specifies the name of the value for which data is requested
        // Argument4        : ref int lpcValueName (In)  - This argument specifies the size of the buffer in which to return the value name
        // Argument5        : IntPtr reserved(In)  - This argument is reserved to use if not use it will hold the null
        // Argument6        : IntPtr lpType (Out)  - This argument returns the value of a type indicator
        // Argument7        : IntPtr lp (Out)  - This argument receives a pointer to the buffer containing the data to write
        // Argument8        : IntPtr lpcbData(In)  - This argument contains the number of bytes of data at pData.
        [System.Runtime.InteropServices.DllImport("advapi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true)]
        private static extern int RegEnumValue(System.IntPtr key, int dwIndex, System.Text.StringBuilder lpValueName, ref int lpcValueName, System.IntPtr reserved, System.IntPtr lpType, System.IntPtr lp, System.IntPtr lpcbData);

        #endregion
        
        #region RegistryEntries

        /// <summary>
        /// Predefined root key handles; only HKEY_LOCAL_MACHINE is used by the open helpers.
        /// </summary>
        public static readonly System.IntPtr HKEY_CLASSES_ROOT = new System.IntPtr(unchecked((int)0x80000000));
        public static readonly System.IntPtr HKEY_CURRENT_USER = new System.IntPtr(unchecked((int)0x80000001));
        public static readonly System.IntPtr HKEY_LOCAL_MACHINE = new System.IntPtr(unchecked((int)0x80000002));
        public static readonly System.IntPtr HKEY_USERS = new System.IntPtr(unchecked((int)0x80000003));
        public static readonly System.IntPtr HKEY_PERFORMANCE_DATA = new System.IntPtr(unchecked((int)0x80000004));
        public static readonly System.IntPtr HKEY_CURRENT_CONFIG = new System.IntPtr(unchecked((int)0x80000005));
        public static readonly System.IntPtr HKEY_DYN_DATA = new System.IntPtr(unchecked((int)0x80000006));

        #endregion    
    }
}
