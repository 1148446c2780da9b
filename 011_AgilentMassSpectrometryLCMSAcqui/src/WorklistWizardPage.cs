/*
 * Hosts an ActiveX worklist editor, found through the registry, inside a wizard page and moves the
 * study's worklist between that editor, the study folder and the study-info XML held by the data
 * accessor. The wizard host drives the page through IAgtStudyWizardPage. Initialize stores the
 * accessor, reads the customer home and study fields, then builds the editor bound to an
 * acquisition engine and a default template. ReadData opens or populates the worklist, and
 * WriteData checks it, saves it as system\worklist.wkl under the study folder and writes sample
 * count, estimated run time and an ACQUISITION operation back into the study XML. ReadData and
 * WriteData use the editor that Initialize creates, so Initialize must run first, and Release
 * drops the engine and closes the editor; Context gives the editor its fixed list of permitted
 * actions.
 */
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;

using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

using System.IO;

using System.Xml.Xsl;

using Agilent.MassSpectrometry.LCMSAcquisition.AgtStudyInfoRW;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtStudySystemWizardDefinitions;
using Agilent.MassSpectrometry.LCMSAcquisition.DalvoZo;

using AGTPICAPPPLUGINIFCLib;
using AGTPICWORKLISTUILib;
using AgtVoyAcgEngLib;
using AgtPicLayout;
using AGTPICSYSSERVICESLib;
using AGTPICWORKLISTLib;
using Agilent.MassSpectrometry.LCMSAcquisition.SampleRunTimeEstimator;
using Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties;

