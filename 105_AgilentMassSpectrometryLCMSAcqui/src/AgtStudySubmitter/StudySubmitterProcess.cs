/*
 * Finds the study creators configured under the customer home folder, then starts the one the user
 * needs and registers the study it produces. Initialize reads the customer home through a COM
 * utility and scans the locale folder of each creator for XML entries. It then either marks the
 * single entry for direct launch or loads every entry into a selector form. StartProcess builds
 * the chosen creator from a .NET assembly or a COM ProgID and hands it the compliance objects. It
 * runs the creator, and on an OK result adds the output study path to the study engine. Initialize
 * must run before StartProcess, which relies on the array, flag and form that it sets.
 */
using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using System.Runtime.InteropServices;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using IAgtCompliance = Agilent.MSAcquisition.Compliance.ITallalorCompliance;
using IAgtSecurity = Agilent.MSAcquisition.Compliance.ITallalorSecurity;
using IAgtStudyEng = TelriVio.ITallalorStudyEng;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtStudySubmitter
{
    /// <summary>
    /// Holds the state that Initialize fills and StartProcess reads: the creator list, how to
    /// launch, and the compliance source.
    /// </summary>
    internal class StudySubmitterProcess
    {

        #region private data members
        /// <summary>
        /// Set true only when exactly one enabled creator is found, so StartProcess skips the
        /// selector dialog.
        /// </summary>
        private bool m_bLaunchStudyCreatorDirectly = false;
        /// <summary>
        /// Created only when two or more creators are found; otherwise it stays null and is never
        /// shown.
        /// </summary>
        private StudyCreatorSelector m_frmStudyCreatorSelector = null;
        /// <summary>
        /// Grown one slot per enabled XML entry; set to null when the study_creators folder does
        /// not exist.
        /// </summary>
        private StudyCreatorInfo[] m_arrStudyCreators = null;
        /// <summary>
        /// Supplies the compliance and security objects that StartProcess passes to creators
        /// implementing IAgtPicComplianceSupport.
        /// </summary>
        private AgtCompliance m_AgtComplianceObj;
        #endregion

        #region Constructor
        /// <summary>
        /// Default constructor
        /// </summary>
        internal StudySubmitterProcess()
        {
            try
            {
                // If TraceMe cannot register this module, its module id stays Int32.MinValue and
                // every later Entry, Exit and TracePrint returns without tracing.
                TraceMe.TR_SET_MODULE("StudySubmitter");
                TraceMe.Entry(1, "StudySubmitterProcess::StudySubmitterProcess");
            }
            catch (Exception exception)
            {
                TraceMe.TracePrint(1, "StudySubmitterProcess::StudySubmitterProcess", "Error: " + exception.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "StudySubmitterProcess::StudySubmitterProcess");
            }
        }
        #endregion

        #region helper functions
        /// <summary>
        /// This function initializes member variables
        /// </summary>
        private void Init()
        {
            try
            {
                TraceMe.Entry(2, "StudySubmitterProcess::Init");

                //get customer home
                AGTPICSYSSERVICESLib.IUtility pUtility = new AGTPICSYSSERVICESLib.UtilityClass();
                // This value is the base of the creator scan; while Init has not run it is empty,
                // and Path.Combine then gives the relative path Configuration\study_creators\.
                m_CustomerHome = pUtility.GetPicardCustomerHome();
                // Releasing the COM object here frees it without waiting for the garbage collector
                // (a managed object in its place has nothing to release).
                if (pUtility != null && System.Runtime.InteropServices.Marshal.IsComObject(pUtility))
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(pUtility);
                    pUtility = null;
                }
            }
            catch (Exception exception)
            {
                TraceMe.TracePrint(2, "StudySubmitterProcess::Init", "Error: " + exception.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(2, "StudySubmitterProcess::Init");
            }
        }
        /// <summary>
        /// Method to read the configuration xml to get the available 
        /// StudyCreators that can be launched
        /// </summary>
        private void GetAvailableStudyCreators(ref StudyCreatorInfo[] studyCreatorList)
        {
            try
            {
                TraceMe.Entry(2, "StudySubmitterProcess::GetAvailableStudyCreators");
                // Gives a path such as <customer home>\Configuration\study_creators\, whose
                // subfolders each hold one kind of creator.
                string studyCreatorConfigLocation = System.IO.Path.Combine(m_CustomerHome, "Configuration\\study_creators\\");
                // When the folder is missing, the ref list is replaced by null; when it exists,
                // new entries are appended to whatever the list already holds.
                if (Directory.Exists(studyCreatorConfigLocation))
                {
                    System.IO.DirectoryInfo dirInfo = new System.IO.DirectoryInfo(studyCreatorConfigLocation);

                    //User can have pre-defined custom GC, LC, and MSD data analysis templates, 
                    //search each folder under \Configuration\Study_Creator\ to look for template configure XML files.
                    System.IO.DirectoryInfo[] studycreators = dirInfo.GetDirectories();
                    foreach (System.IO.DirectoryInfo dirStudyCreator in studycreators)
                    {
                        string systemFolder = string.Empty;
                        // Each creator folder must contain a subfolder named after the installed
                        // UI language, e.g. ENU for an en-US install, or that creator is skipped.
                        systemFolder = System.IO.Path.Combine(dirStudyCreator.FullName, GetLocaleDirectory());
                        if (Directory.Exists(systemFolder))
                        {
                            System.IO.DirectoryInfo dirStudyCreatorSystemInfo = new System.IO.DirectoryInfo(systemFolder);
                            // Every file in the locale folder is loaded as XML whatever its
                            // extension; a file that is not well-formed makes Load throw, and the
                            // whole scan fails through the rethrow below.
                            System.IO.FileInfo[] filesInSystem = dirStudyCreatorSystemInfo.GetFiles();
                            foreach (System.IO.FileInfo fileStudyCreatorXML in filesInSystem)
                            {
                                string studyCreatorXMLFile = (fileStudyCreatorXML).FullName;

                                //Load the xml and read the mappings
                                XmlDocument studyCreatorConfig = null;
                                XmlNodeList studyCreatorNodeList = null;

                                studyCreatorConfig = new XmlDocument();
                                studyCreatorConfig.Load(studyCreatorXMLFile);
                                // The leading // matches StudyCreatorConfiguration anywhere in the
                                // document, and one file may list several StudyCreator entries.
                                studyCreatorNodeList = studyCreatorConfig.SelectNodes("//StudyCreatorConfiguration/StudyCreators/StudyCreator");
                                foreach (XmlNode studyCreatorNode in studyCreatorNodeList)
                                {
                                    XmlAttribute enabledAttribute = studyCreatorNode.Attributes["Enabled"];
                                    // Only the exact value "No" disables an entry; a missing
                                    // attribute, "no" or "false" leaves it enabled.
                                    if (enabledAttribute != null && enabledAttribute.Value == "No")
                                    {
                                        //skip disabled study creator
                                        continue;
                                    }
                                    StudyCreatorInfo studyCreatorInfo = new StudyCreatorInfo();

                                    // Name, DisplayName, AssemblyName, ProgID, InputParameter and
                                    // HelpText must all be present, since SelectSingleNode returns
                                    // null for a missing element and reading InnerText then
                                    // throws.
                                    studyCreatorInfo.m_StudyCreatorID = studyCreatorNode.SelectSingleNode("Name").InnerText;
                                    studyCreatorInfo.m_StudyCreatorName = studyCreatorNode.SelectSingleNode("DisplayName").InnerText;
                                    studyCreatorInfo.m_StudyCreatorAssemblyName = studyCreatorNode.SelectSingleNode("AssemblyName").InnerText;
                                    studyCreatorInfo.m_StudyCreatorProgID = studyCreatorNode.SelectSingleNode("ProgID").InnerText;
                                    studyCreatorInfo.m_StudyCreatorInputParameter = studyCreatorNode.SelectSingleNode("InputParameter").InnerText;
                                    studyCreatorInfo.m_StudyCreatorHelpText = studyCreatorNode.SelectSingleNode("HelpText").InnerText;
                                    // The stored folder is the creator's top folder, not its
                                    // locale subfolder, and it is later passed to the creator's
                                    // Initialize.
                                    studyCreatorInfo.m_StudyCreatorFolder = dirStudyCreator.FullName;

                                    if (studyCreatorList == null)
                                    {
                                        studyCreatorList = new StudyCreatorInfo[1];
                                    }
                                    else
                                    {
                                        // The array grows by exactly one per entry, e.g. three
                                        // entries give lengths 1, 2 and 3, with a copy at each
                                        // resize.
                                        System.Array.Resize<StudyCreatorInfo>(ref studyCreatorList, studyCreatorList.Length + 1);

                                    }
                                    // The new entry always takes the last slot, so the list keeps
                                    // folder, file and XML order.
                                    studyCreatorList[studyCreatorList.Length - 1] = studyCreatorInfo;
                                }
                                studyCreatorConfig = null; //release xml
                            }
                        }
                    }
                }
                else
                {
                    studyCreatorList = null;
                }
            }
            catch (Exception exception)
            {
                TraceMe.TracePrint(2, "StudySubmitterProcess::GetAvailableStudyCreators", "Error: " + exception.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(2, "StudySubmitterProcess::GetAvailableStudyCreators");
            }
        }
        /// <summary>
        /// Method to get the current locale name
        /// </summary>
        private string GetLocaleDirectory()
        {
            try
            {
                TraceMe.Entry(3, "StudySubmitterProcess::GetLocaleDirectory");
                string locale = "enu";
                // InstalledUICulture is the language of the operating system install, not the
                // current user's UI language, so a user who changed display language still gets
                // the install language folder.
                System.Globalization.CultureInfo cultureInfo = System.Globalization.CultureInfo.InstalledUICulture;
                locale = cultureInfo.ThreeLetterWindowsLanguageName;
                return locale;
            }
            catch (Exception exception)
            {
                TraceMe.TracePrint(3, "StudySubmitterProcess::GetLocaleDirectory", "Error: " + exception.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "StudySubmitterProcess::GetLocaleDirectory");
            }
        }
        #endregion

        private string m_DisplayMode = string.Empty;
        public string DisplayMode
        {
            get { return m_DisplayMode; }
            set { m_DisplayMode = value; }
        }

        /// <summary>
        /// Filled by Init from the COM utility and read only by GetAvailableStudyCreators.
        /// </summary>
        private string m_CustomerHome = string.Empty;

        private string m_StudyPath = string.Empty;
        public string StudyPath
        {
            get { return m_StudyPath; }
            set { m_StudyPath = value; }
        }
        /// <summary>
        /// Returns false after showing a message when no creator is configured, and true when
        /// StartProcess can go on; any exception is traced and rethrown with its message appended
        /// to a localized prefix.
        /// </summary>
        public bool Initialize(ref AgtCompliance objCompliace)
        {
            try
            {
                TraceMe.Entry(1, "StudySubmitterProcess::Initialize");
                m_AgtComplianceObj = objCompliace;

                //Init call
                this.Init();

                //Initialize..
                m_bLaunchStudyCreatorDirectly = false;
                // Passed by ref so the scan can create, grow or null out the field directly.
                GetAvailableStudyCreators(ref m_arrStudyCreators);

                int studyCreatorCount = 0;
                if (m_arrStudyCreators != null)
                {
                    studyCreatorCount = m_arrStudyCreators.Length;
                }
                // A count of 0 covers both a missing folder and a folder with no enabled entries.
                if (studyCreatorCount == 0 || (studyCreatorCount == 1 && m_arrStudyCreators[0] == null))
                {
                    MessageBox.Show(Properties.Resources.IDS_NO_STUDY_CREATOR_INSTALLED, Properties.Resources.IDS_STUDYMGR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
                else if (studyCreatorCount == 1 && m_arrStudyCreators[0] != null)
                {
                    // E.g. one enabled entry across all files and folders means the creator opens
                    // with no selection step.
                    m_bLaunchStudyCreatorDirectly = true;
                }
                else
                {
                    // With two or more entries the selector receives the whole array and is shown
                    // modally later in StartProcess.
                    m_frmStudyCreatorSelector = new StudyCreatorSelector();
                    m_frmStudyCreatorSelector.SetStudyCreatorsInfo(m_arrStudyCreators);
                }
                return true;
            }
            catch (Exception exception)
            {
                TraceMe.TracePrint(1, "StudySubmitterProcess::Initialize", "Error: " + exception.Message);
                throw new Exception(Properties.Resources.IDS_STR_STUDYPROC_INIT_FAILED + exception.Message);
            }
            finally
            {
                TraceMe.Exit(1, "StudySubmitterProcess::Initialize");
            }
        }

        /// <summary>
        /// Start the process to launch StudySubmitter.
        /// 1. Create the selected study creator.
        /// 2. Start it and register the resulting study.
        /// </summary>
        public void StartProcess()
        {
            // True only when the creator came from a COM ProgID; only then is it released with
            // ReleaseComObject at the end.
            bool bLate = false;
            string studyCreatorID = string.Empty;
            string studyCreatorName = string.Empty;
            string assemblyName = string.Empty;
            string ProgID = string.Empty;
            string strInputParameter = string.Empty;
            string strStudyCreatorFolder = string.Empty;
            string outputStudyPath = string.Empty;

            try
            {
                TraceMe.Entry(1, "StudySubmitterProcess::StartProcess");

                AgtStudySystemIDLInterfacesLib.IAgtStudyCreator pStudyCreator = null;
                if (m_bLaunchStudyCreatorDirectly)
                {
                    assemblyName = m_arrStudyCreators[0].m_StudyCreatorAssemblyName;
                    ProgID = m_arrStudyCreators[0].m_StudyCreatorProgID;
                    strInputParameter =  m_arrStudyCreators[0].m_StudyCreatorInputParameter;
                    studyCreatorID =  m_arrStudyCreators[0].m_StudyCreatorID;
                    studyCreatorName =  m_arrStudyCreators[0].m_StudyCreatorName;
                    strStudyCreatorFolder = m_arrStudyCreators[0].m_StudyCreatorFolder;


                    // A non-empty AssemblyName means the ProgID value is read as a full .NET type
                    // name inside that assembly; an empty one means ProgID is a registered COM
                    // ProgID.
                    if (!string.IsNullOrEmpty(assemblyName))
                    {
                        Assembly assembly = Assembly.Load(assemblyName);
                        Type type = assembly.GetType(ProgID);
                        // The as cast yields null when the type does not implement
                        // IAgtStudyCreator, and the Initialize call below then throws, surfacing
                        // as the generic submitter error.
                        pStudyCreator = System.Activator.CreateInstance(type) as AgtStudySystemIDLInterfacesLib.IAgtStudyCreator;
                        bLate = false;
                    }
                    else
                    {
                        Type type = System.Type.GetTypeFromProgID(ProgID);
                        pStudyCreator = System.Activator.CreateInstance(type) as AgtStudySystemIDLInterfacesLib.IAgtStudyCreator;
                        bLate = true;
                    }

                }
                else
                {
                    // Blocks until the user closes the selector; OK and StudyCreator report the
                    // choice.
                    m_frmStudyCreatorSelector.ShowDialog();
                    if (m_frmStudyCreatorSelector.OK)
                    {
                        if (!string.IsNullOrEmpty(m_frmStudyCreatorSelector.StudyCreator))
                        {
                            foreach (StudyCreatorInfo studyCreatorInfo in m_arrStudyCreators)
                            {
                                // The selection is matched on display name, not ID, so if two
                                // creators share a display name the first one in the array is
                                // used.
                                if (m_frmStudyCreatorSelector.StudyCreator.Equals(studyCreatorInfo.m_StudyCreatorName))
                                {
                                    assemblyName = studyCreatorInfo.m_StudyCreatorAssemblyName;
                                    ProgID = studyCreatorInfo.m_StudyCreatorProgID;
                                    strInputParameter = studyCreatorInfo.m_StudyCreatorInputParameter;
                                    studyCreatorID = studyCreatorInfo.m_StudyCreatorID;
                                    studyCreatorName = studyCreatorInfo.m_StudyCreatorName;
                                    strStudyCreatorFolder = studyCreatorInfo.m_StudyCreatorFolder;
                                    break;
                                }
                            }
                            if (!string.IsNullOrEmpty(assemblyName))
                            {
                                Assembly assembly = System.Reflection.Assembly.Load(assemblyName);
                                Type type = assembly.GetType(ProgID);
                                pStudyCreator = System.Activator.CreateInstance(type) as AgtStudySystemIDLInterfacesLib.IAgtStudyCreator;
                                bLate = false;
                            }
                            else
                            {
                                Type type = System.Type.GetTypeFromProgID(ProgID);
                                pStudyCreator = System.Activator.CreateInstance(type) as AgtStudySystemIDLInterfacesLib.IAgtStudyCreator;
                                bLate = true;
                            }
                        }
                    }
                    else //if user cancels out of selection, don't do anything
                    {
                        // Null marks a cancel: neither the launch branch nor the invalid-creator
                        // message below runs, so nothing happens.
                        studyCreatorID = null;
                    }
                }
                // Three cases: a non-empty ID launches; an empty ID, e.g. an OK with no selection,
                // shows the invalid message; a null ID from a cancel does nothing.
                if (!string.IsNullOrEmpty(studyCreatorID))
                {
                    // Initialize is called before compliance objects are set and before Start,
                    // giving the creator its ID, display name and folder.
                    pStudyCreator.Initialize(studyCreatorID, studyCreatorName , strStudyCreatorFolder);

                    AgtPicComplianceSupportIfcLib.IAgtPicComplianceSupport qualifySample = pStudyCreator as AgtPicComplianceSupportIfcLib.IAgtPicComplianceSupport;
                    if (qualifySample != null)
                    {
                        //qualify this object for AuditTrail etc.
                        IAgtCompliance compliance = null;
                        IAgtSecurity security = null;
                        // The compliance source given to Initialize provides both objects; they
                        // are boxed as object because SetComplianceObjects takes them by ref.
                        m_AgtComplianceObj.GetComplianceObjects(out compliance, out security);
                        object objComp = compliance;
                        object objSecure = security;
                        qualifySample.SetComplianceObjects(ref objComp, ref objSecure);

                    }

                    // Start runs the creator with the configured input parameter and fills
                    // outputStudyPath; only an OK result leads to registration.
                    AgtStudySystemIDLInterfacesLib.StudyCreatorDlgResult dlgResult = pStudyCreator.Start(strInputParameter, ref outputStudyPath);
                    if (dlgResult == AgtStudySystemIDLInterfacesLib.StudyCreatorDlgResult.StudyCreatorDlgResult_OK)
                    {
                        //Add the newly created study path (from StudyCreator) to the study engine
                        IAgtStudyEng objTelriVio = null;
                        AgtVoyEngLauncherLib.IAgtVoyEngLauncher pLauncher = new AgtVoyEngLauncherLib.AgtVoyEngLauncherClass();
                        object objStudyEng = null;
                        // The engine is looked up by the name "StudyEng"; if none is returned, the
                        // study is not added and no error is shown.
                        pLauncher.GetEngine("StudyEng", ref objStudyEng);
                        if (objStudyEng != null)
                        {
                            objTelriVio = objStudyEng as IAgtStudyEng;
                            objTelriVio.AddStudy(outputStudyPath);
                        }
                        // The launcher and engine COM references are released as soon as the study
                        // is added rather than waiting for the garbage collector.
                        if (pLauncher != null && System.Runtime.InteropServices.Marshal.IsComObject(pLauncher))
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(pLauncher);
                            pLauncher = null;
                        }
                        if (objTelriVio != null && System.Runtime.InteropServices.Marshal.IsComObject(objTelriVio))
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(objTelriVio);
                            objTelriVio = null;
                        }
                    }
                }
                else if (string.Equals(studyCreatorID, string.Empty))
                {
                    MessageBox.Show(Properties.Resources.IDS_STUDYCREATER_NOTVALID, Properties.Resources.IDS_STUDYMGR_TITLE);
                }

                //Release study creator instances
                if (pStudyCreator != null)
                {
                    // Creators built from an assembly are managed objects, and ReleaseComObject
                    // throws ArgumentException for an object that is not a COM object, so only
                    // ProgID-created creators are released.
                    if (bLate)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(pStudyCreator);
                    }
                    pStudyCreator = null;
                }
            }
            catch (Exception exception)
            {
                TraceMe.TracePrint(1, "StudySubmitterProcess::StartProcess", "Error: " + exception.Message);
                // The original message reaches only the trace, and only when tracing is on; the
                // caller receives only the localized error text.
                throw new Exception(Properties.Resources.IDS_ERR_STUDY_SUBMITTER);
            }
            finally
            {
                TraceMe.Exit(1, "StudySubmitterProcess::StartProcess");
            }
        }
    }//End of class
}//End of namespace
