/*
 * Manages the files that describe one sample run inside its data folder. It caches sample and
 * run-execution XML from the caller, builds the data folder, copies method folders into it, edits
 * fields in AcqData\Contents.xml, and writes sample_info.xml and Worklist.xml. Interactive runs
 * (batch id -1) work from the cached sample XML and a private worklist whose sample is batch 0,
 * job 1. Worklist runs read their sample from the manager given to SetWorklistDataManager and copy
 * it into the standalone m_WklDM. Callers go through Initialize, SetSampleInfo or
 * SetWorklistDataManager, JobRunStarted, state and time updates, JobRunEnded, then
 * ExecutionCompleted, which resets per-run fields and closes both worklists.
 */
using System;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr
{
    /// <summary>
    /// Implements the ChemStation and LC/MS Sample data manager.This class exposes 
    /// methods for acquisition core and MSDS Device layers to set properties and collect data
    /// files relate3d data during run.
    /// </summary>
    [System.Runtime.InteropServices.Guid("BD495E2E-3043-44af-9F0D-00424482CAE6")]
    [System.Runtime.InteropServices.ComVisible(true)]
    public partial class AgtVoySampleDataMgr : Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.IAgtVoySampleDataMgr
    {
        /// <summary>
        /// Sample info xml string
        /// </summary>
        private string m_SampleInfXMLString = string.Empty;
        /// <summary>
        /// Run exec info xml string
        /// </summary>
        private string m_RunExecInfoXMLString = string.Empty;
        /// <summary>
        /// To check if AgtVoySampleDataMgr is in run
        /// </summary>
        private bool m_bInRun;
        /// <summary>
        /// Current data file path
        /// </summary>
        private string m_CurrDataFilePath = string.Empty;
        /// <summary>
        /// User name
        /// </summary>
        private string m_UserName = string.Empty;
        /// <summary>
        /// Compliance user name
        /// </summary>
        private string m_ComplianceUserName = string.Empty;
        /// <summary>
        /// Injection volume
        /// </summary>
        private double m_InjectionVolume = -1;
        /// <summary>
        ///  Instrument name
        /// </summary>
        private string m_InstrumentName = string.Empty;
        /// <summary>
        /// Acquisition locked Mode run
        /// </summary>
        private bool m_LockedMode;
        /// <summary>
        /// Run type
        /// </summary>
        private string m_RunType = string.Empty;
        /// <summary>
        /// Default data path
        /// </summary>
        private string m_DefaultDataPath = string.Empty;
        /// <summary>
        /// Reprocess mode
        /// </summary>
        private string m_ReprocessMode = string.Empty;
        /// <summary>
        /// Current worklist batch id
        /// </summary>
        private System.Int32 m_CurrwklBatchId = -987654321;
        /// <summary>
        /// Last sample run from batch
        /// </summary>
        private System.Int32 m_LastSampleRunFromBatchId;
        /// <summary>
        /// Current worklist file
        /// </summary>
        private string m_CurrWklFile = string.Empty;
        /// <summary>
        /// Current job id
        /// </summary>
        private System.Int32 m_CurrJobId = -987654321;
        /// <summary>
        /// Expanded acq method
        /// </summary>
        private string m_ExpandedAcqMethod = string.Empty;
        /// <summary>
        /// Expanded DA method
        /// </summary>
        private string m_ExpandedDAMethod = string.Empty;
        /// <summary>
        /// Sample info string manager
        /// </summary>
        private Agilent.MSAcquisition.SampleInfoRW.ITallalorSampleInfoXMLStringMgr m_SampleInfoStringMgr;
        /// <summary>
        /// System helper
        /// </summary>
        private Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.IPelriBex m_SystemHelper;
        /// <summary>
        /// Worklist data manager
        /// </summary>
        private AGTPICWORKLISTLib.IAgtPicWklDataManager m_WDMFromWorklist;
        /// <summary>
        /// Data manager
        /// </summary>
        private AGTPICWORKLISTLib.IAgtPicWklDataManager m_WklDM;
        /// <summary>
        /// Acquisition software version
        /// </summary>
        private string m_AcqSoftwareVersion = string.Empty;

        /// <summary>
        /// After Interactive run, we need to store a combined sample and execution fields into a worklist..
        ///  before storing, lets have some instance of that data to avoid null checks...
        /// </summary>
        private AGTPICWORKLISTLib.IAgtPicWklDataManager m_WDMForInterActiveSample;

        /// <summary>
        /// Stores interactive execution info
        /// </summary>
        private AGTPICWORKLISTLib.SWkl_InteractiveSampleExecutionInfo m_InteractiveSmpExecInfo;

        /// <summary>
        /// hash signature component
        /// </summary>
        private Agilent.MSAcquisition.HashSignature.IHashComponent m_hashSign;

        /// <summary>
        /// Defines if compliance on
        /// </summary>
        private bool m_complianceOn;

        /// <summary>
        /// Duration of run time.
        /// </summary>
        private long m_RunDuration;


        /// <summary>
        /// Default Constructor for this class.
        /// </summary>
        public AgtVoySampleDataMgr()
        {
            // Builds the helpers that every later call relies on. These are the sample-info string
            // manager, which caches and writes sample fields, and the system helper, which
            // supplies the schema folder, compliance state and registry values. It also builds two
            // worklist managers, each initialized and given an empty worklist. Any exception is
            // traced and rethrown, so a failed construction reaches the caller as that exception.
            string FUNC_NAME = "AgtVoySampleDataMgr::AgtVoySampleDataMgr";
            const int TR_MASK = 1;
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TR_SET_MODULE("SampleDataMgr");
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(TR_MASK, FUNC_NAME);
                // Both ids start at the same value that ExecutionCompleted restores in its finally
                // block. A fresh instance and one that has just finished a run therefore look
                // alike to the rest of the class.
                m_CurrwklBatchId = -987654321;
                m_CurrJobId = -987654321;

                //SampleInfo Rw
                this.m_SampleInfoStringMgr = new Agilent.MSAcquisition.SampleInfoRW.TallalorSampleInfo();
                if (this.m_SampleInfoStringMgr == null)
                {
                    Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceInfo(TR_MASK, FUNC_NAME,
                        Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_ERR_SMPINFORW_FAILED);
                    throw new System.Exception(Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_ERR_SMPINFORW_FAILED);
                }

                //SystemHelper
                this.m_SystemHelper = new Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex();
                if (this.m_SystemHelper == null)
                {
                    Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceInfo(TR_MASK, FUNC_NAME,
                        Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_ERR_SYSHELPER_FAILED);
                    throw new System.Exception(Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_ERR_SYSHELPER_FAILED);
                }

                // Both flags start false and ExecutionCompleted clears them again. JobRunStarted
                // passes m_LockedMode to SetLockedModeRun, and SaveInteractiveSample writes it as
                // the SampleLockedRunMode field, "-1" or "0".
                m_bInRun = false;
                m_LockedMode = false;

                //Package worklist data manager for standalone runs.
                if (null == m_WklDM)
                {
                    // m_WklDM is the standalone worklist. StoreSampleInformation fills it with one
                    // copied sample per worklist run and saves it as the data file's Worklist.xml.
                    // ExecutionCompleted also uses it to record an aborted worklist run.
                    m_WklDM = new AGTPICWORKLISTLib.AgtPicWklDataManagerClass();
                    if (null == m_WklDM)
                    {
                        Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceInfo(TR_MASK, FUNC_NAME,
                            "Failed to instantiate worklist data manager,worklist.xml will not saved in data file");
                    }
                    else
                    {
                        // Initialize is called before CreateWorklist. The empty name gives an
                        // unnamed worklist, which this class writes out with SaveWorklist and an
                        // explicit file path.
                        m_WklDM.Initialize();
                        m_WklDM.CreateWorklist("");
                    }
                }

                //Worklist data manager interactive
                if (null == m_WDMForInterActiveSample)
                {
                    // This second manager holds an interactive run as a one-sample worklist. The
                    // run-end and abort paths address its sample as batch 0, job 1, and
                    // UpdateSampleAndExecInfo adds user, custom and optimization attributes to
                    // batch 0.
                    m_WDMForInterActiveSample = new AGTPICWORKLISTLib.AgtPicWklDataManagerClass();
                    if (null == m_WDMForInterActiveSample)
                    {
                        Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceInfo(TR_MASK, FUNC_NAME,
                            "Failed to instantiate worklist data manager,worklist.xml will not saved in data file for interactive runs.");
                    }
                    else
                    {
                        m_WDMForInterActiveSample.Initialize();

                        m_WDMForInterActiveSample.CreateWorklist(string.Empty);

                        // SetInterExecFields fills this from the run-execution XML.
                        // UpdateSampleAndExecInfo later copies its user name, run type and ready
                        // timeout into the worklist execution info.
                        m_InteractiveSmpExecInfo = new AGTPICWORKLISTLib.SWkl_InteractiveSampleExecutionInfo();
                    }
                }
            }
            catch (System.Exception ex)
            {
                // The exception is traced with its message and rethrown unchanged, so the caller
                // sees the original stack trace.
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(TR_MASK, FUNC_NAME, ex.Message);
                throw;
            }
            finally
            {
                // Exit is traced in finally, so every Entry has a matching Exit whether
                // construction succeeded or threw.
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(TR_MASK, FUNC_NAME);
            }
        }

        /// <summary>
        /// Destructor for this class.
        /// </summary>
        ~AgtVoySampleDataMgr()
        {
            // Finalizer that drops the helper references and releases the COM wrappers of the
            // three worklist managers. The garbage collector decides when it runs, on its own
            // finalizer thread.
            string FUNC_NAME = "AgtVoySampleDataMgr::~AgtVoySampleDataMgr()";
            const int TR_MASK = 1;
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(TR_MASK, FUNC_NAME);

                this.m_SampleInfoStringMgr = null;

                this.m_SystemHelper = null;
                
                if (m_WklDM != null)
                {
                    // IsComObject guards ReleaseComObject, which throws ArgumentException for an
                    // object that is not a COM wrapper. Each field is then set to null, so nothing
                    // in this instance reaches the released wrapper.
                    if (System.Runtime.InteropServices.Marshal.IsComObject(m_WklDM))
                    {
                      System.Runtime.InteropServices.Marshal.ReleaseComObject(m_WklDM);                    
                    }

                    m_WklDM = null;
                }

                if (m_WDMFromWorklist != null)
                {
                    if (System.Runtime.InteropServices.Marshal.IsComObject(m_WDMFromWorklist))
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(m_WDMFromWorklist);
                    }
                    m_WDMFromWorklist = null;
                }

                if (m_WDMForInterActiveSample != null)
                {
                    if (System.Runtime.InteropServices.Marshal.IsComObject(m_WDMForInterActiveSample))
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(m_WDMForInterActiveSample);
                    }
                    m_WDMForInterActiveSample = null;
                }          
            }
            catch (System.Exception ex)
            {
                // Exceptions are traced and not rethrown, because an exception that escapes a
                // finalizer terminates the process.
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(TR_MASK, FUNC_NAME, ex.Message);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(TR_MASK, FUNC_NAME);
            }
        }

    #region VCommandServer Implementation
            
        /// <summary>
        /// Initializes the SampleDataMgr component: schema path, compliance mode and acquisition software version.
        /// </summary>
        void IAgtVoySampleDataMgr.Initialize()
        {
            // Sets up three things later runs depend on: the sample-info manager's schema folder,
            // the compliance mode and the cached software version string. Call it once before the
            // first run. JobRunEnded relies on m_complianceOn and m_hashSign, and JobRunStarted
            // writes m_AcqSoftwareVersion into Contents.xml.
            string FUNC_NAME = "AgtVoySampleDataMgr::IAgtVoySampleDataMgr.Initialize()";
            const int TR_MASK = 1;
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(TR_MASK, FUNC_NAME);
                
                // One can call these methods in constructor also. Could not call it in constructor because, at that time, AgtVoyCore has not distributed the values.  
                // Schema Core folder for schema files
                this.m_SampleInfoStringMgr.SetSchemaPath(GetSchemasCorePath());
                          
                // Check if compliance is on.
                if (this.m_SystemHelper.IsComplianceOn())
                {
                
                    // With compliance on, the hash component created here is used in JobRunEnded
                    // to hash the data folder of each acquisition run. SaveInteractiveSample and
                    // SaveSample also take the operator name from SetUserName instead of the
                    // run-execution data.
                    this.m_complianceOn = true;
                    Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceInfo(TR_MASK, FUNC_NAME, "Compliance is ON" );
                    m_hashSign = new Agilent.MSAcquisition.HashSignature.CHashComponent();
                    if (m_hashSign == null)
                    {
                        Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceInfo(TR_MASK, FUNC_NAME, "Failed to create hash signature component. Hence setting compliance Off" );
                        m_complianceOn = false;
                    }
                }
                else
                {
                    // With compliance off, JobRunEnded writes no hash, and the operator name comes
                    // from the run-execution data or the worklist execution info.
                    this.m_complianceOn = false;
                }
                // Cache the acquisition software version.
                this.m_AcqSoftwareVersion = GetAcqSoftwareVersion();
            }
            catch (System.Exception ex)
            {
                // Any failure, including one from the system helper, is traced. It is then
                // rethrown as a new exception carrying the initialization resource message, with
                // the original kept as InnerException.
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(TR_MASK, FUNC_NAME, 
                    Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_ERR_INIT_FAILED + " Exception:-" + ex.Message);
                throw new System.Exception(Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_ERR_INIT_FAILED, ex);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(TR_MASK, FUNC_NAME);
            }            
        }


        /// <summary>
        /// Stores  the instrument name.
        /// </summary>
        void IAgtVoySampleDataMgr.StoreInstrumentName(string instrumentName)
        {
            // Keeps the name for later writes. SaveInteractiveSample adds it as the InstrumentName
            // sample field and SaveSample appends it for worklist runs. JobRunStarted writes it
            // into the InstrumentName node of Contents.xml for acquisition runs. The value is
            // stored as given, null included.
            string FUNC_NAME = "AgtVoySampleDataMgr::IAgtVoySampleDataMgr.StoreInstrumentName()";
            const int TR_MASK = 1;
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(TR_MASK, FUNC_NAME);
                m_InstrumentName = instrumentName;
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(TR_MASK, FUNC_NAME, 
                    Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_ERR_INSTRNAME_STORE_FAILED + " Exception:- " + ex.Message);
                throw new System.Exception(Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_ERR_INSTRNAME_STORE_FAILED, ex);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(TR_MASK, FUNC_NAME);
            }
        }
        /// <summary>
        /// Sets the user name.
        /// </summary>
        /// <remarks>If a UI is hosting UnAttended component, then the UI will set the user name through this method.</remarks>
        void IAgtVoySampleDataMgr.SetUserName(string userName)
        {
            // The name goes to m_ComplianceUserName, which this class reads as the operator name
            // when compliance is on. Null and empty are both stored as an empty string.
            string FUNC_NAME = "AgtVoySampleDataMgr::IAgtVoySampleDataMgr.SetUserName";
            const int TR_MASK = 1;
            
            Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(TR_MASK, FUNC_NAME);
            try
            {
                if (!string.IsNullOrEmpty(userName))
                {
                    m_ComplianceUserName = userName;
                }
                else
                {
                    m_ComplianceUserName = string.Empty;
                }
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(TR_MASK, FUNC_NAME, "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(TR_MASK, FUNC_NAME);
            }
        }

        /// <summary>
        /// Sets sample information.
        /// </summary>
        /// <remarks>Acquisition CoreLayer will use this method set the sample info.</remarks>
        void IAgtVoySampleDataMgr.SetSampleInfo(string samplInfoXMLString, string runExecInfoXMLString)
        {
            // Caches both XML strings for the interactive path. The sample XML is parsed into the
            // sample-info manager's cache, and SetInterExecFields reads operator name, run type,
            // auto-increment and ready timeout from the execution XML. JobRunStarted with batch id
            // -1 returns without doing anything unless both strings are non-empty, so this call
            // has to come first.
            string FUNC_NAME = "AgtVoySampleDataMgr::IAgtVoySampleDataMgr.SetSampleInfo";
            const int TR_MASK = 1;
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(TR_MASK, FUNC_NAME);
                m_SampleInfXMLString = samplInfoXMLString;
                m_RunExecInfoXMLString = runExecInfoXMLString;
                // SaveInteractiveSample later clears this cache and parses m_SampleInfXMLString
                // again before adding its system fields.
                this.m_SampleInfoStringMgr.CacheSampleInfoFromXMLString(m_SampleInfXMLString);

                // Create interactive worklist info..
                SetInterExecFields();
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(TR_MASK, FUNC_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(TR_MASK, FUNC_NAME);
            }						
        }
        /// <summary>
        /// A job run starts asynchronously when a sample is injected by MSHHD.
        /// </summary>		
        void IAgtVoySampleDataMgr.JobRunStarted(int wklBatchId, int jobId)
        {
            // Prepares the data folder at run start. With batch id -1 it works from the cached
            // sample XML: it creates the folder, copies method folders, and writes sample_info.xml
            // and the Contents.xml fields. Otherwise it reads the sample from the supplied
            // worklist manager, resolves the run type, expands method paths, creates the folder,
            // copies methods and stores the sample into the standalone worklist. The m_RunType set
            // here steers every later step until ExecutionCompleted.
            string FUNC_NAME = "AgtVoySampleDataMgr::IAgtVoySampleDataMgr.JobRunStarted()";
            const int TR_MASK = 1;
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(TR_MASK, FUNC_NAME);
                //Set the default injection volume to the initial value
                m_InjectionVolume= -1;
                
                // -1 is the value that UpdateInteractiveSampleInformation and SaveSample look for
                // in the stored "Inj Vol (µl)" field before putting m_InjectionVolume in its
                // place. Resetting it here drops any volume left from the previous run until
                // SetSampleInfoField supplies one.
                string strMethod = string.Empty;
                string strDAMethod = string.Empty;
                string strPath = string.Empty;
               
                string errMessage = string.Empty;
                // Every GetSampleInfoField call in this class takes the field's value from the
                // second out argument. In this method the other four outputs are not used.
                string datacategory = null, fieldname = null, DisplayName = null, fieldvalue = null, units = null;


                //if no batch run, the data path folder is created from the sample info.
                if(wklBatchId == -1)
                {
                    // No night shift batch, paths not yet expanded..
                    if (string.IsNullOrEmpty(m_SampleInfXMLString) || string.IsNullOrEmpty(m_RunExecInfoXMLString))
                    {
                        // Without both strings there is nothing to build from, so the method
                        // returns after tracing and no data folder is created.
                        Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceInfo(TR_MASK, FUNC_NAME, "Sample and run info null. Exiting.");
                        return;
                    }

                    // extract the run type from SampleInfo.
                    m_SampleInfoStringMgr.GetSampleInfoField("Method Type", out datacategory, out fieldname, out DisplayName, out fieldvalue, out units);
                    // The "Method Type" value becomes m_RunType. CreateDataPathFolder accepts only
                    // "Acquisition Only", "Both Acquisition and DA" or "DA Only" and throws for
                    // any other text.
                    strDAMethod = fieldname;
                    m_RunType = strDAMethod;
                    // Must run before the copies below. It sets m_CurrDataFilePath and creates the
                    // AcqData or Reprocessing subfolder that the Directory.Exists checks depend
                    // on.
                    CreateDataPathFolder(wklBatchId, jobId, m_RunType);
                    //if DA only run,  the method will end up in the reprocessing folder..                    
                    if (m_RunType == "DA Only")
                    {
                        // A DA-only run works inside an existing data folder. The acquisition
                        // method goes to Reprocessing\<method folder name> and the override DA
                        // method to Reprocessing\MethodDA\<name>. No run timer is started on this
                        // path.
                        string strAcqMethodName = string.Empty;
                        m_SampleInfoStringMgr.GetSampleInfoField("Method", out datacategory, out fieldname, out DisplayName, out fieldvalue, out units);
                        strMethod = fieldname;
                        // If the data folder is absent, nothing is copied and no error is raised.
                        if (System.IO.Directory.Exists(m_CurrDataFilePath))
                        {
                            strPath = System.IO.Path.Combine(m_CurrDataFilePath, "Reprocessing"); 
                            if (!string.IsNullOrEmpty(strMethod))
                            {
                                // The leaf name is everything after the last backslash or platform
                                // separator. For "D:\Methods\Test.m" the last separator is at
                                // index 10, so Substring(11) yields "Test.m". A name with no
                                // separator is used whole.
                                int nIndex = strMethod.LastIndexOfAny(new char[] { '\\', System.IO.Path.DirectorySeparatorChar });
                                if (nIndex < 0)
                                {
                                    nIndex = 0;
                                }
                                else
                                {
                                    nIndex++;
                                }
                                strAcqMethodName = strMethod.Substring(nIndex);
                                //  Create folder the folder structure - "[DataFileName].d\\Reprocessing\\Method.m"
                                strPath = System.IO.Path.Combine(strPath, strAcqMethodName);
                                // The destination folder is created even when the source method
                                // folder is missing, so the structure exists either way. When the
                                // source exists, CopyFolder deletes and recreates that destination
                                // before copying.
                                System.IO.Directory.CreateDirectory(strPath);
                                if (System.IO.Directory.Exists(strMethod))
                                {
                                    //  Copy Entire folder. (all files and folders)
                                    CopyFolder(strMethod, strPath);
                                }
                            }
                            // strPath was extended with the method name above, so it is reset to
                            // the Reprocessing folder before the DA method path is built.
                            strPath = System.IO.Path.Combine(m_CurrDataFilePath, "Reprocessing");

                            string strDAMethodName = string.Empty;
                            m_SampleInfoStringMgr.GetSampleInfoField("Override DA Method", out datacategory, out fieldname, out DisplayName, out fieldvalue, out units);
                            strDAMethod = fieldname;
                            if (!string.IsNullOrEmpty(strDAMethod))
                            {
                                int nIndex = strDAMethod.LastIndexOfAny(new char[] { '\\', System.IO.Path.DirectorySeparatorChar });
                                if (nIndex < 0)
                                {
                                    nIndex = 0;
                                }
                                else
                                {
                                    nIndex++;
                                }
                                strDAMethodName = strDAMethod.Substring(nIndex);
                                //  Create folder the folder structure - "[DataFileName].d\\Reprocessing\\MethodDA\\Method.m"
                                strPath = System.IO.Path.Combine(strPath, "MethodDA");
                                strPath = System.IO.Path.Combine(strPath, strDAMethodName);
                                System.IO.Directory.CreateDirectory(strPath);
                                if (System.IO.Directory.Exists(strDAMethod))
                                {
                                    //  Copy Entire folder. (all files and folders).  
                                    CopyFolder(strDAMethod, strPath);
                                }
                            }
                        }
                    }
                    else
                    {
                        // For acquisition runs only the override DA method is copied, into
                        // AcqData\MethodDA\<name>; the acquisition method itself is not copied.
                        // The run timer then starts by storing the current tick count in
                        // m_RunDuration. SetAcquisitionStatus turns that into an elapsed time when
                        // the state goes from 1 to 2.
                        strPath = string.Empty;
                        string strDAMethod1 = string.Empty;
                        m_SampleInfoStringMgr.GetSampleInfoField("Override DA Method", out datacategory, out fieldname, out DisplayName, out fieldvalue, out units);
                        strDAMethod = fieldname;
                        if (System.IO.Directory.Exists(m_CurrDataFilePath))
                        {
                            strPath = System.IO.Path.Combine(m_CurrDataFilePath, "AcqData");
                            if (!string.IsNullOrEmpty(strDAMethod))
                            {
                                int nIndex = strDAMethod.LastIndexOfAny(new char[] { '\\', System.IO.Path.DirectorySeparatorChar });
                                if (nIndex < 0)
                                {
                                    nIndex = 0;
                                }
                                else
                                {
                                    nIndex++;
                                }
                                strDAMethod1 = strDAMethod.Substring(nIndex);
                                //  Create folder the folder structure - [DataFileName].d\\AcqData\\MethodDA\\Method.m				
                                strPath = System.IO.Path.Combine(strPath, "MethodDA");
                                strPath = System.IO.Path.Combine(strPath, strDAMethod1);
                                System.IO.Directory.CreateDirectory(strPath);
                                if (System.IO.Directory.Exists(strDAMethod))
                                {
                                    //  Copy Entire folder. (all files and folders).  
                                    CopyFolder(strDAMethod, strPath);
                                }
                            }
                        }
                        //  Set Run timer
                        m_RunDuration = System.DateTime.Now.Ticks;
                    }
                    //Save the sample info and worklist to appropriate folders.
                    SaveInteractiveSample();

                    // update only for acqusition run.  DA only run don't have *.acaml file.
                    if (m_RunType == "Acquisition Only" || m_RunType == "Both Acquisition and DA")
                    {
                        //Set the Run Mode Lock information into Contents files
                        SetLockedModeRun(m_LockedMode);
                        // Set instrument name and acquisition software version into Contents.xml file.
                        SetInstrumentNameAndAcqVersion(m_InstrumentName, m_AcqSoftwareVersion);
                    }
                    // This final step runs after the data folder and sample_info.xml are in place,
                    // and, for acquisition runs, after the LockedMode, InstrumentName and
                    // AcqSoftwareVersion nodes of Contents.xml. Those Contents.xml writes are
                    // skipped for DA-only runs, because CreateDataPathFolder copies Contents.xml
                    // only for acquisition run types.
                    StoreInteractiveSampleAsWorklist();
                }
                else
                {
                    // Worklist runs need the manager given to SetWorklistDataManager. Without it
                    // the run fails with the not-set resource message.
                    if (null == m_WDMFromWorklist)
                    {
                        Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceInfo(TR_MASK, FUNC_NAME, "WDM is not set. Exiting.");
                        throw new System.Exception(Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_ERR_WDM_NOT_SET);
                    }
                    // From worklist (sample info and run info will be there in WDM.                    
                    AGTPICWORKLISTLib.SWkl_JobData runJob = m_WDMFromWorklist.get_Job(wklBatchId, jobId);
                    // Batch jobs are rejected with an exception and sample jobs are processed. Any
                    // other job type, such as a script job, passes through this method without
                    // touching disk.
                    if (runJob.m_enumJobType == AGTPICWORKLISTLib.EnumJobType.EnumJobTypeBatch)
                    {
                        errMessage = Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_ERR_NO_BATCH_SUPPORT;
                        Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceInfo(TR_MASK, FUNC_NAME, errMessage);
                        throw new System.Exception(errMessage);
                    }
                    else if (runJob.m_enumJobType == AGTPICWORKLISTLib.EnumJobType.EnumJobTypeSample)
                    {
                        string runType = null;
                        // If method execution type defined at sample level yes use otherwise use from execution info.
                        AGTPICWORKLISTLib.SWkl_SampleInfo samplInfo = m_WDMFromWorklist.get_Sample(wklBatchId, jobId);
                        // A sample whose execution type is "Method No Override" inherits the type
                        // from the worklist execution info. Any other value, for example "DA
                        // Only", applies to this sample alone.
                        if (samplInfo.m_bstrMethodExecutionType.Equals("Method No Override"))
                        {
                            AGTPICWORKLISTLib.SWkl_WorklistExecutionInfo wklExecInfo = m_WDMFromWorklist.WorklistExecutionInfo;
                            runType = wklExecInfo.m_bstrMethodExecutionType;
                        }
                        else
                        {
                            runType = samplInfo.m_bstrMethodExecutionType;
                        }

                        // m_RunType is set before CreateDataPathFolder and the checks below. In
                        // this branch CreateDataPathFolder itself uses the runType argument.
                        m_RunType = runType;

                        // Create folder structure with respect to run type.
                        CreateDataPathFolder(wklBatchId, jobId, runType);

                        // Expand the acq and DA methods using the overriden and wkl path from WklExecutioninfo params.
                        this.SetExpandedMethodPaths(wklBatchId, jobId);

                        // update only for acqusition run.  DA only run don't have *.acaml file.
                        if (m_RunType.Equals("Acquisition Only") || m_RunType.Equals("Both Acquisition and DA"))
                        {
                            //Set the Run Mode Lock information into Contents files
                            SetLockedModeRun(m_LockedMode);

                            // Set instrument name and acq version Info.
                            SetInstrumentNameAndAcqVersion(m_InstrumentName, m_AcqSoftwareVersion);

                            //Set the Run Timer.
                            m_RunDuration = System.DateTime.Now.Ticks;
                        }
                        
                        // For DA only run just copy the method to reproccesing folder.
                        if (m_RunType == "DA Only")
                        {
                            //  Copy Method Folder.
                            CopyMethodsFolder(wklBatchId, jobId);
                        }
                        else
                        {
                            // Acquisition run types copy only the expanded DA method, into
                            // AcqData\MethodDA\<name>; DA-only runs went through CopyMethodsFolder
                            // instead. StoreSampleInformation then copies the sample into m_WklDM.
                            // The current batch id is kept in m_LastSampleRunFromBatchId for
                            // ExecutionCompleted's abort path.
                            string strReprocessDAPath = string.Empty;
                            string strDAMethodName = string.Empty;
                            if (System.IO.Directory.Exists(m_CurrDataFilePath))
                            {
                                strReprocessDAPath = System.IO.Path.Combine(m_CurrDataFilePath, "AcqData");
                                if (!string.IsNullOrEmpty(m_ExpandedDAMethod))
                                {
                                    int nIndex = m_ExpandedDAMethod.LastIndexOfAny(new char[] { '\\', System.IO.Path.DirectorySeparatorChar });
                                    if (nIndex < 0)
                                    {
                                        nIndex = 0;
                                    }
                                    else
                                    {
                                        nIndex++;
                                    }
                                    // m_ExpandedDAMethod comes from SetExpandedMethodPaths. It is
                                    // either rooted as written in the worklist or joined to the
                                    // execution info's DA method folder, and an empty value skips
                                    // the copy.
                                    strDAMethodName = m_ExpandedDAMethod.Substring(nIndex);
                                    //  Create folder the folder structure - [DataFileName].d\\AcqData\\MethodDA\\Method.m				
                                    strReprocessDAPath = System.IO.Path.Combine(strReprocessDAPath, "MethodDA");
                                    strReprocessDAPath = System.IO.Path.Combine(strReprocessDAPath, strDAMethodName);
                                    System.IO.Directory.CreateDirectory(strReprocessDAPath);
                                    if (System.IO.Directory.Exists(m_ExpandedDAMethod))
                                    {
                                        //  Copy Entire folder. (all files and folders).  
                                        CopyFolder(m_ExpandedDAMethod, strReprocessDAPath);
                                    }
                                }
                            }
                        }
                   
                        // Store Sample in sample_info
                         StoreSampleInformation(wklBatchId, jobId);
                        
                        //Keep the last used batchid so that saveSample can be done
                        m_LastSampleRunFromBatchId = m_CurrwklBatchId;
                    }
                }
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(TR_MASK, FUNC_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(TR_MASK, FUNC_NAME);
            }      
        }

        /// <summary>
        /// Job run end
        /// </summary>
        /// <param name="wklBatchID">Worklist batch id</param>
        /// <param name="jobID">Job id</param>
        void IAgtVoySampleDataMgr.JobRunEnded(int wklBatchID, int jobID)
        {
            // Finishes the run's records. Interactive runs (batch -1) get their completion flag,
            // acquisition time and injection volume saved to sample_info.xml and Worklist.xml.
            // Worklist sample runs get the same through m_WklDM. With compliance on, acquisition
            // runs then get a hash over the data folder, computed after those files have been
            // rewritten.
            string FUNC_NAME = "AgtVoySampleDataMgr::IAgtVoySampleDataMgr.JobRunEnded()";
            const int TR_MASK = 1;
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(TR_MASK, FUNC_NAME);
                // Any other batch id reads the job type from m_WDMFromWorklist. Script jobs fall
                // through without updating any file.
                if (-1 == wklBatchID)
                {
                    // update the General parameters to Contents.xml file
                    UpdateInteractiveSampleInformation();
                }
                else if (AGTPICWORKLISTLib.EnumJobType.EnumJobTypeSample == m_WDMFromWorklist.get_Job(wklBatchID, jobID).m_enumJobType)
                {
                    // update the General parameters in Contents.xml file and WorkList.xml file
                    UpdateSampleInformation(wklBatchID, jobID);
                }

                if (m_complianceOn == true )
                {
                    if( m_RunType.Equals("Acquisition Only") || m_RunType.Equals("Both Acquisition and DA"))
                    {
                        // The hash covers m_CurrDataFilePath, which ExecutionCompleted clears in
                        // its finally block. It has to be generated here, while the path is still
                        // set.
                        m_hashSign.GenerateHash (m_CurrDataFilePath, string.Empty );

                        Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceInfo(TR_MASK, FUNC_NAME, "Generated checksum for : " + m_CurrDataFilePath );
                    }
                    else
                    {
                        Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceInfo(TR_MASK, FUNC_NAME, "It is a DA only run, so no checksum generated for : " + m_CurrDataFilePath );                        
                    }
                }
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(TR_MASK, FUNC_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(TR_MASK, FUNC_NAME);
            }
        }

        /// <summary>
        /// Executions completed.
        /// </summary>
        void IAgtVoySampleDataMgr.ExecutionCompleted(bool success)
        {
            // Closes out the run. On failure it records the sample as not completed: interactive
            // runs through the sample-info cache and the interactive worklist, worklist runs
            // through m_WklDM and SaveSample. Whether it succeeds or throws, the finally block
            // resets the run flags, clears m_CurrDataFilePath and both ids, and closes both
            // worklists.
            string FUNC_NAME = "AgtVoySampleDataMgr::IAgtVoySampleDataMgr.ExecutionCompleted()";
            const int TR_MASK = 1;
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(TR_MASK, FUNC_NAME);

                //If run is not successful then set appropriate status and save to worklist.xml.	
                if (!success) //run aborted or terminated.
                {
                    // Only batch id -1 takes the interactive abort path. Any other value,
                    // including the reset value, takes the worklist path below.
                    if (-1 == m_CurrwklBatchId)
                    {
                        // Open the sample info xml and worklist.xml to update the run completed flag status.
                        string strSampleInfo = null;
                        string strWorkListInfo = null;
                        // Acquisition runs keep their records under AcqData and DA-only runs under
                        // Reprocessing, matching where SaveInteractiveSample and
                        // UpdateInteractiveSampleInformation wrote them.
                        if (m_RunType == "Acquisition Only" || m_RunType == "Both Acquisition and DA")
                        {
                            strSampleInfo = System.IO.Path.Combine(System.IO.Path.Combine(m_CurrDataFilePath, "AcqData"), "sample_info.xml");
                            strWorkListInfo = System.IO.Path.Combine(System.IO.Path.Combine(m_CurrDataFilePath, "AcqData"), "Worklist.xml");
                        }
                        else
                        {
                            strSampleInfo = System.IO.Path.Combine(System.IO.Path.Combine(m_CurrDataFilePath, "Reprocessing"), "sample_info.xml");
                            strWorkListInfo = System.IO.Path.Combine(System.IO.Path.Combine(m_CurrDataFilePath, "Reprocessing"), "Worklist.xml");
                        }

                        // "0" marks the run not completed, the same text SaveInteractiveSample
                        // wrote at start; the normal run-end path writes "-1" instead.
                        m_SampleInfoStringMgr.UpdateSampleInfoField("RunCompletedFlag", "0");
                        m_SampleInfoStringMgr.SaveSampleInfoFromCache(strSampleInfo);

                        // Saving the file again.. to save the sampleand execution info...
                        m_WDMForInterActiveSample.set_SampleRunCompleted(0,1,false);  
                        // The interactive sample was just marked not completed as batch 0, job 1,
                        // the same ids the run-end path uses.
                        UpdateUserName(ref m_WDMForInterActiveSample); 
                        
                        // File.Delete fails on a read-only file, so the attributes are first reset
                        // to Normal. SaveWorklist then writes a fresh copy.
                        if (System.IO.File.Exists(strWorkListInfo))
                        {//  Remove read only option.
                            System.IO.FileInfo fileInfoWkl = new System.IO.FileInfo(strWorkListInfo);
                            fileInfoWkl.Attributes = System.IO.FileAttributes.Normal;
                            //  Delete file
                            System.IO.File.Delete(strWorkListInfo);
                        }
                        m_WDMForInterActiveSample.SaveWorklist(strWorkListInfo);
                    }
                    else
                    {
                        //only thing, setruncompleted
                        m_WklDM.set_SampleRunCompleted(m_LastSampleRunFromBatchId, m_CurrJobId, false);
                        // The batch id recorded at run start and m_CurrJobId from AddSample
                        // identify the sample inside m_WklDM. m_CurrWklFile is the Worklist.xml
                        // path that StoreSampleInformation or UpdateSampleInformation last saved,
                        // so the aborted state overwrites that same file.
                        UpdateUserName(ref m_WklDM);
                        m_WklDM.SaveWorklist(m_CurrWklFile);
                        // The folder name tells SaveSample which subfolder of the data folder gets
                        // sample_info.xml: AcqData for acquisition runs, Reprocessing for DA-only
                        // runs.
                        string szFolderName = "AcqData";
                        if (m_RunType == "Acquisition Only" || m_RunType == "Both Acquisition and DA")
                        {
                             szFolderName = "AcqData";                           
                        }
                        else
                        {
                            szFolderName = "Reprocessing";
                           
                        }
                        SaveSample(ref szFolderName, ref m_WklDM, m_LastSampleRunFromBatchId, m_CurrJobId);
                    }

                }
                //Clear the sampleinfoString.
                m_SampleInfoStringMgr.ClearSaveXMLString();
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(TR_MASK, FUNC_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                // reset private vars used to store in-process job info.
                m_bInRun = false;
                m_LockedMode = false;
                m_CurrDataFilePath = string.Empty;
                m_CurrwklBatchId = -987654321; 
                m_CurrJobId = -987654321;
                m_LockedMode = false;

                // CloseWorklist runs on both managers after every execution, successful or not,
                // once the run's files have been written.
                if (null != m_WklDM)
                {
                    m_WklDM.CloseWorklist();
                }

                if (null != m_WDMForInterActiveSample)
                {
                    m_WDMForInterActiveSample.CloseWorklist();
                }

                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(TR_MASK, FUNC_NAME);
            }
        }

        /// <summary>
        /// Sets the acquisition time.
        /// </summary>
        void IAgtVoySampleDataMgr.SetAcquisitionTime(string dataFilePath, DateTime acqTime)
        {
            // Thin interface wrapper. It traces entry and exit and forwards to the private
            // SetAcquisitionTime, which writes into AcqData\Contents.xml of the given folder, or
            // of the current run's folder when the path is empty.
            string FUNC_NAME = "AgtVoySampleDataMgr::IAgtVoySampleDataMgr.SetAcquisitionTime()";
            const int TR_MASK = 1;
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(TR_MASK, FUNC_NAME);
                SetAcquisitionTime( dataFilePath, acqTime );
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(TR_MASK, FUNC_NAME, ex.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(TR_MASK, FUNC_NAME);
            }
        }

        /// <summary>
        /// Sets the acquisition status.
        /// </summary>
        void IAgtVoySampleDataMgr.SetAcquisitionState(string dataFilePath, int acqState)
        {
            // Thin wrapper around SetAcquisitionStatus, which holds the accepted state changes and
            // the run-duration update.
            string FUNC_NAME = "AgtVoySampleDataMgr::IAgtVoySampleDataMgr.SetAcquisitionState()";
            const int TR_MASK = 1;
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(TR_MASK, FUNC_NAME);
                SetAcquisitionStatus( dataFilePath, acqState );
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(TR_MASK, FUNC_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(TR_MASK, FUNC_NAME);
            }
        }

        /// <summary>
        /// Gets Run Mode for data file.
        /// </summary>
        void IAgtVoySampleDataMgr.GetRunModeForDataFile(string dataFilePath, out bool locked)
        {
            // Reports whether Contents.xml in the given data folder has LockedMode "-1". It never
            // throws: any failure, such as a missing file, is traced and reported as unlocked
            // (false).
            bool defvalue = false;
            
            string FUNC_NAME = "AgtVoySampleDataMgr::IAgtVoySampleDataMgr.GetRunModeForDataFile()";
            const int TR_MASK = 1;
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry( TR_MASK, FUNC_NAME );
                locked = GetLockedRunMode( dataFilePath );
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(TR_MASK, FUNC_NAME, ex.Message);
                locked = defvalue;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(TR_MASK, FUNC_NAME);
            }
        }

        /// <summary>
        /// Launches the data analysis
        /// </summary>
        void IAgtVoySampleDataMgr.LaunchDataAnalysis(string dataFilePath)
        {
            // Opens a data folder in the data analysis program. It checks the folder with
            // IsValidDataFile, finds the program's home folder in the registry, and checks that
            // the executable exists under home\bin. It then starts the program with the "/r"
            // switch and the data path. Each failure is raised as a user-message exception.
            string FUNC_NAME = "AgtVoySampleDataMgr::IAgtVoySampleDataMgr.LaunchDataAnalysis";
            const int TR_MASK = 1;
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(TR_MASK, FUNC_NAME);

                string strArcherHome = null;
                string strArcherExe = null;
                string strArcherSwitches = "/r";

                // Check if it is valid datafile, 
                // - if it is in use i.e. acquisition is in progress it would return false.
                // - if it corrupt , it could return exception or false..

                bool isValidDataFile = IsValidDataFile(dataFilePath);
                // IsValidDataFile also throws for a missing or unreadable Contents.xml, so the
                // launch can end through that exception as well as through this check.
                if (!isValidDataFile)
                {
                    Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(3, FUNC_NAME, "Invalid Data File.");
                    throw new Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyException(
                        new Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyUserMessage(Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.UserMessageType.Error,
                        Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_ERR_INVALID_DATAFILE));
                }

                // Get archer home folder from windows registry.
                strArcherHome = GetArcherHome();

                //  Bin Path for Archer Exe File.
                strArcherExe = System.IO.Path.Combine(strArcherHome, "bin");

                //  Data Analysis Exe File.
                strArcherExe = System.IO.Path.Combine(strArcherExe, "AgtQual.exe");

                // A home folder found in the registry is not enough: the executable must exist
                // under its bin folder, or a not-installed user message is raised.
                if (!System.IO.File.Exists(strArcherExe))
                {
                    Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceInfo(TR_MASK, FUNC_NAME,"Data analysis is not installed on the machine. Please check if Qual is installed properly.");
                    throw new Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyException(
                        new Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyUserMessage(Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.UserMessageType.Error,
                        Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_ERR_DA_NOT_INSTALLED));
                }

                strArcherExe = "\"" + strArcherExe + "\"";

                System.Diagnostics.ProcessStartInfo procStartInfo = null;                
                procStartInfo = new System.Diagnostics.ProcessStartInfo(strArcherExe);
                // Quotes inside the data path are removed before the path is wrapped in quotes, so
                // it arrives as one argument. For C:\Data\Run 1.d the arguments become /r
                // "C:\Data\Run 1.d".
                procStartInfo.Arguments = strArcherSwitches  + " \"" + dataFilePath.Replace("\"", string.Empty) + "\"";
                
                System.Diagnostics.Process proc = new System.Diagnostics.Process();
                proc.StartInfo = procStartInfo;
                
                // Start launches the program and returns at once. This method neither waits for it
                // nor reads its exit code.
                proc.Start();

                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceInfo(TR_MASK, FUNC_NAME, "Qual launched successfully.");
            }
            catch (System.Exception e)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(TR_MASK, FUNC_NAME, e.ToString());
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(TR_MASK, FUNC_NAME);
            }
        }

        /// <summary>
        /// IAgtVoySampleDataMgr derived method
        /// </summary>
        /// <param name="wdm"></param>
        void IAgtVoySampleDataMgr.SetWorklistDataManager(AGTPICWORKLISTLib.IAgtPicWklDataManager wdm)
        {
            // Stores the worklist manager that worklist runs read samples from. A null argument is
            // ignored, so a manager set earlier stays in use.
            string FUNC_NAME = "AgtVoySampleDataMgr::IAgtVoySampleDataMgr.SetWorklistDataManager()";
            const int TR_MASK = 1;
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(TR_MASK, FUNC_NAME);

                if (null != wdm)
                    m_WDMFromWorklist = wdm;
                
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(TR_MASK, FUNC_NAME, ex.Message);
                throw;   
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(TR_MASK, FUNC_NAME);
            }            
        }

        /// <summary>
        /// IAgtVoySampleDataMgr derived method
        /// </summary>
        /// <param name="dataFilePath"></param>
        /// <param name="value"></param>
        void IAgtVoySampleDataMgr.SaveInstrConfigInfo(string dataFilePath, Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.IDataFileInfo[] value )
        {
            // Merges device configuration into the data folder. It reads the existing
            // configuration and appends one parameter row per entry, plus one device row per
            // device id not yet present, then writes the result back. The file is written even for
            // a null or empty array. An empty path throws ArgumentException before anything is
            // read.
            string FUNC_NAME = "AgtVoySampleDataMgr.SaveInstrConfigInfo";
            const int TR_MASK = 1;
      
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(TR_MASK, "AgtVoySampleDataMgr::IAgtVoySampleDataMgr.SaveInstrConfigInfo");
                
                if ( string.IsNullOrEmpty( dataFilePath ) )
                {
                    Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceError( TR_MASK, FUNC_NAME, "Data file path is null or empty device config info cannot be written." );
                    throw new System.ArgumentException( "Data file path is null or empty device config info cannot be written.", "dataFilePath" );
                }

                Agilent.MSAcquisition.SampleInfoRW.DeviceConfigInformation deviceConfigInfo = new Agilent.MSAcquisition.SampleInfoRW.DeviceConfigInformation();            

                // read whatever config info exists from file.
                deviceConfigInfo.ReadDeviceConfig( dataFilePath );            

                if ( null != value && 0 < value.Length )
                {
                    // Save only the acquired value but not optimum value
                    for ( int index = 0; index < value.Length; index++ )
                    {
                        Agilent.MSAcquisition.SampleInfoRW.DeviceConfigInformation.ParameterRow newParam = deviceConfigInfo.Parameter.NewParameterRow();

                        newParam.DeviceID = value[index].DeviceId;
                        newParam.ResourceID = value[index].ResourceId;
                        newParam.ResourceName = value[index].ResourceName;
                        newParam.Units = value[index].Unit;
                        // Value is read through IDataFileParamInfo, so every entry must also
                        // implement that interface. An entry that does not makes the cast throw
                        // InvalidCastException, and nothing is written.
                        newParam.Value = ((Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.IDataFileParamInfo)value[index]).Value;
                        newParam.DisplayName = value[index].DisplayName;

                        deviceConfigInfo.Parameter.AddParameterRow( newParam );

                        // The device lookup runs after the parameter row is added, so several
                        // parameters from one device share a single device row. A device already
                        // in the file is not added again.
                        if ( null == deviceConfigInfo.Device.FindByDeviceID( value[index].DeviceId ) )
                        {
                            Agilent.MSAcquisition.SampleInfoRW.DeviceConfigInformation.DeviceRow devInfo = deviceConfigInfo.Device.NewDeviceRow();
                            devInfo.DeviceID = value[index].DeviceId;
                            devInfo.DisplayName = value[index].DeviceDisplayName;
                            deviceConfigInfo.Device.AddDeviceRow( devInfo );
                        }

                    }                                    
                   
                    // AcceptChanges commits the added rows in the configuration's tables before
                    // WriteDeviceConfig writes them out.
                    deviceConfigInfo.AcceptChanges();   
                }
                else
                {
                    Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceInfo( TR_MASK, FUNC_NAME, "Device config information not available, only DeviceConfigInfo.xml will be created into the data file " + dataFilePath );
                }
                
                // write always - so that DeviceConfigInfo.xml blank file gets created in data file folder even if no value.
                deviceConfigInfo.WriteDeviceConfig( dataFilePath );                         
            }
            catch ( System.Exception ex )
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException( TR_MASK, FUNC_NAME, ex.ToString() );
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit( TR_MASK, FUNC_NAME );
            }											
        }        

        #endregion

        #region NonInterface Private Methods

        /// <summary>
        /// Store sample information
        /// </summary>
        /// <param name="wklBatchID">Worklist batch id</param>
        /// <param name="jobID">Job id</param>
        private void StoreSampleInformation(int wklBatchID, int jobID)
        {
            // Copies a worklist sample into m_WklDM and writes the data folder's records. The
            // sample gets this run's expanded method paths, data path and run type, and its user
            // attributes are renumbered. The standalone worklist records acquisition time, locked
            // mode and a not-completed state, is saved as Worklist.xml, and is mirrored into
            // sample_info.xml by SaveSample. Script jobs are copied without writing files.
            string FUNC_NAME = "AgtVoySampleDataMgr::StoreSampleInformation()";
            const int TR_MASK = 3;
              
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(TR_MASK, FUNC_NAME);

                // Checked before any work, because the job and sample are read from this manager.
                // Without it the store fails with the not-set message, wrapped in the
                // store-failure exception.
                if (null == m_WDMFromWorklist)
                {
                    Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceInfo(TR_MASK, FUNC_NAME, Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_ERR_WDM_NOT_SET);
                    throw new System.Exception(Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_ERR_WDM_NOT_SET);
                }                               
                AGTPICWORKLISTLib.SWkl_JobData runJob = m_WDMFromWorklist.get_Job(wklBatchID, jobID);
                // A null m_WklDM skips everything without error, leaving m_CurrJobId and
                // m_CurrWklFile as they were.
                if (null != m_WklDM)
                {
                    if (AGTPICWORKLISTLib.EnumJobType.EnumJobTypeSample == runJob.m_enumJobType)
                    {                        
                        AGTPICWORKLISTLib.SWkl_SampleInfo sampleInfo;
                        sampleInfo = m_WDMFromWorklist.get_Sample(wklBatchID, jobID);                        
                        // The stored sample reflects what actually ran: the expanded method paths
                        // from SetExpandedMethodPaths, the absolute data path from
                        // CreateDataPathFolder and the resolved run type. These replace the
                        // worklist's relative names and any "Method No Override" value.
                        sampleInfo.m_bstrAcqMethod = m_ExpandedAcqMethod;
                        sampleInfo.m_bstrDataFileName = m_CurrDataFilePath;
                        sampleInfo.m_bstrDAMethod = m_ExpandedDAMethod;
                        sampleInfo.m_bstrMethodExecutionType = m_RunType;

                        // Keep only the user defined sample data and renumber it after the system defined attributes,
                        // otherwise the attribute ids keep incrementing for every run.

                        long lCount = -1;
                        long lCounti;
                        long lTotalSampleDataCount;
                        long nSysDefCount;
                        AGTPICWORKLISTLib.SWkl_SampleData[] pNewSampleDataArray = null ;
                        
                        if( null != sampleInfo.m_pSampleDataArray )   
                        {
                            if( 0 != sampleInfo.m_pSampleDataArray.Length)
                            {
                                // lTotalSampleDataCount holds the array's lower bound and lCount
                                // its upper bound, so the loop visits every element between them.
                                lTotalSampleDataCount = sampleInfo.m_pSampleDataArray.GetLowerBound(0);
                                lCount = sampleInfo.m_pSampleDataArray.GetUpperBound(0);            
                                if( lCount >= 0 )
                                {                 
                                    // System-defined attributes take the ids below this count, so
                                    // only entries at or above it are user data to keep.
                                    nSysDefCount = m_WDMFromWorklist.GetTotalSystemDefinedAttributes();                                   
                                    for( lCounti = lTotalSampleDataCount; lCounti <= lCount; lCounti++ )
                                    {
                                        AGTPICWORKLISTLib.SWkl_SampleData pSampleData = (AGTPICWORKLISTLib.SWkl_SampleData)(sampleInfo.m_pSampleDataArray.GetValue(lCounti));
                                        // Example with 20 system attributes and entries whose ids
                                        // are 5, 22 and 30: id 5 is dropped, 22 becomes 20, 30
                                        // becomes 21, and the values move along unchanged.
                                        if(pSampleData.m_lAttributeID >= nSysDefCount )
                                        {
                                            // The new array grows by one for each kept entry.
                                            int nNewIndex = (null == pNewSampleDataArray) ? 0 : pNewSampleDataArray.Length;
                                            System.Array.Resize(ref pNewSampleDataArray, nNewIndex + 1);
                                            // Renumbers the kept entry from the system-defined
                                            // count plus its position among kept entries. For
                                            // example, with 20 system attributes, the first kept
                                            // entry gets id 20.
                                            // This keeps ids from growing on every run.
                                            pNewSampleDataArray[nNewIndex].m_lAttributeID = (int)nSysDefCount + nNewIndex;
                                            pNewSampleDataArray[nNewIndex].m_varDataValue = pSampleData.m_varDataValue;
                                        }                
                                    }
                                    // When no entry reaches the system count, the array stays null
                                    // and the sample is stored without sample data.
                                    sampleInfo.m_pSampleDataArray = pNewSampleDataArray;
                                }
                            }
                        }
                        
                        // AddSample returns the job id inside m_WklDM, which need not equal the
                        // worklist's jobId. Every later call on m_WklDM for this run uses
                        // m_CurrJobId, including those in UpdateSampleInformation and
                        // ExecutionCompleted.
                        m_CurrJobId = m_WklDM.AddSample(m_CurrwklBatchId, ref sampleInfo);

                        // This reads whatever AcquiredTime holds in Contents.xml at this moment.
                        // UpdateSampleInformation reads it again at run end.
                        string strTime = GetAcquisitionTimeFromContentsXML(m_CurrDataFilePath);
                        m_WklDM.set_AcqTimeForSample(m_CurrwklBatchId, m_CurrJobId, strTime);

                        bool bLockedMode = false;
                        // The locked mode is read back from Contents.xml, where JobRunStarted has
                        // just written it for acquisition runs, so the worklist matches the file.
                        bLockedMode = GetLockedRunMode(m_CurrDataFilePath);
                        m_WklDM.set_SampleRunInLockedMode(m_CurrwklBatchId, m_CurrJobId, bLockedMode);
                        // false marks the run as started but not finished. UpdateSampleInformation
                        // switches it to true at run end.
                        m_WklDM.set_SampleRunCompleted(m_CurrwklBatchId, m_CurrJobId, false);

                        //  Check does WorkList.xml exists in the data file.
                        string strWorkListInfo = null;
                        // AcqData\Worklist.xml is the default target. It moves to Reprocessing
                        // only for a DA-only sample whose data folder already holds
                        // AcqData\Worklist.xml. m_ReprocessMode follows the same choice, so
                        // SaveSample writes sample_info.xml to the same subfolder.
                        strWorkListInfo = System.IO.Path.Combine(System.IO.Path.Combine(m_CurrDataFilePath, "AcqData"), "Worklist.xml");
                        m_ReprocessMode = "AcqData";
                        if (System.IO.Directory.Exists(m_CurrDataFilePath))
                        {
                            if (System.IO.File.Exists(strWorkListInfo))
                            {
                                // For "DA Only" or "Acquisition Only" , there will be always an WorkList.xml file in data file under 'AcqData' folder by default.
                                if (sampleInfo.m_bstrMethodExecutionType == "DA Only")                           
                                {
                                    string strReprocessFolder = System.IO.Path.Combine(m_CurrDataFilePath, "Reprocessing");  
                                    strWorkListInfo = System.IO.Path.Combine(strReprocessFolder, "Worklist.xml");
                                    m_ReprocessMode = "Reprocessing";    
                                }
                            }                       

                            // Any existing Worklist.xml at the chosen path is deleted first, so
                            // SaveWorklist does not meet an old file there.
                            if (System.IO.File.Exists(strWorkListInfo))
                            {
                                // Delete file
                                System.IO.File.Delete(strWorkListInfo);
                            }
                            // Save the work list.
                            System.Array wkltranAttr = null, wkltranAttrHeaderName = null, wkltranAttrSysname = null;
                            // The UI attribute columns of the source batch are copied onto
                            // m_WklDM, so the saved worklist carries the same columns as the
                            // original.
                            m_WDMFromWorklist.GetUIAttributeInfo(wklBatchID, ref wkltranAttr, ref wkltranAttrHeaderName, ref wkltranAttrSysname);
                            m_WklDM.SetUIAttributeInfo(wklBatchID, ref wkltranAttr, ref wkltranAttrHeaderName, ref wkltranAttrSysname);
                            UpdateUserName(ref m_WklDM);
                            m_WklDM.SaveWorklist(strWorkListInfo);
                            // Remembered so that ExecutionCompleted can resave this exact file if
                            // the run aborts.
                            m_CurrWklFile = strWorkListInfo;

                            //After the successful call to SaveWorklist, Call SaveSample
                            SaveSample(ref m_ReprocessMode, ref m_WklDM, m_CurrwklBatchId, m_CurrJobId);
                        }
                    }
                    else if (AGTPICWORKLISTLib.EnumJobType.EnumJobTypeScript == runJob.m_enumJobType)
                    {
                        // Script jobs are added to the standalone worklist and the method returns
                        // at once, without writing Worklist.xml or sample_info.xml.
                        AGTPICWORKLISTLib.SWkl_ScriptInfo scriptInfo;
                        scriptInfo = m_WDMFromWorklist.get_Script(wklBatchID, jobID);
                        m_WklDM.AddScript(m_CurrwklBatchId, ref scriptInfo);
                        return;
                    }
                }

            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(TR_MASK, FUNC_NAME, Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_ERR_STORE_SAMPLEINFO_FAILED +
                    " Exception:-" + ex.Message);
                throw new System.Exception(Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_ERR_STORE_SAMPLEINFO_FAILED, ex);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(TR_MASK, FUNC_NAME);
            }
        }

        /// <summary>
        /// Update sample information
        /// </summary>
        /// <param name="wklBatchID">Worklist batch id</param>
        /// <param name="jobID">Job id</param>
        private void UpdateSampleInformation(int wklBatchID, int jobID)
        {
            // Run-end update for worklist samples. It marks the sample completed, stores the
            // acquisition time now in Contents.xml, and reads the sample back from m_WklDM. It
            // then rewrites Worklist.xml and sample_info.xml in the subfolder chosen by the same
            // rule as StoreSampleInformation. Every m_WklDM call uses the stored m_CurrwklBatchId
            // and m_CurrJobId, not the arguments.
            string FUNC_NAME = "AgtVoySampleDataMgr::UpdateSampleInformation()";
            const int TR_MASK = 3;
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(TR_MASK, FUNC_NAME);                

                string strTime = GetAcquisitionTimeFromContentsXML(m_CurrDataFilePath);
                // Interactive runs are handled by UpdateInteractiveSampleInformation, so batch -1
                // returns here without changes.
                if (wklBatchID == -1)
                {                    
                    return;
                }
            
                AGTPICWORKLISTLib.SWkl_SampleInfo sampleInfo;                

                // smpple info is not available during job run end, only we have the id stored.
              
                if (null != m_WklDM)
                {                    
                    m_WklDM.set_SampleRunCompleted( m_CurrwklBatchId, m_CurrJobId, true);            
                    // This call uses the same stored ids as the surrounding calls.
                    m_WklDM.set_AcqTimeForSample(m_CurrwklBatchId, m_CurrJobId, strTime);

                    // The sample is read back after the updates, so its execution type can decide
                    // below whether Worklist.xml goes under AcqData or Reprocessing.
                    sampleInfo = m_WklDM.get_Sample( m_CurrwklBatchId, m_CurrJobId );  
                }
                else
                {
                    return;
                }

                AGTPICWORKLISTLib.IAgtPicWklDataManager wklDM = m_WklDM;
                string strWorkListInfo = System.IO.Path.Combine(System.IO.Path.Combine(m_CurrDataFilePath, "AcqData"), "Worklist.xml");
                
                m_ReprocessMode = "AcqData";
                if (null != wklDM && System.IO.Directory.Exists(m_CurrDataFilePath))
                {
                    if (System.IO.File.Exists(strWorkListInfo))
                    {
                        // For "DA Only" or "Acquisition Only" , there will be always an WorkList.xml file in data file under "AcqData" folder by default.
                        if( sampleInfo.m_bstrMethodExecutionType == "DA Only" )                   
                        {
                            string strReprocessFolder = System.IO.Path.Combine(m_CurrDataFilePath, "Reprocessing");                       
                            strWorkListInfo = System.IO.Path.Combine(strReprocessFolder, "Worklist.xml");
                            m_ReprocessMode = "Reprocessing";                   
                        }
                    }                

                    if (System.IO.File.Exists(strWorkListInfo))
                    {                    
                        // Delete file
                        System.IO.File.Delete(strWorkListInfo);
                    }    
                    // Follows the same delete-then-save order as StoreSampleInformation, and
                    // updates m_CurrWklFile for ExecutionCompleted.
                    UpdateUserName(ref wklDM);
                    wklDM.SaveWorklist(strWorkListInfo);
                    m_CurrWklFile = strWorkListInfo;
                    SaveSample(ref m_ReprocessMode, ref wklDM, m_CurrwklBatchId, m_CurrJobId );
                }
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(TR_MASK, FUNC_NAME, Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_ERR_UPDATE_SAMPLEINFO_FAILED +
                    " Exception:-" + ex.Message);
                throw new System.Exception(Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_ERR_UPDATE_SAMPLEINFO_FAILED, ex);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(TR_MASK, FUNC_NAME);
            }
        }


        #region Acquisition Time Stamp Methods 
        /// <summary>
        ///  Sets Acquisition software mode to Locked run or Unlocked run.. by default it is unlocked.
        /// </summary>
        /// <param name="lockedMode">Field to identify Locked mode run or not</param>
        private void SetLockedModeRun(bool lockedMode)
        {
            // Writes the lock state into the LockedMode node of the current run's
            // AcqData\Contents.xml: "-1" for locked, "0" for unlocked. GetLockedRunMode reads back
            // only "-1" as locked.
            string FUNC_NAME = "AgtVoySampleDataMgr.SetLockedModeRun()";
            const int TR_MASK = 3;

            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(TR_MASK, FUNC_NAME);

                string strLockMode;
                //  generate "Content.xml" file name
                string strContentXml = System.IO.Path.Combine(System.IO.Path.Combine(m_CurrDataFilePath, "AcqData"), "Contents.xml");
                if (lockedMode == true)
                {
                    strLockMode = "-1";
                }
                else
                {
                    strLockMode = "0";
                }

                System.Xml.XmlDocument xmlDoc = null;
                System.Xml.XmlElement rootElem = null;
                System.Xml.XmlNode node = null;

                xmlDoc = new System.Xml.XmlDocument();
                // With XmlResolver set to null, the loader does not fetch any external DTD or
                // entity the file refers to.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(strContentXml);
                rootElem = xmlDoc.DocumentElement;

                if (rootElem != null)
                {
                    node = rootElem.SelectSingleNode("//LockedMode");
                    // A file without a LockedMode node is still saved, with its content unchanged.
                    if (node != null)
                    {
                        node.InnerText = strLockMode;
                    }
                    node = null;
                }

                //  save xml file
                xmlDoc.Save(strContentXml);

            }
            catch (Exception ex)
            {
                // Failures are traced and swallowed, so they do not stop JobRunStarted.
                // SetInstrumentNameAndAcqVersion, called right after, rethrows instead.
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(TR_MASK, FUNC_NAME, ex.Message);
            }
            finally
            {   
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(TR_MASK, FUNC_NAME);
            }
        }
        /// <summary>
        /// Stores instrument name and acquisition software version..
        /// </summary>
        /// <param name="instrName"></param>
        private void SetInstrumentNameAndAcqVersion(string instrName, string acqVersion)
        {
            // Writes the instrument name and the cached software version into Contents.xml in the
            // current run's AcqData folder. A missing node is skipped and the file is still saved.
            // Unlike SetLockedModeRun, errors propagate and fail JobRunStarted.
            string FUNC_NAME = "AgtVoySampleDataMgr.SetInstrumentNameAndAcqVersion()";
            const int TR_MASK = 3;
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(TR_MASK, FUNC_NAME);
                string strContentXml = System.IO.Path.Combine(System.IO.Path.Combine(m_CurrDataFilePath, "AcqData"), "Contents.xml");

                System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(strContentXml);
                // "//InstrumentName" searches the whole document, so the first such element at any
                // depth is the one updated.
                System.Xml.XmlNode node = xmlDoc.SelectSingleNode("//InstrumentName");
                if (node != null)
                {
                    node.InnerText = instrName;
                }

                System.Xml.XmlNode acqVersionNode = xmlDoc.SelectSingleNode("//AcqSoftwareVersion");
                if (acqVersionNode != null)
                {
                    acqVersionNode.InnerText = acqVersion;
                }
                xmlDoc.Save(strContentXml); // save xml file
            }
            catch (Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(TR_MASK, FUNC_NAME, ex.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(TR_MASK, FUNC_NAME);

            }
        }

        #endregion

        #region Data File Path Methods        

        /// <summary>
        /// Create data path folder
        /// </summary>
        /// <param name="wklBatchID">Worklist batch id</param>
        /// <param name="runType">Run type</param>
        private void CreateDataPathFolder(int wklBatchID, int jobId, string runType)
        {
            // Works out the data folder path and builds its structure. Interactive runs take the
            // "Data File" sample field, which must be absolute. Worklist runs take the sample's
            // data file name and place it under m_DefaultDataPath if it has no colon. Acquisition
            // run types delete and rebuild the whole folder with AcqData, a folder icon and a
            // fresh Contents.xml; DA-only replaces only Reprocessing.
            string strDataFilePath = null;  
            string strDataFileFolder = null;
            string strDataFile = null;
            string strDataCategory = null;
            string strDisplayName = null;
            string strUnits = null;
            string FUNC_NAME = "AgtVoySampleDataMgr.CreateDataPathFolder";
            const int TR_MASK = 3;
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(TR_MASK, FUNC_NAME);

                if (wklBatchID == -1)
                {
                    // The interactive branch tests m_RunType, which the caller sets just before
                    // this call; the worklist branch below tests the runType argument.
                    m_SampleInfoStringMgr.GetSampleInfoField("Data File", out strDataCategory, out strDataFile, out strDisplayName, out strDataFilePath, out strUnits);
                
                    strDataFilePath = strDataFile;

                    //Make sure this is not empty
                    if (string.IsNullOrEmpty(strDataFilePath))
                    {
                        throw new System.Exception(Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_ERR_EMPTY_DATAFILE_PATH);
                    }
                    //Make sure path in the data file path is fully qualified 
                    if (!System.IO.Path.IsPathRooted(strDataFilePath))
                    {
                        throw new System.Exception(Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_ERR_DATAFILE_PATH_NOT_ABS);
                    }
                    // m_CurrDataFilePath holds the data folder itself, not the AcqData or
                    // Reprocessing subfolder; every other method appends those names.
                    m_CurrDataFilePath = strDataFilePath;
                    if (m_RunType == "Acquisition Only" || m_RunType == "Both Acquisition and DA")
                    {
                        // An existing data folder of the same name is deleted with all its
                        // contents before the new one is created, so a rerun into the same name
                        // replaces the old data.
                        if (System.IO.Directory.Exists(strDataFilePath))
                        {
                            System.IO.DirectoryInfo dirInfo = new System.IO.DirectoryInfo(strDataFilePath);
                            DeleteDirectory(dirInfo);
                        }

                        //  Remember MassHunter folder path		
                        strDataFileFolder = strDataFilePath;

                        //Add AcqData to the path and create folder.		
                        strDataFilePath = System.IO.Path.Combine(strDataFilePath, "AcqData");
                        System.IO.Directory.CreateDirectory(strDataFilePath);

                        // Set MassHunter Data folder icon.
                        SetMassHunterDataFolderIcon(strDataFileFolder);

                        // copy the .xml file to data file directory.
                        CopyContentsFile(strDataFilePath);
                    }
                    else if (m_RunType == "DA Only")
                    {
                        // For DA-only runs only Reprocessing is deleted and recreated. The rest of
                        // the data folder, including AcqData, is left in place.
                        strDataFilePath = System.IO.Path.Combine(strDataFilePath, "Reprocessing");
                        if (System.IO.Directory.Exists(strDataFilePath))
                        {
                            System.IO.DirectoryInfo dirInfo = new System.IO.DirectoryInfo(strDataFilePath);
                            DeleteDirectory(dirInfo);
                        }

                        System.IO.Directory.CreateDirectory(strDataFilePath);
                    }
                    else
                    {
                        throw new System.Exception(Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_ERR_UNK_RUN_TYPE);
                    }
                }
                else
                {
                    //Need to calculate the data path from sample info, default data path and relative data path
                    if (null != m_WklDM)
                    {
                        // The data path comes from the worklist's own sample record, not from the
                        // sample-info cache that interactive runs use.
                        strDataFilePath = m_WDMFromWorklist.get_Sample(wklBatchID, jobId).m_bstrDataFileName;
                    }
                    else
                    {
                        Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceInfo(TR_MASK, FUNC_NAME, "Worklist data manager is null");
                        return;
                    }

                    // An empty data file name in the worklist throws before any folder is touched.
                    if (string.IsNullOrEmpty(strDataFilePath))
                    {
                        Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceInfo(TR_MASK, FUNC_NAME, Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_ERR_DEFAULT_DATA_PATH_EMPTY);
                        throw new System.Exception(Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_ERR_DEFAULT_DATA_PATH_EMPTY);
                    }
                    else
                    {
                        // A name with no colon counts as relative and goes under
                        // m_DefaultDataPath. With a default of D:\Data, "Run1.d" becomes
                        // D:\Data\Run1.d. If the default is empty, Path.Combine returns the name
                        // unchanged, and the rooted check below throws.
                        if (!strDataFilePath.Contains(":"))
                        {
                            strDataFilePath = System.IO.Path.Combine(this.m_DefaultDataPath, strDataFilePath);                       
                        }
                    }

					if (string.IsNullOrEmpty(strDataFilePath))
					{
						throw new System.Exception(Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_ERR_EMPTY_DATAFILE_PATH);
					}

					//  Make sure path in the datafile path is fully qualified 
					if (!System.IO.Path.IsPathRooted(strDataFilePath))
					{
						//  throw exception
						throw new System.Exception(Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_ERR_DATAFILE_PATH_NOT_ABS);
					}

					m_CurrDataFilePath = strDataFilePath;
					// Same layout rules as the interactive branch, but driven by the runType
					// argument.
					if (runType == "Acquisition Only" || runType == "Both Acquisition and DA")
					{
                        if (System.IO.Directory.Exists(strDataFilePath))
                        {
                            System.IO.DirectoryInfo dirInfo = new System.IO.DirectoryInfo(strDataFilePath);
                            DeleteDirectory(dirInfo);
                        }
						//  Remember MassHunter folder path		
						strDataFileFolder = strDataFilePath;
										
						strDataFilePath = System.IO.Path.Combine(strDataFilePath, "AcqData");
						System.IO.Directory.CreateDirectory(strDataFilePath);

						// Set MassHunter Data folder icon.
						SetMassHunterDataFolderIcon(strDataFileFolder);

						// copy the .xml file to data file directory.
						CopyContentsFile(strDataFilePath);

						
					}
					else if (runType == "DA Only")
					{
						strDataFilePath = System.IO.Path.Combine(strDataFilePath, "Reprocessing");     
                        if (System.IO.Directory.Exists(strDataFilePath))
                        {
                            System.IO.DirectoryInfo dirInfo = new System.IO.DirectoryInfo(strDataFilePath);
                            DeleteDirectory(dirInfo);
                        }
						System.IO.Directory.CreateDirectory(strDataFilePath);
					}
					else
					{
						throw new System.Exception(Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_ERR_UNK_RUN_TYPE);
					}
				}
			}
			catch (Exception ex1)
			{
                // Every failure becomes a new exception whose message is the resource text
                // followed by the original message.
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(TR_MASK, FUNC_NAME, Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_ERR_DATA_FILE_STRUCTURE_CREATION_FAILED +
					" Exception:-" + ex1.Message);
				throw new Exception(Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_ERR_DATA_FILE_STRUCTURE_CREATION_FAILED + ex1.Message);								
			}
			finally
			{
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(TR_MASK, FUNC_NAME);
			}
		}

		/// <summary>
		/// Copy method files to appropriate folders.
		/// </summary>
		/// <returns></returns>
		private void CopyMethodsFolder(int wklBatchID, int jobId )
		{
            // For DA-only worklist runs, copies the expanded acquisition method to
            // Reprocessing\<name> and the expanded DA method to Reprocessing\MethodDA\<name>. It
            // does nothing if m_WklDM is null, if the job is not a sample, or if the data folder
            // is missing.
            string FUNC_NAME = "AgtVoySampleDataMgr.CopyMethodsFolder";
            const int TR_MASK = 3;
            try
			{
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(TR_MASK, FUNC_NAME);
                
				if (null!= m_WklDM)
				{	
					if (AGTPICWORKLISTLib.EnumJobType.EnumJobTypeSample == m_WDMFromWorklist.get_Job(wklBatchID, jobId).m_enumJobType)
					{
						// Copy method files to appropriate folders.
						AGTPICWORKLISTLib.SWkl_SampleInfo sampleInfo;
						sampleInfo = m_WDMFromWorklist.get_Sample(wklBatchID, jobId);

                        // The expanded paths from SetExpandedMethodPaths replace the worklist's
                        // own method names, so the copies come from the resolved folders.
                        sampleInfo.m_bstrAcqMethod = m_ExpandedAcqMethod;
                        sampleInfo.m_bstrDataFileName = m_CurrDataFilePath;
                        sampleInfo.m_bstrDAMethod = m_ExpandedDAMethod;
                        sampleInfo.m_bstrMethodExecutionType = m_RunType;
                                                
                        string strReprocessPath = string.Empty;
                        string strAcqMethodName = string.Empty;
                        if (System.IO.Directory.Exists(m_CurrDataFilePath))
                        {
                            // Copying Method and DA solution files...
                            strReprocessPath = System.IO.Path.Combine(m_CurrDataFilePath, "Reprocessing");
                            if (!string.IsNullOrEmpty(sampleInfo.m_bstrAcqMethod))
                            {
                                int nIndex = sampleInfo.m_bstrAcqMethod.LastIndexOfAny(new char[] { '\\', System.IO.Path.DirectorySeparatorChar });
                                if (nIndex < 0)
                                {
                                    nIndex = 0;
                                }
                                else
                                {
                                    nIndex++;
                                }
                                strAcqMethodName = sampleInfo.m_bstrAcqMethod.Substring(nIndex);
                                //  Create folder the folder structure - "[DataFileName].d\\Reprocessing\\Method.m"
                                strReprocessPath = System.IO.Path.Combine(strReprocessPath, strAcqMethodName);
                                System.IO.Directory.CreateDirectory(strReprocessPath);
                                if (System.IO.Directory.Exists(sampleInfo.m_bstrAcqMethod))
                                {
                                    //  Copy Entire folder. (all files and folders)
                                    CopyFolder(sampleInfo.m_bstrAcqMethod, strReprocessPath);
                                }
                            }
                            // strReprocessPath was extended by the acquisition method name, so it
                            // goes back to Reprocessing before the DA path is built.
                            strReprocessPath = System.IO.Path.Combine(m_CurrDataFilePath, "Reprocessing");
                            if (!string.IsNullOrEmpty(sampleInfo.m_bstrDAMethod))
                            {
                                int nIndex = sampleInfo.m_bstrDAMethod.LastIndexOfAny(new char[] { '\\', System.IO.Path.DirectorySeparatorChar });
                                if (nIndex < 0)
                                {
                                    nIndex = 0;
                                }
                                else
                                {
                                    nIndex++;
                                }
                                strAcqMethodName = sampleInfo.m_bstrDAMethod.Substring(nIndex);
                                //  Create folder the folder structure - "[DataFileName].d\\Reprocessing\\MethodDA\\Method.m"
                                strReprocessPath = System.IO.Path.Combine(strReprocessPath, "MethodDA");
                                strReprocessPath = System.IO.Path.Combine(strReprocessPath, strAcqMethodName);
                                System.IO.Directory.CreateDirectory(strReprocessPath);
                                if (System.IO.Directory.Exists(sampleInfo.m_bstrDAMethod))
                                {
                                    //  Copy Entire folder. (all files and folders).  
                                    CopyFolder(sampleInfo.m_bstrDAMethod, strReprocessPath);
                                }
                            }
                        }
					}
				}
			}
			catch (Exception ex)
			{
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(TR_MASK, FUNC_NAME, Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_ERR_METHOD_COPY_FAILED +
					" Exception:-" + ex.Message);
				throw new Exception(Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_ERR_METHOD_COPY_FAILED, ex);
			}
			finally
			{
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(TR_MASK, FUNC_NAME);
			}
		} 

        /// <summary>
        /// Sets expanded method paths.
        /// </summary>
        private void SetExpandedMethodPaths(int wklBatchID, int lJobId)
        {
            // Resolves a worklist sample's acquisition and DA method paths into
            // m_ExpandedAcqMethod and m_ExpandedDAMethod. Relative names are resolved against the
            // execution info's method folders. Any failure leaves both empty and is not passed on.
            // It runs before StoreSampleInformation and CopyMethodsFolder, which read these
            // fields.
            string FUNC_NAME = "AgtVoySampleDataMgr.SetExpandedMethodPaths";
            const int TR_MASK = 3;

            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(TR_MASK, FUNC_NAME);

                AGTPICWORKLISTLib.SWkl_SampleInfo samplInfo;
                // With a null m_WklDM the method traces and returns, leaving both expanded paths
                // as they were.
                if (null != m_WklDM)
                {
                    samplInfo = m_WDMFromWorklist.get_Sample(wklBatchID, lJobId);
                }
                else
                {
                    Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceInfo(TR_MASK, FUNC_NAME, "WDM instance on SampleDataMgr is null");
                    return;
                }

                // A positive batch id throws here. The catch below turns that into empty method
                // paths, with no exception reaching the caller.
                if (0 < wklBatchID)
                {
                    throw new System.Exception("Batch is not supported");
                }
                else  // no night shift batch run
                {
                   // Relative sample method names resolve against the worklist-level folders in
                   // the execution info; absolute names are kept as written.
                   AGTPICWORKLISTLib.SWkl_WorklistExecutionInfo wklExecInfo = m_WDMFromWorklist.WorklistExecutionInfo;
                   m_ExpandedAcqMethod = GetExpandedFilePath(wklExecInfo.m_bstrAcqMethodPath, samplInfo.m_bstrAcqMethod);
                   // GetExpandedFilePath returns null for an empty name or on failure. Null
                   // becomes empty, so later IsNullOrEmpty checks treat it as no method.
                   if (m_ExpandedAcqMethod == null) m_ExpandedAcqMethod = string.Empty;
                   m_ExpandedDAMethod = GetExpandedFilePath(wklExecInfo.m_bstrDAMethodPath, samplInfo.m_bstrDAMethod);
                   if (m_ExpandedDAMethod == null) m_ExpandedDAMethod = string.Empty;

                   Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceInfo(TR_MASK, FUNC_NAME, "For Sample, Acq Method = " + m_ExpandedAcqMethod + "Da method = " + m_ExpandedDAMethod);
                }
            }
            catch (Exception ex)
            {
                // Failures are traced and the expanded paths are cleared, so no values from the
                // previous run are kept.
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(TR_MASK, FUNC_NAME, ex.Message);
                m_ExpandedAcqMethod = string.Empty;
                m_ExpandedDAMethod = string.Empty;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(TR_MASK, FUNC_NAME);
            }
            
        }

        /// <summary>
        /// Gets expanded file path.
        /// </summary>
        private string GetExpandedFilePath(string filePath, string fileName)
        {
            // Returns fileName unchanged when it is rooted, otherwise filePath joined with it. For
            // D:\Methods and A.m the result is D:\Methods\A.m, while E:\Other\A.m stays as it is.
            // An empty or null name, or any exception, returns null.
            string FUNC_NAME = "AgtVoySampleDataMgr.GetExpandedFilePath";
            const int TR_MASK = 5;
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(TR_MASK, FUNC_NAME);

                string expandedFilePath = null;

                if (!string.IsNullOrEmpty(fileName))
                { // not an empty string

                    // Determine if file name is rooted ...
                    bool ret = System.IO.Path.IsPathRooted(fileName);

                    if (ret == true)
                    { // begins with drive letter and colon with or without backslash,
                        expandedFilePath = fileName;
                    }
                    else
                    { // is not rooted
                        expandedFilePath = System.IO.Path.Combine(filePath, fileName);
                    }
                }
                return expandedFilePath;
            }
            catch (Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(TR_MASK, FUNC_NAME, ex.Message);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(TR_MASK, FUNC_NAME);
            }

            return null;
        }

        /// <summary>
        /// Copy .xml File to Data file directory.
        /// </summary>
        private void CopyContentsFile(string DataFilePath)
        {
            // Get schema path
            string strPath = null;
            // Copies Contents_Example.xml from the schema folder into the given AcqData folder as
            // Contents.xml, overwriting any file already there. The target folder must exist,
            // otherwise the method throws.
            String FUNC_NAME = "AgtVoySampleDataMgr.CopyContentsFile";
            const int TR_MASK = 5;
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(TR_MASK, FUNC_NAME);
                
                // GetSchemasCorePath returns an empty string on failure. Path.Combine then yields
                // the bare template name, which resolves against the current directory.
                strPath = GetSchemasCorePath();

                if (System.IO.Directory.Exists(DataFilePath))
                {

                    System.IO.File.Copy(System.IO.Path.Combine(strPath, "Contents_Example.xml"),
                        System.IO.Path.Combine(DataFilePath, "Contents.xml"), true);
                    
                    // The copy can carry the template's read-only attribute, which would make the
                    // later XmlDocument.Save calls on Contents.xml fail; Normal clears it.
                    System.IO.File.SetAttributes(System.IO.Path.Combine(DataFilePath, "Contents.xml"), System.IO.FileAttributes.Normal);

                }
                else
                {
                    Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceInfo(TR_MASK, FUNC_NAME, "Data file path: " + DataFilePath + " does not exists");
                    throw new System.Exception(Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_ERR_DATAFILE_NOT_PRESENT);
                }

            }
            catch (Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(TR_MASK, FUNC_NAME, ex.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(TR_MASK, FUNC_NAME);
            }

        }

        #endregion

        /// <summary>
        /// Gets schemas core path
        /// </summary>
        private string GetSchemasCorePath()
        {
            // Asks the system helper for the schema folder and returns an empty string instead of
            // throwing when that fails. Initialize and CopyContentsFile both use it.
            string strSchemasCoreFolder = null;
            string FUNC_NAME = "AgtVoySampleDataMgr.GetSchemasCorePath";
            const int TR_MASK = 7;

            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(TR_MASK, FUNC_NAME);
                
                strSchemasCoreFolder = this.m_SystemHelper.GetSchemasCoreFolder();

            }
            catch (Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(TR_MASK, FUNC_NAME, ex.Message);
                strSchemasCoreFolder = String.Empty;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(TR_MASK, FUNC_NAME);
            }
            
            return strSchemasCoreFolder;
        }

        /// <summary>
        /// Update interactive sample information
        /// </summary>
        private void UpdateInteractiveSampleInformation()
        {
            // Interactive run-end update. It sets RunCompletedFlag to "-1" and AcqTime to the
            // AcquiredTime text from Contents.xml in the sample-info cache, and marks the
            // interactive worklist sample (batch 0, job 1) completed with the same time. It fills
            // in the injection volume for acquisition runs and saves sample_info.xml and
            // Worklist.xml to AcqData or Reprocessing.
            string FUNC_NAME = "AgtVoySampleDataMgr.UpdateInteractiveSampleInformation";
            const int TR_MASK = 3;
            string strDataCategory = null, strFieldName = null, strDisplayName = null, strFieldValue = null, strUnits = null;

            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(TR_MASK, FUNC_NAME);

                string strTime = null;

                //Get the Acquired time. Time of acquisition Started is saved in data file.
                strTime = GetAcquisitionTimeFromContentsXML(m_CurrDataFilePath);

                // update sample info  object.
                m_SampleInfoStringMgr.UpdateSampleInfoField("RunCompletedFlag", "-1");
                m_SampleInfoStringMgr.UpdateSampleInfoField("AcqTime", strTime);

                // update worklist object.
                m_WDMForInterActiveSample.set_SampleRunCompleted(0, 1, true);
	            m_WDMForInterActiveSample.set_AcqTimeForSample(0, 1, strTime);
               
                // get file paths..
                string strSampleInfo = null;
                string strWorkListInfo = null;

                if (m_RunType == "Acquisition Only" || m_RunType == "Both Acquisition and DA")
                {
                    strSampleInfo = System.IO.Path.Combine(System.IO.Path.Combine(m_CurrDataFilePath, "AcqData"), "sample_info.xml");
                    strWorkListInfo = System.IO.Path.Combine(System.IO.Path.Combine(m_CurrDataFilePath, "AcqData"), "Worklist.xml");
                    // update the injection volume only for acquisition run.  DA only run don't have *.acaml file.     
                    m_SampleInfoStringMgr.GetSampleInfoField("Inj Vol (µl)", out strDataCategory, out strFieldName, out strDisplayName, out strFieldValue, out strUnits);
                    
                    double injVolume = -1;
                    // The stored volume is replaced only when it parses as exactly -1; a
                    // user-entered volume, or text that does not parse, stays. A stored "-1" with
                    // a SetSampleInfoField value of 5 ends as "5" in sample_info.xml.
                    if (Double.TryParse(strFieldName, out injVolume))
                    {
                        if (-1 == injVolume)
                        {
                            m_SampleInfoStringMgr.UpdateSampleInfoField("Inj Vol (µl)", this.m_InjectionVolume.ToString());
                        }
                    }
                }
                else
                {
                    strSampleInfo = System.IO.Path.Combine(System.IO.Path.Combine(m_CurrDataFilePath, "Reprocessing"), "sample_info.xml");
                    strWorkListInfo = System.IO.Path.Combine(System.IO.Path.Combine(m_CurrDataFilePath, "Reprocessing"), "Worklist.xml");
                }

                // Writes the cache as updated above, which still holds the system fields
                // SaveInteractiveSample added at run start.
                m_SampleInfoStringMgr.SaveSampleInfoFromCache(strSampleInfo);

                if (System.IO.File.Exists(strWorkListInfo))
                {
                    // Remove read only option.
                    System.IO.FileInfo fileInfoWkl = new System.IO.FileInfo(strWorkListInfo);
                    fileInfoWkl.Attributes = System.IO.FileAttributes.Normal;

                    // Delete file
                    System.IO.File.Delete(strWorkListInfo);
                }

                // Worklist.xml was deleted first, after clearing any read-only attribute, so
                // SaveWorklist writes a fresh file.
                UpdateUserName(ref m_WDMForInterActiveSample);
                m_WDMForInterActiveSample.SaveWorklist(strWorkListInfo);
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(TR_MASK, FUNC_NAME, Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_ERR_SMPINFO_UPDATE_FAILED + 
                    " Exception:-" + ex.Message);
                throw new System.Exception(Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_ERR_SMPINFO_UPDATE_FAILED + ex.Message);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(TR_MASK, FUNC_NAME);
            }

        }

        /// <summary>
        /// Save interactive sample
        /// </summary>
        private void SaveInteractiveSample()
        {
            // Writes sample_info.xml at run start for interactive runs. It adds five SYSTEM fields
            // to the sample fields: operator name, instrument name, an empty acquisition time,
            // locked mode, and a RunCompletedFlag of "0". The run-end path later fills in time and
            // completion. The file goes to AcqData for acquisition run types and to Reprocessing
            // for DA-only, and is not written for any other run type.
            string fieldid = null;
            string datacategory = null;
            string displaynm = null;
            string fieldvalue = null;
            string customdata = null;
            string units = null;
            string FUNC_NAME = "AgtVoySampleDataMgr.SaveInteractiveSample";
            const int TR_MASK = 3;
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(TR_MASK, FUNC_NAME);
				// The cache is cleared and refilled from m_SampleInfXMLString, so fields added by
				// an earlier call are not carried into this run before the five system fields are
				// added.
				m_SampleInfoStringMgr.ClearSaveXMLString();
				m_SampleInfoStringMgr.CacheSampleInfoFromXMLString(m_SampleInfXMLString);

                //Before saving the sample info fields,we need to write down a few other fields
                fieldid = "OperatorName";
                displaynm = "Operator Name";
                // With compliance on, the operator comes from SetUserName. Otherwise it is the
                // OperatorName value that SetInterExecFields read from the run-execution XML.
                if ( m_complianceOn )
                {
                    fieldvalue = m_ComplianceUserName;
                }
                else
                {
                    fieldvalue = m_UserName;
                }
                customdata = "8";
                units = "";
                datacategory = "SYSTEM";
                m_SampleInfoStringMgr.AddSampleInfoField(fieldid, displaynm, fieldvalue, customdata, units, datacategory);

                fieldid = "InstrumentName";
                displaynm = "Instrument Name";
                fieldvalue = m_InstrumentName;
                customdata = "8";
                units = "";
                datacategory = "SYSTEM";
                m_SampleInfoStringMgr.AddSampleInfoField(fieldid, displaynm, fieldvalue, customdata, units, datacategory);

                // AcqTime is added empty here; UpdateInteractiveSampleInformation fills it from
                // Contents.xml once the run ends.
                fieldid = "AcqTime";
                displaynm = "Acquisition Time";
                fieldvalue = "";
                customdata = "8";
                units = "";
                datacategory = "SYSTEM";
				m_SampleInfoStringMgr.AddSampleInfoField(fieldid, displaynm, fieldvalue, customdata, units, datacategory);
                
                // Locked mode is written as "-1" or "0", the same text SetLockedModeRun puts into
                // Contents.xml.
                fieldid = "SampleLockedRunMode";
                displaynm = "Locked Run";
                if (m_LockedMode == true)
                {
                    fieldvalue = "-1";
                }
                else
                {
                    fieldvalue = "0";
                }
                customdata = "8";
                units = "";
                datacategory = "SYSTEM";
                m_SampleInfoStringMgr.AddSampleInfoField(fieldid, displaynm, fieldvalue, customdata, units, datacategory);

                fieldid = "RunCompletedFlag";
                displaynm = "Run Completed";
                fieldvalue = "0";
                customdata = "8";
                units = "";
                datacategory = "SYSTEM";
				m_SampleInfoStringMgr.AddSampleInfoField(fieldid, displaynm, fieldvalue, customdata, units, datacategory);

                if (m_RunType == "Acquisition Only" || m_RunType == "Both Acquisition and DA")
                {
                    m_SampleInfoStringMgr.SaveSampleInfoFromCache(System.IO.Path.Combine(System.IO.Path.Combine(m_CurrDataFilePath, "AcqData"), "sample_info.xml"));
                }
                else if (m_RunType == "DA Only")
                { 
                    m_SampleInfoStringMgr.SaveSampleInfoFromCache(System.IO.Path.Combine(System.IO.Path.Combine(m_CurrDataFilePath, "Reprocessing"), "sample_info.xml"));
                }
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(TR_MASK, FUNC_NAME, Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_ERR_SMPINFO_SAVE_FAILED +
                    " Exception:-" + ex.Message);
                throw new System.Exception(Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_ERR_SMPINFO_SAVE_FAILED);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(TR_MASK, FUNC_NAME);
            }
        }

        /// <summary>
        /// Parses from execution info and sets the fields on SWkl ie global object.
        /// </summary>
        private void SetInterExecFields()
        {
            // Reads the run-execution XML cached by SetSampleInfo. Each child of the root
            // ExecutionInfo element is scanned for a Name element, and four names are acted on,
            // each taking the text of its sibling Value element. OperatorName sets m_UserName and
            // the interactive user name; RunType, AutoIncr and ReadyTimeOut fill
            // m_InteractiveSmpExecInfo. A missing root, or a recognized Name without a Value
            // sibling, throws and is rethrown with the resource message.
            System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
            xmldoc.XmlResolver = null;
            string FUNC_NAME = "AgtVoySampleDataMgr.SetInterExecFields";
            const int TR_MASK = 3;
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(TR_MASK, FUNC_NAME);
                // LoadXml parses the string itself, not a file path. An empty string throws
                // XmlException.
                xmldoc.LoadXml(m_RunExecInfoXMLString);
                System.Xml.XmlNode walk;
                System.Xml.XmlNodeList vNodes;
                System.Xml.XmlNode vNode = xmldoc.SelectSingleNode("ExecutionInfo");
                System.Xml.XmlNodeList children = vNode.ChildNodes;
                
                foreach (System.Xml.XmlNode N1 in children)
                {
                    walk = N1;
                    if ( walk.HasChildNodes )
                    {//  get the child nodes of the parameter.
                        vNodes = walk.ChildNodes;
                        // Get all nodes.
                        foreach (System.Xml.XmlNode N2 in vNodes)
                        {
                            switch (N2.Name)
                            {
                                case "Name":
                                    if (N2.InnerText == "OperatorName")
                                    {
                                        m_UserName = N2.ParentNode.SelectSingleNode("Value").InnerText;
                                        m_InteractiveSmpExecInfo.m_bstrUserName = m_UserName;
                                    }
                                    else if (N2.InnerText == "RunType")
                                    {
                                        // The one-sample run type is set first and is replaced
                                        // only when Value parses as an integer, which is then cast
                                        // to the enum.
                                        m_InteractiveSmpExecInfo.m_enumRunType = AGTPICWORKLISTLib.EnumRunType.EnumRunTypeOneSample;
                                        string runType = N2.ParentNode.SelectSingleNode("Value").InnerText;
                                        int nTmpRunType = (int)AGTPICWORKLISTLib.EnumRunType.EnumRunTypeOneSample;
                                        if (int.TryParse(runType, out nTmpRunType))
                                        {
                                            m_InteractiveSmpExecInfo.m_enumRunType = (AGTPICWORKLISTLib.EnumRunType)nTmpRunType;
                                        }
                                    }
                                    else if (N2.InnerText == "AutoIncr")
                                    {
                                        // Auto-increment defaults to -1 and is taken from Value
                                        // only when it parses as a Boolean: "true" gives -1,
                                        // "false" gives 0, anything else keeps -1.
                                        m_InteractiveSmpExecInfo.m_bAutoIncr = -1;
                                        string autoIncr = N2.ParentNode.SelectSingleNode("Value").InnerText;
                                        bool bAutoInc = true;
                                        if (bool.TryParse(autoIncr, out bAutoInc))
                                        {
                                            m_InteractiveSmpExecInfo.m_bAutoIncr = (short)(bAutoInc ? -1 : 0);
                                        }
                                    }
                                    else if (N2.InnerText == "ReadyTimeOut")
                                    {
                                        // The timeout defaults to 10 and takes Value when it
                                        // parses as an integer: Value 30 sets 30, while Value abc
                                        // keeps 10.
                                        m_InteractiveSmpExecInfo.m_lNReadyTimeOut = 10;
                                        string readytimeOut = N2.ParentNode.SelectSingleNode("Value").InnerText;
                                        int ticks = 10;
                                        if (int.TryParse(readytimeOut, out ticks))
                                        {
                                            m_InteractiveSmpExecInfo.m_lNReadyTimeOut = ticks;
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                }
         }
            catch (Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(TR_MASK, FUNC_NAME, Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_ERR_SET_EXEFIELDS_FAILED +
                    " Exception:-" + ex.Message);
                throw new Exception(Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_ERR_SET_EXEFIELDS_FAILED + ex.Message);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(TR_MASK, FUNC_NAME);
                xmldoc = null;
            }
        }

        /// <summary>
        /// Sets Acquisition state..
        /// </summary>
        /// <param name="dataFilePath"></param>
        /// <param name="acqState"></param>
        private void SetAcquisitionStatus(string dataFilePath, int acqState)
        {
            // Moves AcqStatus in Contents.xml forward. Only 0 to 1 and 1 to 2 are accepted; any
            // other pair is traced and ignored, but the file is still saved. On 1 to 2 it also
            // writes TotalRunDuration in seconds. With neither a path nor a current run folder it
            // returns without error.
            string strDataFile = null;  //  Full path of datafile.
            System.Xml.XmlDocument xmlDoc = null;
            System.Xml.XmlElement rootElem = null;
            System.Xml.XmlNode node = null;
            System.Xml.XmlNode runDurationNode = null;
            string FUNC_NAME = "AgtVoySampleDataMgr.SetAcquisitionStatus";
            const int TR_MASK = 3;
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(TR_MASK, FUNC_NAME);
                
                // The given path wins over the current run's folder, so a caller can update a data
                // folder other than the one in progress.
                if ( !string.IsNullOrEmpty( dataFilePath ) )
                {                                        
                    strDataFile = dataFilePath;
                }
                else if ( !string.IsNullOrEmpty( m_CurrDataFilePath ) )
                {
                    strDataFile = m_CurrDataFilePath;
                }
                else
                {
                    Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceInfo(TR_MASK, FUNC_NAME, "Error no data file specified to set the status.");                    
                    return;
                }

                strDataFile = System.IO.Path.Combine(strDataFile, "AcqData");
                strDataFile = System.IO.Path.Combine(strDataFile, "Contents.xml");

                xmlDoc = new System.Xml.XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(strDataFile);
                rootElem = xmlDoc.DocumentElement;

                if (rootElem != null)
                {
                    node = rootElem.SelectSingleNode("//AcqStatus");
                    runDurationNode = rootElem.SelectSingleNode("//TotalRunDuration");                  

                    if (node != null)
                    {
                        // Convert.ToInt32 throws on non-numeric text, which surfaces as the
                        // acquisition-state failure exception.
                        int previousState = System.Convert.ToInt32(node.InnerText);
                   
                        // Example: stored 0 and incoming 1 becomes 1; stored 1 and incoming 2
                        // becomes 2; stored 2 and incoming 1 stays 2.
                        if ( (0 == previousState && 1 == acqState)  || (1 == previousState && 2 == acqState) )
                        {
                            node.InnerText = acqState.ToString();
                        }
                        else
                        {
                            Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceInfo(TR_MASK, FUNC_NAME, "Received inconsistent state. Ignored.");
                        }

                        // m_RunDuration holds the start tick count set in JobRunStarted.
                        // Subtracting it from now gives the elapsed ticks, stored back in the same
                        // field. 754,300,000 ticks are 75.43 s and are written as "75.43"; "#.##"
                        // drops trailing zeros, so exactly 90 s is written "90".
                        if ( 1 == previousState && 2 == acqState )
                        {
                            if (runDurationNode != null)
                            {
                                //  Stop timer
                                m_RunDuration = System.DateTime.Now.Ticks - m_RunDuration;
                                System.TimeSpan runDuration = new TimeSpan(m_RunDuration);
                                //  Get durtion in second with 2 digits in decimal.
                                
                                runDurationNode.InnerText = runDuration.TotalSeconds.ToString("#.##");
                            }
                        }
                        else
                        {
                            Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceInfo(TR_MASK, FUNC_NAME, "Received inconsistent state. Total run time not updated.");
                        }
                    }
                    node = null;
                }

                //  save xml file
                xmlDoc.Save(strDataFile);

            }
            catch (Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(TR_MASK, FUNC_NAME, Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_ERR_ACQSTATE_SET_FAILED +
                    " Exception:-" + ex.Message);

                xmlDoc = null;
                throw new System.Exception(Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_ERR_ACQSTATE_SET_FAILED, ex);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(TR_MASK, FUNC_NAME);
            }
        }
        /// <summary>
        /// Sets Acquisition time.
        /// </summary>
        /// <param name="dataFilePath"></param>
        /// <param name="acqDate"></param>
        private void SetAcquisitionTime( string dataFilePath, DateTime acqDate )
        {
            // Writes acqDate, formatted by GetDateTimeInString, into the first AcquiredTime node
            // of Contents.xml. The folder is chosen as in SetAcquisitionStatus: the given path,
            // else the current run's folder, else the method returns. Load or save failures are
            // rethrown wrapped.
            string strDataFile = null;
            System.Xml.XmlDocument xmlDoc = null;
            System.Xml.XmlElement rootElem = null;
            System.Xml.XmlNode node = null;
            string FUNC_NAME = "AgtVoySampleDataMgr.SetAcquisitionTime";
            const int TR_MASK = 3;
            DateTime lAcqTime;
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(TR_MASK, FUNC_NAME);
                

                //  Update Time of run.

                if ( !string.IsNullOrEmpty( dataFilePath ) )
                {                  
                    strDataFile = dataFilePath;
                }
                else if ( !string.IsNullOrEmpty( m_CurrDataFilePath ) )
                {
                    strDataFile = m_CurrDataFilePath;
                }
                else
                {
                    Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceInfo(TR_MASK, FUNC_NAME, "Error no data file specified to set the status.");                   
                    return;
                }

                strDataFile = System.IO.Path.Combine(strDataFile, "AcqData");
                strDataFile = System.IO.Path.Combine(strDataFile, "Contents.xml");
                lAcqTime = acqDate;
                
                xmlDoc = new System.Xml.XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(strDataFile);
                rootElem = xmlDoc.DocumentElement;

                if (rootElem != null)
                {
                    node = rootElem.SelectSingleNode("//AcquiredTime");

                    if (node != null)
                    {
                        // Date Time format use as in ACAML schema -> ISO date time string
                        //  Format: "yyyy-MM-ddTHH:mm:ssZ"
						node.InnerText = GetDateTimeInString(lAcqTime);
                        node = null;
                    }
                    rootElem = null;
                }

                //  save xml file
                xmlDoc.Save(strDataFile);

            }
            catch (Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(TR_MASK, FUNC_NAME, Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_ERR_ACQTIME_SET_FAILED +
                    " Exception:-" + ex.Message);
                xmlDoc = null;
                throw new System.Exception(Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_ERR_ACQTIME_SET_FAILED, ex);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(TR_MASK, FUNC_NAME);
            }
        }

        /// <summary>
        /// Gets Acquisition time.
        /// </summary>
        private string GetAcquisitionTimeFromContentsXML(string dataFilePath)
        {
            // Returns the text of the first AcquiredTime node in the folder's
            // AcqData\Contents.xml, or null when that node is missing. Load failures are rethrown
            // wrapped, so callers at run start and run end need the file to exist.
            string strDataFile = null;
            string strAcqTime = null;
            System.Xml.XmlDocument xmlDoc = null;
            System.Xml.XmlElement rootElem = null;
            System.Xml.XmlNode node = null;
            string FUNC_NAME = "AgtVoySampleDataMgr.GetAcquisitionTimeFromContentsXML";
            const int TR_MASK = 5;
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(TR_MASK, FUNC_NAME);
                strDataFile = dataFilePath;
                strDataFile = System.IO.Path.Combine(strDataFile, "AcqData");
                strDataFile = System.IO.Path.Combine(strDataFile, "Contents.xml");
                
                xmlDoc = new System.Xml.XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(strDataFile);
                rootElem = xmlDoc.DocumentElement;

                if (rootElem != null)
                {
                    node = rootElem.SelectSingleNode("//AcquiredTime");
                    if (node != null)
                    {
                        strAcqTime = node.InnerText;                        
                    }

                    node = null;
                }
            }
            catch (Exception ex)
            {
                xmlDoc = null;
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(TR_MASK, FUNC_NAME, Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_ERR_ACQSTATE_SET_FAILED +
                    " Exception:-" + ex.Message);
                throw new System.Exception(Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_ERR_ACQSTATE_SET_FAILED, ex);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(TR_MASK, FUNC_NAME);
            }
            return strAcqTime;
        }


         /// <summary>
         /// Retrieves the locked mode from Contents.xml that has been written at start of run. Returns locked run mode or not.
         /// </summary>
         private bool GetLockedRunMode(string dataFilePath)
         {
             // Reads LockedMode from the folder's AcqData\Contents.xml. Only the exact text "-1"
             // counts as locked; "0", any other text, or a missing node give false. A missing or
             // unreadable file throws.
             bool bLockedRunMode = false;
             string strDataFile = null;
             System.Xml.XmlDocument xmlDoc = null;
             System.Xml.XmlElement rootElem = null;
             System.Xml.XmlNode node = null;
             string FUNC_NAME = "AgtVoySampleDataMgr.GetLockedRunMode";
             const int TR_MASK = 5;
             string strLockedRunMode = null;

             try
             {
                 Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(TR_MASK, FUNC_NAME);
                 strDataFile = dataFilePath;
                 strDataFile = System.IO.Path.Combine(strDataFile, "AcqData");
                 strDataFile = System.IO.Path.Combine(strDataFile, "Contents.xml");

                 xmlDoc = new System.Xml.XmlDocument();
                 xmlDoc.XmlResolver = null;
                 xmlDoc.Load(strDataFile);
                 rootElem = xmlDoc.DocumentElement;

                 if (rootElem != null)
                 {
                     node = rootElem.SelectSingleNode("//LockedMode");
                     if (node != null)
                     {
                         strLockedRunMode = node.InnerText;                        
                     }

                     node = null;
                 }

                 if (strLockedRunMode == "-1")
                 {
                     bLockedRunMode = true;
                 }

             }
             catch (Exception ex)
             {
                 xmlDoc = null;
                 Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(TR_MASK, FUNC_NAME, Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_ERR_GET_LOCKED_RUN_MODE_FAILED +
                     " Exception:-" + ex.Message);
                 throw new System.Exception(Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_ERR_GET_LOCKED_RUN_MODE_FAILED, ex);
             }
             finally
             {
                 Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(TR_MASK, FUNC_NAME);
             }
             return bLockedRunMode;
         }
		/// <summary>
		/// Gets DateTime in string
		/// </summary>
		/// <param name="acqDate">Acquisition date</param> 
		private string GetDateTimeInString(DateTime acqDate)
		{
			// Formats the time with the invariant culture, so digits and separators do not depend
			// on the machine's locale. T and Z are literal characters in this pattern and hours
			// use the 24-hour clock, so 2 PM, 7 min, 9 s ends in "T14:07:09Z". On an exception the
			// method returns null.
			string dateTimeString = null;
            string FUNC_NAME = "AgtVoySampleDataMgr::GetDateTimeInString";
            const int TR_MASK = 5;
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(TR_MASK, FUNC_NAME);
                dateTimeString = acqDate.ToString("yyyy-MM-ddTHH:mm:ssZ", System.Globalization.DateTimeFormatInfo.InvariantInfo);
            }
            catch (Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(TR_MASK, FUNC_NAME, "Exception:-" + ex.Message);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(TR_MASK, FUNC_NAME);
            }
            return dateTimeString;				
		}

        /// <summary>
        /// Checks if valid data file
        /// </summary>
        private bool IsValidDataFile(string dataFilePath)
        {
            // Decides whether a data folder can be opened for analysis by reading AcqStatus from
            // AcqData\Contents.xml; only 1 or 2 is accepted. An empty path, a status of 0 or any
            // other number, or a missing AcqStatus node give false. A missing file or a
            // non-numeric status throws a user-message exception with the invalid-data-file text.
            bool bResult = false;
            string FUNC_NAME = "AgtVoySampleDataMgr::IsValidDataFile";
            const int TR_MASK = 3;

            Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(TR_MASK, FUNC_NAME);

            try
            { // check if file is valid at this point
                string strDataFile = null;
                System.Xml.XmlDocument xmlDoc = null;
                System.Xml.XmlElement rootElem = null;
                System.Xml.XmlNode node = null;

                if (!string.IsNullOrEmpty(dataFilePath))
                {
                    strDataFile = dataFilePath;
                }
                else
                {
                    return bResult;
                }

                strDataFile = System.IO.Path.Combine(strDataFile, "AcqData");
                strDataFile = System.IO.Path.Combine(strDataFile, "Contents.xml");

                xmlDoc = new System.Xml.XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(strDataFile);
                rootElem = xmlDoc.DocumentElement;

                if (rootElem != null)
                {
                    node = rootElem.SelectSingleNode("//AcqStatus");

                    if (node != null)
                    {
                        int state = int.Parse(node.InnerText);
                        if ((state == 1) || (state == 2))
                        {
                            Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceInfo(TR_MASK, FUNC_NAME, "Valid data file, can be opened in Archer.");
                            bResult = true;
                        }
                        else
                        {
                            Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceInfo(TR_MASK, FUNC_NAME, "Acquisition status is not set to start or end. The data file is notvalid to open in Archer.");
                            bResult = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(TR_MASK, FUNC_NAME, "Invalid Data File. #Exception:- " + ex.ToString());
                throw new Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyException(
                    new Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyUserMessage(Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.UserMessageType.Error,
                    Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_ERR_INVALID_DATAFILE), ex);
            }                        
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(TR_MASK, FUNC_NAME);
            }
            return bResult;
        }


        /// <summary>
        /// Gets Archer home
        /// </summary>
        private string GetArcherHome()
        {
            // Finds the analysis program's home folder in the local-machine registry.
            // GetLatestQual picks the newest installed version subkey under the base key. If one
            // is found, Home is read from that subkey, otherwise from the base key. Any failure,
            // including a missing key or value, becomes a user-message exception saying the
            // program is not installed.
            string FUNC_NAME = "AgtVoySampleDataMgr.GetArcherHome";
            const int TR_MASK = 3;
            Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(TR_MASK, FUNC_NAME);

            string strArcherHome = null;

            try
            {
                //  Get Qual SW version.
                string ver = GetLatestQual("SOFTWARE\\Agilent\\MassHunter\\Workstation\\Qual");
                ver.Trim();

                // When GetLatestQual finds no qualifying version subkey, Home is read from the
                // base key itself.
                if (ver != string.Empty)
                {
                    // Path.Combine joins the key path and the version name with a backslash, which
                    // is also the registry's path separator.
                    strArcherHome = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(System.IO.Path.Combine("SOFTWARE\\Agilent\\MassHunter\\Workstation\\Qual", ver)).GetValue("Home").ToString();
               }
                else
               {
                   strArcherHome = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Agilent\\MassHunter\\Workstation\\Qual").GetValue("Home").ToString();
               }

                return strArcherHome;
             }
            catch (Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(TR_MASK, FUNC_NAME, "Failed to get Archer Home from registry. Exception:-" + ex.Message);

                throw new Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyException(
                                   new Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyUserMessage(Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.UserMessageType.Error,
                                   Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_ERR_DA_NOT_INSTALLED), ex);

            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(TR_MASK, FUNC_NAME);
            }
        }
        /// <summary>
        /// Set MassHunter Data folder icon.
        /// </summary>
        private void SetMassHunterDataFolderIcon(string dataFilePath)
        {
            // Sets the custom icon on the data folder through the folder customization component.
            // Failures are traced and swallowed, so the data folder is still built.
            string FUNC_NAME = "AgtVoySampleDataMgr.SetMassHunterDataFolderIcon";
            const int TR_MASK = 5;
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(TR_MASK, FUNC_NAME);
                Agilent.MSAcquisition.CustomizeFolder.IAgtCustomizeFolder customizeFolder = null;
                customizeFolder = new Agilent.MSAcquisition.CustomizeFolder.AgtCustomizeFolder();
                if (null != customizeFolder)
                {
                    customizeFolder.SetMassHunterDataFolderIcon(dataFilePath);
                }
                else
                {
                    Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceInfo(TR_MASK, FUNC_NAME, "CustomizeFolder is null. Unable to set the foder icon.");
                }
            }
            catch (Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(TR_MASK, FUNC_NAME, ex.Message);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(TR_MASK, "AgtVoySampleDataMgr::SetMassHunterDataFolderIcon()");
            }
        }
        /// <summary>
        /// Copies folder
        /// </summary>
        private void CopyFolder(string sourcePath, string destPath)
        {
            // Recursively copies sourcePath into destPath. An existing destination is deleted
            // first. Files are then copied with overwrite, and each subfolder is copied by a
            // recursive call into a subfolder of the same name. sourcePath must exist, or
            // Directory.GetFiles throws; the callers check Directory.Exists beforehand.
            string FUNC_NAME = "AgtVoySampleDataMgr.CopyFolder";
            const int TR_MASK = 5;
            
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(TR_MASK, FUNC_NAME);

                // Because the destination is deleted first, files that exist only in the
                // destination do not survive the copy.
                if (System.IO.Directory.Exists(destPath))
                {
                    System.IO.DirectoryInfo dirInfo = new System.IO.DirectoryInfo(destPath);
                    DeleteDirectory(dirInfo);
                }

                System.IO.Directory.CreateDirectory(destPath);

                string[] files = System.IO.Directory.GetFiles(sourcePath);

                foreach (string file in files)
                {
                    // Same leaf-name rule as in JobRunStarted: D:\M\A.m\acq.xml yields acq.xml,
                    // which is then joined to destPath.
                    int nIndex = file.LastIndexOfAny(new char[] { '\\', System.IO.Path.DirectorySeparatorChar });
                    if (nIndex < 0)
                    {
                        nIndex = 0;
                    }
                    else
                    {
                        nIndex++;
                    }
                    string strFileName = file.Substring(nIndex);
                    string destFile = System.IO.Path.Combine(destPath, strFileName);
                    System.IO.File.Copy(file, destFile, true);
                }

                string[] folders = System.IO.Directory.GetDirectories(sourcePath);

                foreach (string folder in folders)
                {
                    int nIndex = folder.LastIndexOfAny(new char[] { '\\', System.IO.Path.DirectorySeparatorChar });
                    if (nIndex < 0)
                    {
                        nIndex = 0;
                    }
                    else
                    {
                        nIndex++;
                    }

                    string strFolderName = folder.Substring(nIndex);
                    string destFolder = System.IO.Path.Combine(destPath, strFolderName);
                    // Each subfolder recurses into a same-named folder under destPath, so the copy
                    // goes as deep as the source tree.
                    CopyFolder(folder, destFolder);
                }
            }
            catch (Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(TR_MASK, FUNC_NAME, ex.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(TR_MASK, FUNC_NAME);
            }
        }
        /// <summary>
        /// Deletes directory
        /// </summary>
        private void DeleteDirectory(System.IO.FileSystemInfo fileSystemObject)
        {
            // Deletes a file or a whole folder tree. Attributes are reset to Normal first so
            // read-only items can be deleted. Folders are emptied by recursing into each entry,
            // and the item itself is deleted last. Any exception is traced and rethrown, so one
            // undeletable file stops the whole delete.
            string FUNC_NAME = "AgtVoySampleDataMgr.DeleteDirectory";
            const int TR_MASK = 5;
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(TR_MASK, FUNC_NAME);

                fileSystemObject.Attributes = System.IO.FileAttributes.Normal;
                System.IO.DirectoryInfo info = fileSystemObject as System.IO.DirectoryInfo;

                if (info != null)
                {
                    // GetFileSystemInfos returns both files and subfolders, and each goes through
                    // this same method, so the tree is removed depth first.
                    foreach (System.IO.FileSystemInfo file in info.GetFileSystemInfos())
                    {
                        DeleteDirectory(file);
                    }
                }

                fileSystemObject.Delete();
                fileSystemObject.Refresh();

                // There can be a latency of delete synchronized... sometimes , an need for thread wait to ensure
                // the actual delete has happened asynchronously....DirInfo.Exists will be referring to earlier fileinfo
                // end up in checking for false for existing dir..but async delete in progress...so wait untill thread(current)
                // has to wait for the delete to act completely...1 sec seemed safe while testing..
                int nCount = 0;
                // The wait is capped at 10 polls of 100 ms, about one second. After that the
                // method returns without error even if the item still shows as existing.
                while (fileSystemObject.Exists)
                {
                    System.Threading.Thread.Sleep(100);
                    nCount++;
                    if (10 == nCount)
                        break;
                }
            }
            catch (Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(TR_MASK, FUNC_NAME, ex.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(TR_MASK, FUNC_NAME);
            }
        }

         /// <summary>
        /// Save the sample with the Run Complete status of the sample.
        /// </summary>
        /// <param name="szReprocessingMode">folder reference to AcqData or Reprocessing</param>
        /// <param name="objWDM">WorklistDataManager reference (currWklDM or interactive sample manager</param>
        /// <param name="wklBatchID">WorkList Batch Id</param>
        /// <param name="jobID">Job Id </param>
        private void SaveSample(ref string szReprocessingMode, ref AGTPICWORKLISTLib.IAgtPicWklDataManager objWDM, int wklBatchID,int jobID)
        {
            // Writes sample_info.xml for a worklist sample, starting from the manager's last
            // sample fields and fixing the injection volume for acquisition runs. It appends
            // AcqTime, SampleLockedRunMode, RunCompletedFlag, OperatorName, InstrumentName and
            // CombinedExportOutputFile, and renames "Acq Method" and "DA Method". It saves into
            // the current data folder under szReprocessingMode. It runs at start, end and abort of
            // worklist runs, so each flag reflects the worklist's state at that moment.
            string FUNC_NAME = "AgtVoySampleDataMgr.SaveSample";
            const int TR_MASK = 5;
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(TR_MASK, FUNC_NAME);

                // If run is not completed then acq time will be null and logged info; but we still need to save runcompleted
                System.Array fieldID = null, fieldName = null, dataCategory = null, fieldValue = null;
                // The returned arrays are used in parallel: the same index is read from fieldID
                // and fieldValue.
                objWDM.GetLastWorklistSampleData(out fieldID, out fieldName, out dataCategory, out fieldValue);

                if (m_RunType == "Acquisition Only" || m_RunType == "Both Acquisition and DA")
                {
                    //Set the InjectonVolume to the value fetched during Acquisition
                    for (int index = fieldID.GetLowerBound(0); index <= fieldID.GetUpperBound(0); index++)
                    {
                        // The search stops at the first "Inj Vol (µl)" entry. Its value is
                        // replaced only when it parses as -1, so a volume entered in the worklist
                        // is kept.
                        string str = fieldID.GetValue(index).ToString();
                        if (str.Equals("Inj Vol (µl)"))
                        {
                            string injVolume = fieldValue.GetValue(index).ToString();
                            double injValue = -1;
                            if (Double.TryParse(injVolume, out injValue))
                            {
                                if (-1 == injValue)
                                {
                                    fieldValue.SetValue(m_InjectionVolume.ToString(), index);
                                }
                            }
                            break;
                        }
                    }
                }

                // The System.Array results have a fixed size, so they are copied into ArrayLists
                // so the extra fields can be appended below.
                System.Collections.ArrayList fieldIDList = new System.Collections.ArrayList();
                fieldIDList.InsertRange(0, fieldID);

                System.Collections.ArrayList fieldNameList = new System.Collections.ArrayList();
                fieldNameList.InsertRange(0, fieldName);

                System.Collections.ArrayList dataCategoryList = new System.Collections.ArrayList();
                dataCategoryList.InsertRange(0, dataCategory);

                System.Collections.ArrayList fieldValueList = new System.Collections.ArrayList();
                fieldValueList.InsertRange(0, fieldValue);
                //From worklist.xml get the sample acq field to insert into sample_info.xml (systemDefined date)
                object objTimestamp = null;
                // The time comes from the worklist, as set by StoreSampleInformation at run start
                // or by UpdateSampleInformation at run end.
                objTimestamp = objWDM.get_AcqTimeForSample(wklBatchID, jobID);

                fieldIDList.Add("AcqTime");
                fieldNameList.Add("Acquisition Time");
                dataCategoryList.Add(0x08);
                fieldValueList.Add(objTimestamp);

                // Both flags are written as "-1" for true and "0" for false, the same text used in
                // Contents.xml and in interactive sample_info.xml.
                string strLockedRunMode = "-1";
                bool bLockedRunMode = objWDM.get_SampleRunInLockedMode(wklBatchID, jobID);

                if (bLockedRunMode == false)
                {
                    strLockedRunMode = "0";
                }

                fieldIDList.Add("SampleLockedRunMode");
                fieldNameList.Add("Locked Run");
                dataCategoryList.Add(0x0B);
                fieldValueList.Add(strLockedRunMode);

                string strRunCompletedFlag = "-1";
                // Using the RunCompletedFlag from worklist.xml
                bool bRunCompletedFlag = objWDM.get_SampleRunCompleted(wklBatchID, jobID);

                if (bRunCompletedFlag == false)
                {
                    strRunCompletedFlag = "0";
                }

                fieldIDList.Add("RunCompletedFlag");
                fieldNameList.Add("Run Completed");
                dataCategoryList.Add(0x0B);
                fieldValueList.Add(strRunCompletedFlag);

                //Get the Sample Info from ExecutionInfo in worklist.xml
                AGTPICWORKLISTLib.SWkl_WorklistExecutionInfo execInfo = objWDM.WorklistExecutionInfo;
                string strUserName = string.Empty;
                
                // With compliance on, the operator is the SetUserName value; otherwise it is the
                // user name in the worklist execution info.
                if (m_complianceOn)
                {
                    strUserName = m_ComplianceUserName;
                }
                else
                {
                    strUserName = execInfo.m_bstrUserName;
                }

                fieldIDList.Add("OperatorName");
                fieldNameList.Add("Operator Name");
                dataCategoryList.Add(0x08);
                fieldValueList.Add(strUserName);

                fieldIDList.Add("InstrumentName");
                fieldNameList.Add("Instrument Name");
                dataCategoryList.Add(0x08);
                fieldValueList.Add( this.m_InstrumentName );
                //End of ExecutionInfo

                string outputFile = null;
                // The combined output file stays empty unless combining is on. It is then the
                // report path joined with the combined file name, and when combining by plate, the
                // plate part of "Sample Position" is appended. Example: D:\Reports, Combined and
                // position P1-A1 give D:\Reports\Combined-P1. A position without "-" adds nothing.
                if (execInfo.m_bCombineReportOutput == 0) //CombineReportOutput is FALSE
                {
                    outputFile = "";
                }
                else
                {
                    outputFile = System.IO.Path.Combine(execInfo.m_bstrReportOutputPath, execInfo.m_bstrCombinedReportOutputFile);
                    if (execInfo.m_bCombineOutputbyPlate != 0) //CombineReportOutput is TRUE && CombineOutputbyPlate is TRUE
                    {
                        string strName = string.Empty;
                        string strPosition = string.Empty;
                        for (int index = fieldID.GetLowerBound(0); index <= fieldID.GetUpperBound(0); index++)
                        {
                            string str = fieldID.GetValue(index).ToString();
                            if (str.Equals("Sample Position"))
                            {
                                strPosition = fieldValue.GetValue(index).ToString();
                                break;
                            }
                        }
                        // The plate name is everything before the first "-", so a position that
                        // starts with "-" yields an empty name and no suffix.
                        if (!string.IsNullOrEmpty(strPosition) && strPosition.Contains("-"))
                        {
                            //Extract just PlateName
                            strName = strPosition.Substring(0, strPosition.IndexOf("-"));
                            if (!string.IsNullOrEmpty(strName))
                            {
                                outputFile += "-" + strName;
                            }
                        }
                    }
                }

                fieldIDList.Add("CombinedExportOutputFile");
                fieldNameList.Add("Combined Export Output File");
                dataCategoryList.Add(0x08);
                fieldValueList.Add(outputFile);

                //SaveSampleInfo from Cached fields
                Agilent.MSAcquisition.SampleInfoRW.ITallalorSampleInfoWriter sampleInfo = this.m_SampleInfoStringMgr as Agilent.MSAcquisition.SampleInfoRW.ITallalorSampleInfoWriter;

                // The string manager is used as a writer only if it implements
                // ITallalorSampleInfoWriter. Otherwise nothing is saved and no error is raised.
                if (null != sampleInfo)
                {
                    // validationStatus is a same-length array of nulls, passed by reference to the
                    // writer.
                    int internalNumOfelements = fieldIDList.Count;

                    string[] validationStatus = new string[internalNumOfelements];
                    validationStatus.Initialize();

                    //Get all the parameters as object arrays
                    object[] saveFieldID = fieldIDList.ToArray();
                    object[] saveFieldName = fieldNameList.ToArray();
                    object[] saveFieldValue = fieldValueList.ToArray();
                    object[] saveDataCategory = dataCategoryList.ToArray();

                    //Convert Objects as its to string arrays
                    string[] saveFieldIDString = ToStringArray(saveFieldID);
                    // ToStringArray turns null entries, such as an absent acquisition time, into
                    // empty strings. ToIntArray below turns the boxed category values into ints.
                    string[] saveFieldNameString = ToStringArray(saveFieldName);
                    string[] saveFieldValueString = ToStringArray(saveFieldValue);
                    int[] savedataCategoryInt = ToIntArray(saveDataCategory);

                    // Only the field id changes, not the display name. Matching ignores case, so
                    // "acq method" also becomes "Method".
                    for (int index = saveFieldIDString.GetLowerBound(0); index <= saveFieldIDString.GetUpperBound(0); index++)
                    {
                        string str = saveFieldIDString[index];
                        if (!string.IsNullOrEmpty(str) && str.Equals("Acq Method", System.StringComparison.OrdinalIgnoreCase) == true)
                        {
                            saveFieldIDString[index] = "Method";
                        }
                        if (!string.IsNullOrEmpty(str) && str.Equals("DA Method", System.StringComparison.OrdinalIgnoreCase) == true)
                        {
                            saveFieldIDString[index] = "Override DA Method";
                        }
                    }
                    // This needs m_CurrDataFilePath to still be set; ExecutionCompleted calls
                    // SaveSample before its finally block clears the path.
                    sampleInfo.SaveSampleInfo(m_CurrDataFilePath, szReprocessingMode, ref saveFieldIDString, ref saveFieldNameString, ref saveFieldValueString, ref savedataCategoryInt, ref validationStatus);
                }
            }
            catch (Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(TR_MASK, FUNC_NAME, Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_ERR_SAVESAMPLE_FAILED +
                    " Exception:-" + ex.Message);
                throw new System.Exception(Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_ERR_SAVESAMPLE_FAILED, ex);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(TR_MASK, FUNC_NAME);
            }
        }

        /// <summary>
        /// Converts object array to string array
        /// </summary>
        private string[] ToStringArray(object[] objArray)
        {
            // Converts each element with Convert.ToString, so null becomes an empty string and
            // numbers are formatted with the current culture. A null array returns null.
            string[] returnStringArray = null;
            string FUNC_NAME = "AgtVoySampleDataMgr::ToStringArray";
            const int TR_MASK = 7;
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(TR_MASK, FUNC_NAME);
                if (objArray != null)
                {
                    int nSize = objArray.Length;
                    returnStringArray = new string[nSize];
                    for (int index = 0; index < nSize; index++)
                    {
                        returnStringArray[index] = System.Convert.ToString(objArray[index]);
                    }
                }
                return returnStringArray;
            }
            catch (Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(TR_MASK, FUNC_NAME, ex.Message);                
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(TR_MASK, FUNC_NAME);
            }
        }
        /// <summary>
        /// Converts object array to int array
        /// </summary>
        private int[] ToIntArray(object[] objArray)
        {
            // Converts each element with Convert.ToInt32: null gives 0, a numeric string is
            // parsed, and anything not convertible throws, which is traced and rethrown.
            int[] returnIntegerArray = null;
            string FUNC_NAME = "AgtVoySampleDataMgr.ToIntArray";
            const int TR_MASK = 7;
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(TR_MASK, FUNC_NAME);
                if (objArray != null)
                {
                    int nSize = objArray.Length;
                    returnIntegerArray = new int[nSize];
                    for (int index = 0; index < nSize; index++)
                    {
                        returnIntegerArray[index] = System.Convert.ToInt32(objArray[index]);
                    }
                }
                return returnIntegerArray;
            }
            catch (Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(TR_MASK, FUNC_NAME, ex.Message);                
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(TR_MASK, FUNC_NAME);
            }
        }

        /// <summary>
        /// Gets the latest installed Qual version
        /// </summary>
        private string GetLatestQual(string baseQualPath)
        {
            // This function computes the latest Qual version
            string retVal = "Qual";
            // Returns the name of the newest usable version subkey under baseQualPath, or an empty
            // string if none qualifies. A subkey qualifies when its name matches the version
            // pattern, its Setup value converts to 1, and its Home value is non-empty. Among
            // qualifying subkeys the greatest by string.Compare wins, so B.08.00 beats B.07.00.
            bool first = true;
            Microsoft.Win32.RegistryKey QualHW = Microsoft.Win32.Registry.LocalMachine;
            // A missing base key leaves subKeyHW null, and the foreach then throws; GetArcherHome
            // catches that and reports the program as not installed.
            Microsoft.Win32.RegistryKey subKeyHW = QualHW.OpenSubKey(baseQualPath);

            try
            {
                foreach (string subKeyVersion in subKeyHW.GetSubKeyNames())
                {
                    string pattern = @"^([aA-zZ])\.([01]?\d\d|2[0-9]\d|25[0-9])\.([01]?\d\d|2[0-9]\d|25[0-9])$";
                    bool match = System.Text.RegularExpressions.Regex.IsMatch(subKeyVersion, pattern);

                    if (match == true)
                    {
                        string setup = string.Empty;
                        int setupInt = 0;

                        // A subkey whose Setup value converts to anything other than 1 is skipped,
                        // whatever its Home holds.
                        setup = GetValueFromRegistry(System.IO.Path.Combine(baseQualPath, subKeyVersion), "Setup");
                        setupInt = System.Convert.ToInt32(setup);
                        if (setupInt == 1)
                        {
                            string home = string.Empty;
                            home = GetValueFromRegistry(System.IO.Path.Combine(baseQualPath, subKeyVersion), "Home");
                            if (!string.IsNullOrEmpty(home))
                            {
                                if (first)
                                {
                                    retVal = subKeyVersion;
                                    first = false;
                                }
                                else
                                {
                                    int resultCompare;
                                    // string.Compare uses the current culture. Versions with the
                                    // same number of digits in each part order as expected:
                                    // B.07.00 before B.07.10 before B.08.00.
                                    resultCompare = string.Compare(retVal, subKeyVersion);
                                    if (resultCompare < 0)
                                    {
                                        retVal = subKeyVersion;
                                    }
                                }
                            }
                        }
                    }
                }

                if (retVal == "Qual")
                {
                    return string.Empty;
                }
            }
            finally
            {
                QualHW.Close();
            }

            return retVal;
        }


        /// <summary>
        /// Retrieves a Qual specific key using subkey and keyname as parameter.
        /// </summary>
        private string GetValueFromRegistry(string registryKey, string name)
        {
            // Reads one value from a local-machine subkey and returns it as text, or null when the
            // subkey does not exist. The catch rethrows unchanged, and finally closes the root key
            // handle.
            Microsoft.Win32.RegistryKey keyHw = null;

            try
            {
                string resultString = null;
                keyHw = Microsoft.Win32.Registry.LocalMachine;
                Microsoft.Win32.RegistryKey subKeyHw = keyHw.OpenSubKey(registryKey);

                if (subKeyHw != null)
                {
                    resultString = subKeyHw.GetValue(name).ToString();
                    subKeyHw.Close();
                }
                return resultString;
            }
            catch
            {
                
                throw;
            }
            finally
            {
                if (keyHw != null)
                {
                    keyHw.Close();
                }
            }

        }

        #region IAgtVoySampleDataMgr Members

        /// <summary>
        /// Copies the cached sample-info fields into the worklist structures passed by reference.
        /// SYSTEM fields map by id onto sample members, and rooted Method, Override DA Method and
        /// Data File values also set the execution info's folders. USER, CUSTOM and OPTIM fields
        /// become new attributes on the interactive worklist (batch 0), with matching sample data.
        /// The execution info then takes the user name, run type and ready timeout parsed by
        /// SetInterExecFields.
        /// </summary>
        void UpdateSampleAndExecInfo(ref AGTPICWORKLISTLib.SWkl_SampleInfo sampleInfo, ref AGTPICWORKLISTLib.SWkl_WorklistExecutionInfo execInfo)
        {
            string FUNC_NAME = "AgtVoySampleDataMgr::UpdateSampleAndExecInfo";
            int lTrMask = 0x04; // lvl 4 trace.
            
            Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(lTrMask, FUNC_NAME);

            try
            {
                // Get the field_id and value from sampleInfo object 
                string[] fieldID = null, fieldName = null, fieldValue = null, DataType = null, dataCategory = null, UOM = null;               

                System.Collections.Generic.Dictionary<AGTPICWORKLISTLib.SWkl_AttributeInfo, AGTPICWORKLISTLib.SWkl_SampleData> lUserModifiedAttribs = new System.Collections.Generic.Dictionary<AGTPICWORKLISTLib.SWkl_AttributeInfo, AGTPICWORKLISTLib.SWkl_SampleData>();

                m_SampleInfoStringMgr.GetSampleInfo(out fieldID, out fieldName, out fieldValue, out DataType, out UOM, out dataCategory);

                // If any of the six arrays is missing, the method warns and returns, leaving both
                // structures untouched.
                if (null == fieldID || null == fieldName || null == DataType || null == fieldValue || null == dataCategory || null == UOM)
                {
                    Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceWarning(lTrMask, FUNC_NAME, "Inconsistent sample info received, skipped updating worklist.xml");
                    return;
                }

                // The six arrays are read in parallel by the same index, so they must list the
                // fields in the same order.
                for (int i=fieldID.GetLowerBound(0); i<= fieldID.GetUpperBound(0);i++)
                {
                    string szDataCategory = dataCategory[i];
                    if (szDataCategory.Equals("SYSTEM", StringComparison.OrdinalIgnoreCase) == true)
                    {
                        string szFieldName = fieldID[i];
                        string szFieldValue = fieldValue[i];
                        switch (szFieldName)
                        {
                            case "Sample ID":
                                sampleInfo.m_bstrSampleID = szFieldValue;
                                break;
                            case "Sample Name":
                                sampleInfo.m_bstrSampleName = szFieldValue;
                                break;
                            case "Method":
                                sampleInfo.m_bstrAcqMethod = szFieldValue;
                                // For D:\Methods\A.m the execution info's acquisition method
                                // folder becomes D:\Methods. A relative value changes only the
                                // sample.
                                if (System.IO.Path.IsPathRooted(szFieldValue) == true)
                                {
                                    execInfo.m_bstrAcqMethodPath = System.IO.Path.GetDirectoryName(szFieldValue);
                                }
                                break;
                            case "Balance Override":
                                sampleInfo.m_bstrBalanceType = szFieldValue;
                                break;
                            case "Barcode":
                                sampleInfo.m_bstrBarcode = szFieldValue;
                                break;
                            case "Level Name":
                                sampleInfo.m_bstrCalibLevelName = szFieldValue;
                                break;
                            case "Override DA Method":
                                sampleInfo.m_bstrDAMethod = szFieldValue;
                                if (System.IO.Path.IsPathRooted(szFieldValue) == true)
                                {
                                    execInfo.m_bstrDAMethodPath = System.IO.Path.GetDirectoryName(szFieldValue);
                                }
                                break;
                            case "Data File":
                                sampleInfo.m_bstrDataFileName = szFieldValue;
                                if (System.IO.Path.IsPathRooted(szFieldValue) == true)
                                {
                                    execInfo.m_SDataFileDetail.m_bstrDefaultPath = System.IO.Path.GetDirectoryName(szFieldValue);
                                }
                                break;
                            case "Comment":
                                sampleInfo.m_bstrDescription = szFieldValue;
                                break;
                            case "Method Type":
                                sampleInfo.m_bstrMethodExecutionType = szFieldValue;
                                execInfo.m_bstrMethodExecutionType = szFieldValue;
                                break;
                            case "Plate Code":
                                sampleInfo.m_bstrPlateCode = szFieldValue;
                                break;
                            case "Plate Position":
                                sampleInfo.m_bstrPlatePosition = szFieldValue;
                                break;
                            case "Rack Code":
                                sampleInfo.m_bstrRackCode = szFieldValue;
                                break;
                            case "Rack Position":
                                sampleInfo.m_bstrRackPosition = szFieldValue;
                                break;
                            case "Sample Position":
                                sampleInfo.m_bstrSamplePosition = szFieldValue;
                                break;
                            case "Sample Type":
                                sampleInfo.m_bstrSampleType = szFieldValue;
                                break;
                            case "Dilution":
                                double tmpDilution = 1;
                                // continue moves to the next field, so a value that is not a
                                // number leaves the sample's previous dilution unchanged. The same
                                // holds for the other numeric fields below.
                                if (double.TryParse(szFieldValue, out tmpDilution) == false) continue;
                                sampleInfo.m_dDilutionFactor = tmpDilution;
                                break;
                            case "Equilib Time (min)":
                                double equilibTime = 0;
                                if (double.TryParse(szFieldValue, out equilibTime) == false) continue;
                                sampleInfo.m_dEquilibrationTime = equilibTime;
                                break;
                            case "Inj Vol (µl)":
                                double tmpInjVolume = -1;
                                if (Double.TryParse(szFieldValue, out tmpInjVolume) == false) continue;
                                sampleInfo.m_dInjectionVolume = tmpInjVolume;
                                break;
                            case "Wt/Vol":
                                double tmpWtVol = 0;
                                if (double.TryParse(szFieldValue, out tmpWtVol) == false) continue;
                                sampleInfo.m_dWeightPerVolume = tmpWtVol;
                                break;
                            case "Sample Group":
                                sampleInfo.m_bstrSampleGroup = szFieldValue;
                                break;
                            case "Info.":
                                sampleInfo.m_bstrSampleInformation = szFieldValue;
                                break;
                        }
                    }
                    else if (szDataCategory.Equals("USER", StringComparison.OrdinalIgnoreCase) == true)
                    {
                        // User fields become report attributes of the user field type. The
                        // DataType text is parsed as the enum's integer value and falls back to
                        // string when it does not parse.
                        AGTPICWORKLISTLib.SWkl_AttributeInfo lAttribInfo = new AGTPICWORKLISTLib.SWkl_AttributeInfo();

                        AGTPICWORKLISTLib.SWkl_SampleData lsampleData = new AGTPICWORKLISTLib.SWkl_SampleData();

                        lAttribInfo.m_bstrAttrSystemName = fieldID[i];
                        lAttribInfo.m_bstrAttrHeaderName = fieldName[i];
                        lAttribInfo.m_enumAttrFieldType = AGTPICWORKLISTLib.EnumFieldType.EnumFieldTypeUserAttr;
                        lAttribInfo.m_enumAttrType = AGTPICWORKLISTLib.EnumAttributeType.EnumAttributeTypeReport;

                        int TempEnum = (int)AGTPICWORKLISTLib.EnumVarDataType.EnumVarDataTypeString;

                        if (int.TryParse(DataType[i], out TempEnum) == true)
                        {
                            lAttribInfo.m_enumVarDataType = (AGTPICWORKLISTLib.EnumVarDataType)TempEnum;
                        }
                        else
                        {
                            lAttribInfo.m_enumVarDataType = AGTPICWORKLISTLib.EnumVarDataType.EnumVarDataTypeString;
                        }
                       
                        lAttribInfo.m_varDefaultDataValue = fieldValue[i];
                        lsampleData.m_varDataValue = fieldValue[i];

                        lUserModifiedAttribs.Add(lAttribInfo, lsampleData);
                    }
                    else if (szDataCategory.Equals("CUSTOM", StringComparison.OrdinalIgnoreCase) == true)
                    {
                        // Custom fields follow the same steps as user fields but carry the custom
                        // field type.
                        AGTPICWORKLISTLib.SWkl_AttributeInfo lAttribInfo = new AGTPICWORKLISTLib.SWkl_AttributeInfo();

                        AGTPICWORKLISTLib.SWkl_SampleData lsampleData = new AGTPICWORKLISTLib.SWkl_SampleData();

                        lAttribInfo.m_bstrAttrSystemName = fieldID[i];
                        lAttribInfo.m_bstrAttrHeaderName = fieldName[i];
                        lAttribInfo.m_enumAttrFieldType = AGTPICWORKLISTLib.EnumFieldType.EnumFieldTypeCustom;
                        lAttribInfo.m_enumAttrType = AGTPICWORKLISTLib.EnumAttributeType.EnumAttributeTypeReport;

                        int TempEnum = (int)AGTPICWORKLISTLib.EnumVarDataType.EnumVarDataTypeString;

                        if (int.TryParse(DataType[i], out TempEnum) == true)
                        {
                            lAttribInfo.m_enumVarDataType = (AGTPICWORKLISTLib.EnumVarDataType)TempEnum;
                        }
                        else
                        {
                            lAttribInfo.m_enumVarDataType = AGTPICWORKLISTLib.EnumVarDataType.EnumVarDataTypeString;
                        }
                       
                        lAttribInfo.m_varDefaultDataValue = fieldValue[i];
                        lsampleData.m_varDataValue = fieldValue[i];

                        lUserModifiedAttribs.Add(lAttribInfo, lsampleData);
                    }
                    else if (szDataCategory.Equals("OPTIM", StringComparison.OrdinalIgnoreCase) == true)
                    {
                        // Optimization fields use the optimization field type and the optimization
                        // attribute type instead of the report type.
                        AGTPICWORKLISTLib.SWkl_AttributeInfo lAttribInfo = new AGTPICWORKLISTLib.SWkl_AttributeInfo();

                        AGTPICWORKLISTLib.SWkl_SampleData lsampleData = new AGTPICWORKLISTLib.SWkl_SampleData();

                        lAttribInfo.m_bstrAttrSystemName = fieldID[i];
                        lAttribInfo.m_bstrAttrHeaderName = fieldName[i];
                        lAttribInfo.m_enumAttrFieldType = AGTPICWORKLISTLib.EnumFieldType.EnumFieldTypeOptimization;
                        lAttribInfo.m_enumAttrType = AGTPICWORKLISTLib.EnumAttributeType.EnumAttributeTypeOptimization;

                        int TempEnum = (int)AGTPICWORKLISTLib.EnumVarDataType.EnumVarDataTypeString;

                        if (int.TryParse(DataType[i], out TempEnum) == true)
                        {
                            lAttribInfo.m_enumVarDataType = (AGTPICWORKLISTLib.EnumVarDataType)TempEnum;
                        }
                        else
                        {
                            lAttribInfo.m_enumVarDataType = AGTPICWORKLISTLib.EnumVarDataType.EnumVarDataTypeString;
                        }
                       
                        lAttribInfo.m_varDefaultDataValue = fieldValue[i];
                        lsampleData.m_varDataValue = fieldValue[i];

                        lUserModifiedAttribs.Add(lAttribInfo, lsampleData);
                    }
                }                

                if (lUserModifiedAttribs.Count > 0)
                {
                    System.Collections.Generic.Dictionary<AGTPICWORKLISTLib.SWkl_AttributeInfo, AGTPICWORKLISTLib.SWkl_SampleData>.Enumerator enumerator = lUserModifiedAttribs.GetEnumerator();
                    AGTPICWORKLISTLib.SWkl_SampleData[] samples = new AGTPICWORKLISTLib.SWkl_SampleData[lUserModifiedAttribs.Count];
                    // Ids continue after the attributes already in the interactive worklist. With
                    // 25 existing attributes and three new fields, the attributes get ids 25, 26
                    // and 27, and each sample value gets the id of its attribute.
                    int currentAttribute = this.m_WDMForInterActiveSample.GetTotalAttributes(0); // since for interactive there is no real batch ids, zero is batch id.
                    int index = 0;

                    while (enumerator.MoveNext())
                    {
                        AGTPICWORKLISTLib.SWkl_AttributeInfo lAttribInfo = enumerator.Current.Key;
                        AGTPICWORKLISTLib.SWkl_SampleData lSampleData = enumerator.Current.Value;

                        string errMsg = string.Empty;
                        lAttribInfo.m_lAttributeID = currentAttribute;
                        this.m_WDMForInterActiveSample.AddAttribute(0, ref lAttribInfo, out errMsg);

                        lSampleData.m_lAttributeID = currentAttribute;

                        samples[index] = lSampleData;
                        index++;
                        currentAttribute++;
                    }

                    // The new array replaces whatever sample data the record held before.
                    sampleInfo.m_pSampleDataArray = samples;
                }                                

                // These three values come from SetInterExecFields, so SetSampleInfo must have run
                // before this method.
                execInfo.m_bstrUserName = this.m_InteractiveSmpExecInfo.m_bstrUserName;
                execInfo.m_enumRunType = this.m_InteractiveSmpExecInfo.m_enumRunType;
                execInfo.m_lNReadyTimeOut = this.m_InteractiveSmpExecInfo.m_lNReadyTimeOut;

            }
            catch (Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceError(lTrMask, FUNC_NAME, ex.ToString());
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(lTrMask, FUNC_NAME);
            }            
        }

        /// <summary>
        /// Sets sample info field
        /// </summary>
        void IAgtVoySampleDataMgr.SetSampleInfoField(string fieldName, string fieldValue)
        {
            // Only "Inj Vol (µl)" is acted on; any other field name is ignored without error. The
            // value is parsed straight into m_InjectionVolume, which the run-end code writes into
            // sample_info.xml where the stored volume is -1. A null fieldName throws
            // NullReferenceException.
            string FUNC_NAME = "AgtVoySampleDataMgr.SetSampleInfoField";
            const int TR_MASK = 2;
            Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(TR_MASK, FUNC_NAME);
            try
            {
                if (fieldName.Equals("Inj Vol (µl)"))
                {
                    // A failed parse leaves m_InjectionVolume at 0, as Double.TryParse sets its
                    // output on failure, and then throws the incorrect-volume exception. Parsing
                    // uses the current culture, so "2,5" and "2.5" read differently depending on
                    // locale.
                    if (Double.TryParse(fieldValue, out m_InjectionVolume) == false)
                    {
                        throw new System.Exception(Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_ERR_INCORRECT_INJECTION_VOLUME);
                    }
                }
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(TR_MASK, FUNC_NAME, ex.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(TR_MASK, FUNC_NAME);
            }
        }
        /// <summary>
        /// Gets the acquisition software version.
        /// </summary>
        private string GetAcqSoftwareVersion()
        {
            // Builds the version text from HardwareSeries, Version and BuildNumber under the
            // acquisition version registry key, formatted in that order with the resource format
            // string. Any failure yields an empty string, which JobRunStarted then writes into
            // Contents.xml as the version.
            string strRetVal = string.Empty;
            string strFuncName = "AgtVoySampleDataMgr::GetAcqSoftwareVersion";
            int nTrMask = 3;

            Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(nTrMask, strFuncName);

            try
            {
                // The registry reads go through the system helper. Calling ToString on a null
                // result throws, and the catch below turns that into the empty version.
                string instrserie = this.m_SystemHelper.GetRegistryKeyValueData("SOFTWARE\\Agilent\\MassHunter\\Workstation\\Acq\\Version", "HardwareSeries").ToString();
                string sofversion = this.m_SystemHelper.GetRegistryKeyValueData("SOFTWARE\\Agilent\\MassHunter\\Workstation\\Acq\\Version", "Version").ToString();
                string buildnumber =  this.m_SystemHelper.GetRegistryKeyValueData("SOFTWARE\\Agilent\\MassHunter\\Workstation\\Acq\\Version", "BuildNumber").ToString();
                strRetVal = string.Format(Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.Properties.Resource.IDS_STR_ACQSOFTWAREVERSION, instrserie, sofversion, buildnumber);
            }
            catch (Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(nTrMask, strFuncName, ex.ToString());
                strRetVal = string.Empty;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(nTrMask, strFuncName);
            }

            return strRetVal;
        }

        #endregion
        #endregion
    }
}