namespace Agilent.MassSpectrometry.LCMSAcquisition.SolveRia
{
    /// <summary>
    /// This class allows the user to edit a worklist.
    /// </summary>
    public partial class WorklistWizardPage: UserControl, IAgtStudyWizardPage
    {
        #region Constructor(s)
        /// <summary>
        /// Builds only the empty form here; the hosted worklist editor is created later by
        /// IAgtStudyWizardPage.Initialize, because it needs the study data accessor.
        /// </summary>
        public WorklistWizardPage()
        {
            try
            {
                // Set the trace module for this file.
                TraceMe.TR_SET_MODULE("CoreWizardPages");
                TraceMe.Entry(1, "WorklistWizardPage::WorklistWizardPage");
                this.InitializeComponent();
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, "WorklistWizardPage::WorklistWizardPage",
                    "Error: " + e.Message);
                // Rethrows the original exception after tracing it, so a construction failure
                // reaches the creator unchanged.
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "WorklistWizardPage::WorklistWizardPage");
            }
        }
        #endregion

        #region Member Handlers
        #region IAgtStudyWizardPage

        /// <summary>
        /// This method "hides" the user interface(s) controlled by the plug-in.
        /// </summary>
        /// <param name="errorMessage">
        /// Output:  The error message.  Only valid if the method returns false.
        /// </param>
        /// <returns>
        /// True if the operation is successful; otherwise, false.
        /// </returns>
        bool IAgtStudyWizardPage.Hide(out string errorMessage)
        {
            try
            {
                // Every interface member follows the same shape: trace entry, do the work, and on
                // failure trace the message; the finally block always traces the exit, including
                // on early returns.
                TraceMe.Entry(1, "WorklistWizardPage::IAgtStudyWizardPage.Hide");

                errorMessage = string.Empty;

                // Inside an explicit interface implementation the simple name Hide resolves to
                // Control.Hide, not back to this method, so there is no recursion.
                Hide();

                return true;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, "WorklistWizardPage::IAgtStudyWizardPage.Hide",
                    "Error: " + e.Message);
                // Reports the failure through the out parameter and returns false instead of
                // throwing, so the wizard can show the message.
                errorMessage = e.Message;

                return false;
            }
            finally
            {
                TraceMe.Exit(1, "WorklistWizardPage::IAgtStudyWizardPage.Hide");
            }
        }

        /// <summary>
        /// This method initializes the plug-in interface.
        /// </summary>
        /// <param name="pStudyDataAccessor">
        /// Input:  The interface to use to access the study data.
        /// </param>
        void IAgtStudyWizardPage.Initialize(ref IAgtStudyDataAccessor pStudyDataAccessor)
        {
            try
            {
                TraceMe.Entry(1, "WorklistWizardPage::IAgtStudyWizardPage.Initialize");

                // Stored before Init runs, because Init, ReadData, ReadWorklistFile and
                // UpdateWorklistAndStudyDataAccessor all read study info through this accessor.
                m_pStudyDataAccessor = pStudyDataAccessor;

                // Init must come first: it sets m_PicardCustomerHome, which InitializeWorklistUI
                // uses to find the default worklist template.
                Init();
                InitializeWorklistUI();
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, "WorklistWizardPage::IAgtStudyWizardPage.Initialize",
                    "Error: " + e.Message);
                // Any failure, including a missing editor registration, is replaced by the
                // IDS_ERR_WKL_INIT resource message; the original message survives only in the
                // trace.
                throw new Exception(Resource.IDS_ERR_WKL_INIT);
            }
            finally
            {
                TraceMe.Exit(1, "WorklistWizardPage::IAgtStudyWizardPage.Initialize");
            }
        }

        /// <summary>
        /// This method performs any output necessary.
        /// </summary>
        /// <param name="errorMessage">
        /// Output:  The error message.  Only valid if the method returns false.
        /// </param>
        /// <returns>
        /// True if the operation is successful; otherwise, false.
        /// </returns>
        bool IAgtStudyWizardPage.Output(out string errorMessage)
        {
            try
            {
                TraceMe.Entry(1, "WorklistWizardPage::IAgtStudyWizardPage.Output");

                // Produces no output and reports success with an empty message.
                errorMessage = string.Empty;

                return true;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, "WorklistWizardPage::IAgtStudyWizardPage.Output",
                    "Error: " + e.Message);
                errorMessage = e.Message;

                return false;
            }
            finally
            {
                TraceMe.Exit(1, "WorklistWizardPage::IAgtStudyWizardPage.Output");
            }
        }
        
        /// <summary>
        /// This method reads the study data.
        /// </summary>
        /// <param name="errorMessage">
        /// Output:  The error message.  Only valid if the method returns false.
        /// </param>
        /// <returns>
        /// True if the operation is successful; otherwise, false.
        /// </returns>
        bool IAgtStudyWizardPage.ReadData(out string errorMessage)
        {
            try
            {
                TraceMe.Entry(1, "WorklistWizardPage::IAgtStudyWizardPage.ReadData");

                errorMessage = string.Empty;
                string sStudyType = string.Empty;
                string pStudyInfoXml = string.Empty;
                // Reads the study-info XML fresh from the accessor and parses it only to get
                // StudyType; the parser is dropped afterwards.
                m_pStudyDataAccessor.Get("StudyInfo", ref pStudyInfoXml);
                IAgtStudyInfoRW pISInfoRW = new AgtStudyInfoRW.AgtStudyInfoRW();
                pISInfoRW.LoadStudyXML(pStudyInfoXml);
                pISInfoRW.GetStudyInfoField("StudyType", out sStudyType);
                pISInfoRW = null;

                // The comparison is exact and case-sensitive: only the value "WorklistOnly" opens
                // the saved worklist.wkl, and any other value, an empty one included, goes to
                // PopulateWorklistFile.
                if (sStudyType != "WorklistOnly")
                {
                    PopulateWorklistFile();
                }
                else
                {
                    ReadWorklistFile();
                }

                return true;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, "WorklistWizardPage::IAgtStudyWizardPage.ReadData",
                    "Error: " + e.Message);
                // ReadWorklistFile throws IDS_ERR_WKL_READ on failure, so that resource text is
                // what reaches the caller here.
                errorMessage = e.Message;

                return false;
            }
            finally
            {
                TraceMe.Exit(1, "WorklistWizardPage::IAgtStudyWizardPage.ReadData");
            }
        }

        /// <summary>
        /// This method releases all resources used by the plug-in.
        /// </summary>
        void IAgtStudyWizardPage.Release()
        {
            try
            {
                TraceMe.Entry(1, "WorklistWizardPage::IAgtStudyWizardPage.Release");

                //release the local copy of AcqEng reference
                if (m_pAcqEng != null)
                {
                    if (Marshal.IsComObject(m_pAcqEng)) Marshal.ReleaseComObject(m_pAcqEng);
                    m_pAcqEng = null;
                }

                //release worklistUI
                if (agtPicWklUI != null)
                {
                    // Closes the editor interface and clears the field; the AxControl itself is
                    // not disposed here.
                    agtPicWklUI.Close();
                    agtPicWklUI = null;
                }
              
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, "WorklistWizardPage::IAgtStudyWizardPage.Release",
                    "Error: " + e.Message);
                // Unlike Hide, Show and the others, Release rethrows instead of returning an error
                // flag.
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "WorklistWizardPage::IAgtStudyWizardPage.Release");
            }
        }

        /// <summary>
        /// This method sets the help file for this plug-in.
        /// </summary>
        /// <param name="helpFilePath">
        /// Input:  The help file path.
        /// </param>
        void IAgtStudyWizardPage.SetHelpFile(string helpFilePath)
        {
            try
            {
                TraceMe.Entry(1, "WorklistWizardPage::IAgtStudyWizardPage.SetHelpFile");

                // Stores the path only; ProcessCmdKey checks that the file exists each time F1 is
                // pressed.
                m_HelpFilePath = helpFilePath;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, "WorklistWizardPage::IAgtStudyWizardPage.SetHelpFile",
                    "Error: " + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "WorklistWizardPage::IAgtStudyWizardPage.SetHelpFile");
            }
        }

        /// <summary>
        /// This method "shows" the user interface(s) controlled by the plug-in.
        /// </summary>
        /// <param name="errorMessage">
        /// Output:  The error message.  Only valid if the method returns false.
        /// </param>
        /// <returns>
        /// True if the operation is successful; otherwise, false.
        /// </returns>
        bool IAgtStudyWizardPage.Show(out string errorMessage)
        {
            try
            {
                TraceMe.Entry(1, "WorklistWizardPage::IAgtStudyWizardPage.Show");

                errorMessage = String.Empty;

                // Calls Control.Show, for the same reason Hide does not recurse.
                this.Show();

                return true;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, "WorklistWizardPage::IAgtStudyWizardPage.Show",
                    "Error: " + e.Message);
                errorMessage = e.Message;

                return false;
            }
            finally
            {
                TraceMe.Exit(1, "WorklistWizardPage::IAgtStudyWizardPage.Show");
            }
        }

        /// <summary>
        /// This method validates the plug-in contents.
        /// </summary>
        /// <param name="errorMessage">
        /// Output:  The error message.  Only valid if the method returns false.
        /// </param>
        /// <returns>
        /// True if the operation is successful; otherwise, false.
        /// </returns>
        bool IAgtStudyWizardPage.Validate(out string errorMessage)
        {
            try
            {
                TraceMe.Entry(1, "WorklistWizardPage::IAgtStudyWizardPage.Validate");

                // Always succeeds here; the real worklist checks happen in WriteData.
                errorMessage = string.Empty;

                return true;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, "WorklistWizardPage::IAgtStudyWizardPage.Validate",
                    "Error: " + e.Message);
                errorMessage = e.Message;

                return false;
            }
            finally
            {
                TraceMe.Exit(1, "WorklistWizardPage::IAgtStudyWizardPage.Validate");
            }
        }

        /// <summary>
        /// This method writes the study data.
        /// </summary>
        /// <param name="errorMessage">
        /// Output:  The error message.  Only valid if the method returns false.
        /// </param>
        /// <returns>
        /// True if the operation is successful; otherwise, false.
        /// </returns>
        bool IAgtStudyWizardPage.WriteData(out string errorMessage)
        {
            try
            {
                TraceMe.Entry(1, "WorklistWizardPage::IAgtStudyWizardPage.WriteData");
                bool retVal = true;

                errorMessage = string.Empty;

                // An inconsistent worklist returns false with errorMessage still empty, so the
                // caller gets no text in that case.
                if (!agtPicWklUI.IsConsistent())
                {
                    retVal = false;
                    return retVal;
                }

                // retVal is always true by this point, because each failing check returns at once.
                if (retVal == true)
                {
                    string sWdmValidationErrMsg = string.Empty;
                    // Passing false to ValidateWDM and reading the message back by reference is
                    // the editor's own contract; a failed check returns its message to the wizard.
                    bool bWdmValidated = agtPicWklUI.ValidateWDM(false, ref sWdmValidationErrMsg);
                    if (!bWdmValidated)
                    {
                        retVal = false;
                        errorMessage = sWdmValidationErrMsg;
                        return retVal;
                    }
                }

                if (retVal == true)
                {
                    // Runs only after both checks pass, so an invalid worklist is never saved to
                    // the study folder or recorded in the study XML.
                    UpdateWorklistAndStudyDataAccessor();
                }
                return retVal;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, "WorklistWizardPage::IAgtStudyWizardPage.WriteData",
                    "Error: " + e.Message);
                errorMessage = e.Message;

                // Any exception from saving or updating arrives here as IDS_ERR_WKL_UPDATE and
                // becomes a false result.
                return false;
            }
            finally
            {
                TraceMe.Exit(1, "WorklistWizardPage::IAgtStudyWizardPage.WriteData");
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// This method initialize the WorklistUI
        /// </summary>
        private void InitializeWorklistUI()
        {
            try
            {
                TraceMe.Entry(2, "WorklistWizardPage::InitializeWorklistUI");
                // The engine must exist before OfflineInit below, which binds the editor to it.
                SetAcqEngine();

                // The ActiveX editor is created from the CLSID its ProgID is registered with (HKEY_CLASSES_ROOT
                // holds the machine's SOFTWARE\Classes); a missing registration throws.
                string clsid;
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Classes\agtpicworklistui.WorklistUIControl\CLSID"))
                {
                    if (key == null)
                    {
                        // Raised as a COMException with a fixed HRESULT so that callers see it as
                        // a COM class-not-registered failure rather than a null reference.
                        throw new COMException("Class not registered: agtpicworklistui.WorklistUIControl", unchecked((int)0x80040154));
                    }
                    // Reads the key's default (unnamed) value, which holds the CLSID string passed
                    // to the host control.
                    clsid = (string)key.GetValue(null);
                }
                WorklstCtrl = new AxControl(clsid);

                // The host is created, docked to fill this page and parented between BeginInit and
                // EndInit, so the ActiveX control exists before GetOcx is called.
                this.WorklstCtrl.BeginInit();
                WorklstCtrl.CreateControl();
                this.WorklstCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
                this.WorklstCtrl.Parent = this;
                this.WorklstCtrl.EndInit();

                object oWorklistUI = WorklstCtrl.GetOcx();
                // The as cast yields null if the OCX does not expose IAgtPicWorklistUI, and the
                // following call then throws, which the catch traces and rethrows.
                agtPicWklUI = oWorklistUI as IAgtPicWorklistUI;

                // Offline initialization ties the editor to the acquisition engine from
                // SetAcqEngine, before any worklist is loaded.
                agtPicWklUI.OfflineInit(m_pAcqEng);
                agtPicWklUI.Activate(true);

                string strWorklistTemplateFile = null;

                // Example: a customer home of D:\Home gives D:\Home\Worklist
                // Templates\default.wkt.
                strWorklistTemplateFile = Path.Combine(m_PicardCustomerHome, @"Worklist Templates\default.wkt");

                // Starts a new worklist from that template, so the editor has a worklist even
                // before ReadData opens or populates one.
                agtPicWklUI.NewWorklistTemplate(strWorklistTemplateFile);
                agtPicWklUI.Activate(true);

                // The same OCX object is queried again for its context and layout interfaces.
                object oObj = WorklstCtrl.GetOcx();
                agtPicCntxt = oObj as IAgtPicContext;

                pContextInso = new Context();

                // Hands the editor a Context object, which limits its commands to the action names
                // listed in Context.initialize.
                agtPicCntxt.SetContext(pContextInso);

                agtPicLayout = oObj as IAgtPicLayout;

                // Called with an empty string as the layout argument.
                agtPicLayout.LoadLayout("");

            }
            catch (Exception e)
            {
                TraceMe.TracePrint(2, "WorklistWizardPage::InitializeWorklistUI",
                    "Error: " + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(2, "WorklistWizardPage::InitializeWorklistUI");
            }
        }

        /// <summary>
        /// Gets the acquisition engine through the engine launcher and keeps it in m_pAcqEng for
        /// the page's lifetime.
        /// </summary>
        private void SetAcqEngine()
        {
            try
            {
                TraceMe.Entry(2, "WorklistWizardPage::SetAcqEngine");

                AgtVoyEngLauncherLib.IAgtVoyEngLauncher IVoyEng = new AgtVoyEngLauncherLib.AgtVoyEngLauncherClass();
               
                Object objEng = null;

                // The engine comes back as an untyped object; if it does not implement
                // IAgtVoyAcqEng, m_pAcqEng becomes null.
                IVoyEng.GetEngine("AcqEng", ref objEng);
                m_pAcqEng = objEng as IAgtVoyAcqEng;

                if (IVoyEng != null)
                {
                    // Only the launcher is released here; the engine reference it handed out is
                    // kept until Release.
                    if (Marshal.IsComObject(IVoyEng)) Marshal.ReleaseComObject(IVoyEng);
                    IVoyEng = null;
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(2, "WorklistWizardPage::SetAcqEngine",
                    "Error: " + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(2, "WorklistWizardPage::SetAcqEngine");
            }
        }

        /// <summary>
        /// This method initialize the wizard
        /// </summary>
        private void Init()
        {
            try
            {
                TraceMe.Entry(2, "WorklistWizardPage::Init");
                
                IUtility pUtil = new UtilityClass();
                // The utility object is used only for this lookup and is released right after it.
                m_PicardCustomerHome = pUtil.GetPicardCustomerHome();
                if (pUtil != null)
                {
                    if (Marshal.IsComObject(pUtil)) Marshal.ReleaseComObject(pUtil);
                    pUtil = null;
                }

                string pStudyInfoXml = string.Empty;
                // Reads StudyCreatorPath and StudyType once into fields; ReadData queries
                // StudyType again itself instead of using m_StudyType.
                m_pStudyDataAccessor.Get("StudyInfo", ref pStudyInfoXml);
                IAgtStudyInfoRW pISInfoRW = new AgtStudyInfoRW.AgtStudyInfoRW();
                pISInfoRW.LoadStudyXML(pStudyInfoXml);
                pISInfoRW.GetStudyInfoField("StudyCreatorPath", out m_StudyCreatorPath);
                pISInfoRW.GetStudyInfoField("StudyType", out m_StudyType);
                pISInfoRW = null;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(2, "WorklistWizardPage::Init",
                    "Error: " + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(2, "WorklistWizardPage::Init");
            }
        }

        /// <summary>
        /// Linear search of userAttribs by exact, case-sensitive system name; returns true with
        /// that entry's attribute ID, or false with -1 when the array is null, empty or has no
        /// match.
        /// </summary>
        private bool IsUserAttrib(string p, out int lAttribID)
        {
            bool retVal = false;
            lAttribID = -1;
            if (userAttribs != null && userAttribs.Length > 0)
            {
                foreach (SWkl_AttributeInfo attrib in userAttribs)
                {
                    if (attrib.m_bstrAttrSystemName.Equals(p))
                    {
                        lAttribID = attrib.m_lAttributeID;
                        retVal = true;
                        // Stops at the first match, so if two entries share a system name the
                        // earlier one's ID wins.
                        break;
                    }
                }
            }
            return retVal;
        }

        

        /// <summary>
        /// Read worklist from the worklist.wkl which gets generated for default study or worklist only 
        /// study for which worklist has been selected by user
        /// </summary>
        private void ReadWorklistFile()
        {
            try
            {
                TraceMe.Entry(2, "WorklistWizardPage::ReadWorklistFile");

                string worklistFilePath = string.Empty;
                string sStudyName = string.Empty;
                string sStudyPath = string.Empty;
                string sStudyFullPath = string.Empty;
                string sXMLGetData = string.Empty;

                m_pStudyDataAccessor.Get("StudyInfo", ref sXMLGetData);
                IAgtStudyInfoRW pISInfoRW = new AgtStudyInfoRW.AgtStudyInfoRW();
                pISInfoRW.LoadStudyXML(sXMLGetData);
                pISInfoRW.GetStudyInfoField("StudyName", out sStudyName);
                pISInfoRW.GetStudyInfoField("StudyPath", out sStudyPath);
                pISInfoRW = null;

                // Example: StudyPath D:\Data and StudyName S1 give D:\Data\S1\system\worklist.wkl.
                sStudyFullPath = Path.Combine(sStudyPath, sStudyName);
                worklistFilePath = System.IO.Path.Combine(sStudyFullPath, @"system\worklist.wkl");

                // Loads the saved worklist into the editor in place of the template loaded during
                // initialization.
                agtPicWklUI.Open(worklistFilePath);
                
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(2, "WorklistWizardPage::ReadWorklistFile",
                    "Error: " + e.Message);
                // The original error is only traced, and callers receive the IDS_ERR_WKL_READ
                // resource text.
                throw new Exception(Resource.IDS_ERR_WKL_READ);
            }
            finally
            {
                TraceMe.Exit(2, "WorklistWizardPage::ReadWorklistFile");
            }
        }
        

        /// <summary>
        /// This method updates the worklist and studydata accessor
        /// </summary>
        private void UpdateWorklistAndStudyDataAccessor()
        {
            try
            {
                TraceMe.Entry(2, "WorklistWizardPage::UpdateWorklistAndStudyDataAccessor");

                string worklistFilePath = string.Empty;
                string sStudyName = string.Empty;
                string sStudyPath = string.Empty;
                string sStudyFullPath = string.Empty;
                string sXMLGetData = string.Empty;

                m_pStudyDataAccessor.Get("StudyInfo", ref sXMLGetData);
                // The parser is kept alive for the whole method, because the sample count and the
                // operation are written into it before it is serialized back.
                IAgtStudyInfoRW pISInfoRW = new AgtStudyInfoRW.AgtStudyInfoRW();
                pISInfoRW.LoadStudyXML(sXMLGetData);
                pISInfoRW.GetStudyInfoField("StudyName", out sStudyName);
                pISInfoRW.GetStudyInfoField("StudyPath", out sStudyPath);
                // Uses the same path scheme as ReadWorklistFile, so a worklist saved here is the
                // one a later WorklistOnly read opens.
                sStudyFullPath = Path.Combine(sStudyPath, sStudyName);
                worklistFilePath = System.IO.Path.Combine(sStudyFullPath, @"system\worklist.wkl");

                TraceMe.TracePrint(2, "WorklistWizardPage::UpdateWorklistAndStudyDataAccessor",
                    "Generated worklist is saved at: " + worklistFilePath);

                // Saving must happen first: the sample count and run-time estimate below both read
                // the file from disk, not the editor.
                agtPicWklUI.Save(worklistFilePath);

                long samplecount = -1;
                double runtime = 0;
                double timetotal = -1;

                samplecount = GetSampleCountFromWorklist(worklistFilePath);
                // A result of -1 means the count failed, and the SampleCount field is then left as
                // it was; a count of 0 is still written.
                if (samplecount != -1)
                {
                    pISInfoRW.SetStudyInfoField("SampleCount", samplecount.ToString());
                }

                //get Estimated Run time
                runtime = GetEstimatedRunTimeForWorklist(worklistFilePath);
                TraceMe.TracePrint(2,
                            "WorklistWizardPage::UpdateWorklistAndStudyDataAccessor", "Adding Study operation: ACQUISITION");
                // timetotal stays -1, since nothing here computes it, and is passed as given.
                pISInfoRW.AddStudyOperation("ACQUISITION", worklistFilePath, runtime, timetotal);
                pISInfoRW.GetStudyXML(out sXMLGetData);
                // Writes the updated XML back to the accessor; without this, the count and
                // operation would exist only in the discarded parser.
                m_pStudyDataAccessor.Set("StudyInfo", sXMLGetData);
                pISInfoRW = null;

            }
            catch (Exception e)
            {
                TraceMe.TracePrint(2, "WorklistWizardPage::UpdateWorklistAndStudyDataAccessor",
                    "Error: " + e.Message);
                throw new Exception(Resource.IDS_ERR_WKL_UPDATE);
            }
            finally
            {
                TraceMe.Exit(2, "WorklistWizardPage::UpdateWorklistAndStudyDataAccessor");
            }
        }

        /// <summary>
        /// Get Esitamted run time for the worklist using worklistfilepath
        /// </summary>
        private double GetEstimatedRunTimeForWorklist(string worklistFilePath)
        {
            // Returns the estimator's figure for the saved worklist, or 0 if the estimator throws;
            // the flag about blocks is read but not used.
            double retVal = 0;

            try
            {
                TraceMe.Entry(3, "WorklistWizardPage::GetEstimatedRunTimeForWorklist");
                
                IWKTimeEstimator pWkTimeEstimator = new WorklistRunTimeEstimator();
                bool sIncludesBlocks;
                retVal = pWkTimeEstimator.GetWorklistEstimatedTime(worklistFilePath, out sIncludesBlocks);
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(3, "WorklistWizardPage::GetEstimatedRunTimeForWorklist",
                    "Error: " + e.Message);
                return 0;
            }
            finally
            {
                TraceMe.Exit(3, "WorklistWizardPage::GetEstimatedRunTimeForWorklist");
            }
            return retVal;
        }

        /// <summary>
        /// Counts the jobs whose run status is true; returns 0 for a null or empty job array and -1
        /// if loading or querying throws.
        /// </summary>
        private long GetSampleCountFromWorklist(string worklistFilePath)
        {
            long retVal = -1;

            try
            {
                TraceMe.Entry(3, "WorklistWizardPage::GetSampleCountFromWorklist");

                IAgtPicWklDataManager agtWklDataMgr = new AgtPicWklDataManagerClass();
                // The data manager is initialized before LoadWorklist, which returns the job list
                // and fills the execution info that is not used here.
                agtWklDataMgr.Initialize();

                SWkl_WorklistExecutionInfo pWKExecInfo;
                SWkl_JobInfo pWKJobInfo = agtWklDataMgr.LoadWorklist(worklistFilePath, out pWKExecInfo);

                // The job array comes back as an untyped field and is cast to a typed array
                // through object; an array of another type makes the cast throw, which yields -1.
                SWkl_JobData[] pJobDataArray = (SWkl_JobData[])(object)pWKJobInfo.m_pJobDataArray;
                if (pJobDataArray != null)
                {
                    if (pJobDataArray.Length > 0)
                    {
                        retVal = 0;
                        foreach (SWkl_JobData jobData in pJobDataArray)
                        {
                            // Example: with five jobs of which three report a true run status, the
                            // result is 3.
                            bool bSampleRun = agtWklDataMgr.get_JobRunStatus(0, jobData.m_lJobID);
                            if (bSampleRun == true)
                            {
                                retVal++;
                            }
                        }
                    }
                    else
                    {
                        retVal = 0;
                    }
                }
                else
                {
                    retVal = 0;
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(3, "WorklistWizardPage::GetSampleCountFromWorklist",
                    "Error: " + e.Message);
                return -1;
            }
            finally
            {
                TraceMe.Exit(3, "WorklistWizardPage::GetSampleCountFromWorklist");
            }
            return retVal;
        }

        #endregion

        /// <summary>
        /// Using this method to get VOYAGER help
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            try
            {
                TraceMe.Entry(1, "WorklistWizardPage::ProcessCmdKey");
                // Only F1 is handled here; every other key, and any exception, falls through to
                // the base handler.
                if (keyData == Keys.F1)
                {
                    string sTopicID = String.Empty;
                    if (File.Exists(m_HelpFilePath) == false)
                    {
                        // A missing help file shows an error box and still returns true, so F1 is
                        // consumed either way.
                        MessageBox.Show(Resource.IDS_ERR_HELP_NOT_INSTALLED, this.Name);
                        return true;
                    }

                    // Opens a fixed topic ID inside the help file set through SetHelpFile.
                    sTopicID = 56004.ToString();

                    Help.ShowHelp(this, m_HelpFilePath, HelpNavigator.TopicId, sTopicID);
                    return true;
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, "WorklistWizardPage::ProcessCmdKey",
                    "Error: " + e.Message);
            }
            finally
            {
                TraceMe.Exit(1, "WorklistWizardPage::ProcessCmdKey");
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }


        /// <summary>
        /// Disposes the designer container when disposing; the COM objects are released separately
        /// in IAgtStudyWizardPage.Release.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets only the page's name, default size and font scaling; the editor control is added at
        /// run time by InitializeWorklistUI.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // WorklistWizardPage
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "WorklistWizardPage";
            this.Size = new System.Drawing.Size(594, 368);
            this.ResumeLayout(false);
        }
        #endregion

        #region Member data
        /// <summary>
        /// Set by SetHelpFile and checked for existence on every F1 press.
        /// </summary>
        string m_HelpFilePath;
        /// <summary>
        /// Set by Init and used as the base folder for the default worklist template.
        /// </summary>
        private string m_PicardCustomerHome = string.Empty;
        private string m_StudyCreatorPath = string.Empty;
        private string m_StudyType = string.Empty;
        /// <summary>
        /// Supplied by Initialize; every later study-info read and the final write go through it.
        /// </summary>
        IAgtStudyDataAccessor m_pStudyDataAccessor = null;

       
        
        /// <summary>
        /// Acquisition engine from SetAcqEngine, shared with the editor through OfflineInit and
        /// released in Release.
        /// </summary>
        IAgtVoyAcqEng m_pAcqEng;
        /// <summary>
        /// Editor interface used for open, save and validation; set in InitializeWorklistUI and
        /// cleared by Release.
        /// </summary>
        IAgtPicWorklistUI agtPicWklUI;
        IAgtPicContext agtPicCntxt;

        /// <summary>
        /// ActiveX host docked onto this page; it supplies the OCX object that the three editor
        /// interfaces are cast from.
        /// </summary>
        AxControl WorklstCtrl;

        IApplicationContextInfo pContextInso;
        IAgtPicLayout agtPicLayout;

        /// <summary>
        /// Searched by IsUserAttrib; nothing in this class assigns it, so that search returns false
        /// with -1 unless another part of the class fills it.
        /// </summary>
        SWkl_AttributeInfo[] userAttribs;

        #endregion

        private System.ComponentModel.IContainer components = null;

    }

    /// <summary>
    /// Control object to host the Worklist UI Manager control
    /// </summary>
    public class AxControl : AgtPicWorklistUIOcx.AxHost
    {
        /// <summary>
        /// Passes the CLSID string, read from the registry in InitializeWorklistUI, to the base
        /// host constructor.
        /// </summary>
        public AxControl(string strCLSID)
            : base(strCLSID)
        {

        }
    }

    /// <summary>
    /// APPLICATION CONTEXT IMPLEMENTATION
    /// </summary>

    public class Context:IApplicationContextInfo
    {
        /// <summary>
        /// Names of the worklist editor actions this context allows, returned as-is through
        /// AllowedActions.
        /// </summary>
        string[] m_strAllowedActions;
        long m_lActions;

        public Context()
        {
            initialize();
        }
        void initialize()
        {
            try
            {
                // The array length must equal the number of assignments below, indices 0 to 33;
                // adding an action without raising this count throws IndexOutOfRangeException,
                // which the catch shows in a message box.
                m_lActions = 34;
                m_strAllowedActions = new string[m_lActions];
                m_strAllowedActions[0] = "WKLP.AddMultipleSamples";
                m_strAllowedActions[1] = "WKLP.AddSample";
                m_strAllowedActions[2] = "WKLP.InsertMultipleSamples";
                m_strAllowedActions[3] = "WKLP.InsertSample";
                m_strAllowedActions[4] = "WKLP.AddColumn";
                m_strAllowedActions[5] = "WKLP.InsertColumn";
                m_strAllowedActions[6] = "WKLP.DeleteColumn";
                m_strAllowedActions[7] = "WKLP.ModifyColumn";
                m_strAllowedActions[8] = "WKLP.ShowHideColumn";
                m_strAllowedActions[9] = "WKLP.WorklistParameters";
                m_strAllowedActions[10] = "WKLP.TrackExec";
                m_strAllowedActions[11] = "WKLP.WrapOn";
                m_strAllowedActions[12] = "WKLP.DeleteRow";
                m_strAllowedActions[13] = "WKLP.CopyRow";
                m_strAllowedActions[14] = "WKLP.PasteRow";
                m_strAllowedActions[15] = "WKLP.AddCopiedRow";
                m_strAllowedActions[16] = "WKLP.InsertCopiedRow";
                m_strAllowedActions[17] = "WKLP.CellReadOnly";
                m_strAllowedActions[18] = "WKLP.CellReadWrite";
                m_strAllowedActions[19] = "WKLP.ViewMethod";
                m_strAllowedActions[20] = "WKLP.ViewData";
                m_strAllowedActions[21] = "WKLP.FillDownIncrement";
                m_strAllowedActions[22] = "WKLP.FillDown";
                m_strAllowedActions[23] = "WKLP.FillCol";
                m_strAllowedActions[24] = "WKLP.Fill";
                m_strAllowedActions[25] = "WKLP.TextSizeSmall";
                m_strAllowedActions[26] = "WKLP.TextSizeMedium";
                m_strAllowedActions[27] = "WKLP.TextSizeLarge";
                m_strAllowedActions[28] = "WKLP.TextSize";
                m_strAllowedActions[29] = "WKLP.AddReplicateRow";
                m_strAllowedActions[30] = "WKLP.APPENDWORKLIST";
                m_strAllowedActions[31] = "WKLP.INSERTWORKLIST";
                m_strAllowedActions[32] = "WKLP.AddScript";
                m_strAllowedActions[33] = "WKLP.InsertScript";  
            }
            catch (System.Exception e)
            {
                MessageBox.Show("Resources.IDS_STRING_INITCONTEXT" + e.ToString(),
                    "Resources.IDS_STRING_CAPTION", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

#region IApplicationContextInfo Members

        /// <summary>
        /// Returns the same array instance each time, not a copy.
        /// </summary>
        Array IApplicationContextInfo.AllowedActions
        {
            get { return m_strAllowedActions; }
        }

        object IApplicationContextInfo.ComplianceObject
        {
            // No compliance object is supplied; callers receive null.
            get { return null; }
        }

        string IApplicationContextInfo.DisplayName
        {
            // This member and the other members below it always throw, so the editor must not rely
            // on them through this context.
            get { throw new Exception("Resources.IDS_STRING_EXCEPTION"); }
        }

        void IApplicationContextInfo.GetAllowedActionsAndPrivileges(ref Array pActionList, ref Array pPrivilegeList)
        {
            throw new Exception("Resources.IDS_STRING_EXCEPTION");
        }

        string IApplicationContextInfo.Name
        {
            get { throw new Exception("Resources.IDS_STRING_EXCEPTION"); }
        }

        object IApplicationContextInfo.SupportedPanes
        {
            get { throw new Exception("Resources.IDS_STRING_EXCEPTION"); }
        }
#endregion
    }

 
}
