/*
 * Hosts a modal wizard that builds a study from pages named in an XML configuration. Initialize
 * records the creator identity and works out the F1 help path. Start reads the configuration,
 * stamps StudyType and StudyCreatorPath into the shared StudyInfo XML, creates every page by
 * reflection, hides them all and shows the first, then blocks in ShowDialog. Back, Next and Finish
 * move m_CurrentWizardIndex over the parallel arrays m_StudyWizardPages and m_WizardPages, calling
 * the page interface and skipping pages configured as not visible. Finish runs Output on all pages
 * and saves the study with its operations reordered. Cancel, or stepping back to the first page,
 * deletes the partly created study folder.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Xml;
using System.Globalization;
using System.IO;
using AgtStudySystemIDLInterfacesLib;

using Agilent.MassSpectrometry.LCMSAcquisition;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtStudySystemWizardDefinitions;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtStudyInfoRW;

using Agilent.MSAcquisition.MelviVan.Properties;
using AgtPicComplianceSupportIfcLib;
using AGTPICSYSSERVICESLib;
using System.Runtime.InteropServices;
using AgtVoyTrace = Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;





namespace Agilent.MSAcquisition.MelviVan
{
    public partial class StudyWizard : Form, IAgtStudyCreator, IAgtPicComplianceSupport
    {
        /// <summary>
        /// Creator ID from Initialize; Start writes it into StudyInfo as the StudyType field.
        /// </summary>
        private string m_StudyCreatroID;
        private string m_StudyCreatorName;
        /// <summary>
        /// Creator folder from Initialize. It is the root under which LoadWizardPageConfiguration
        /// looks for the locale subfolder and configuration file, and Start also writes it into
        /// StudyInfo.
        /// </summary>
        private string m_StudyCreatorPath;
        /// <summary>
        /// Taken from Start's input parameter string and resolved relative to the creator folder's
        /// locale subfolder.
        /// </summary>
        private string m_WizardConfigFileName;
        /// <summary>
        /// Set only in UpdateStudyAndSave to StudyPath combined with StudyName. Start hands it back
        /// through bstrStudyPath after the dialog closes, so it is still null when Finish never got
        /// that far.
        /// </summary>
        private string m_StudyPath;
        private UserControl control;

        /// <summary>
        /// Filled in Initialize and substituted for the [CustomerHome] and [InstallHome] tokens in
        /// the configured help path. If Initialize has not run they are empty, and the tokens are
        /// replaced with nothing.
        /// </summary>
        private string m_CustomerHome = string.Empty;
        private string m_InstallHome = string.Empty;

        /// <summary>
        /// Page controls indexed exactly like m_StudyWizardPages. Start fills the array and
        /// StudyWizard_Load adds it to pnlControls.
        /// </summary>
        private UserControl[] m_WizardPages;
        private string m_StudyWizardDlgTitle = string.Empty;
        /// <summary>
        /// Help path from the configuration's optional HelpFile element after token substitution.
        /// Every page receives it through SetHelpFile, and it stays empty when the element is
        /// absent.
        /// </summary>
        private string m_StudyWizardHelpFilePath = string.Empty;

        /// <summary>
        /// Scratch reference that most methods reassign to whichever page they are working on. Use
        /// m_CurrentWizardIndex, not this field, to find the page on display.
        /// </summary>
        private IAgtStudyWizardPage m_pStudyWizardPage;
        /// <summary>
        /// Created in Start and passed by ref to each page's Initialize, so the form and all pages
        /// read and write the same StudyInfo XML.
        /// </summary>
        private IAgtStudyDataAccessor m_pStudyDataAccessor;

        /// <summary>
        /// One descriptor per WizardPage element, in document order.
        /// </summary>
        private StudyWizardPageInfo[] m_StudyWizardPages;
        /// <summary>
        /// Operation names from the configuration, in order. UpdateStudyAndSave uses this order to
        /// rebuild the study's operation list. It stays null when the configuration lists none.
        /// </summary>
        private string[] m_StudyOperations;
        /// <summary>
        /// Start and end are set to the bounds of the page array, for example 0 and 3 for four
        /// pages. Current is the page on display. All three are -1 until Start runs.
        /// </summary>
        private int m_StartWizardIndex = -1;
        private int m_EndWizardIndex = -1;
        private int m_CurrentWizardIndex = -1;
        /// <summary>
        /// Set once Next has written a page and advanced. Cancel deletes the partial study folder
        /// only when this is set.
        /// </summary>
        private bool m_bDirtyStudy;
        /// <summary>
        /// Only a completed Finish sets OK, so any other way of closing the dialog reports Cancel.
        /// </summary>
        private StudyCreatorDlgResult m_StudyWizardResult = StudyCreatorDlgResult.StudyCreatorDlgResult_Cancel;

        /// <summary>
        /// Text substituted for the [configuration] token in page assembly paths.
        /// </summary>
        private string configMode = "release";
        /// <summary>
        /// The form's own F1 help file, built in Initialize as InstallHome\help\&lt;culture
        /// name&gt;\acq.chm. It is separate from the help path given to pages.
        /// </summary>
        private string m_HelpFilePath = string.Empty;
        /// <summary>
        /// Both objects are set through SetComplianceObjects. Start forwards them to pages only
        /// when both are non-null.
        /// </summary>
        private object m_Compliance;
        private object m_Security;


        /// <summary>
        /// Builds only the designer controls. All wizard state is filled later by Initialize and
        /// then Start.
        /// </summary>
        public StudyWizard()
        {
            
            AgtVoyTrace.TraceMe.TR_SET_MODULE("StudyWizard");
            AgtVoyTrace.TraceMe.Entry((int)LogFilter.FLTR_L1, "StudyWizard::StudyWizard");

            try
            {
                InitializeComponent();
            }
            catch (System.Exception e)
            {
                // Like the other methods, it logs the failure and rethrows the original exception,
                // and the finally block writes the exit trace on both paths.
                AgtVoyTrace.TraceMe.TracePrint((int)LogFilter.FLTR_L1, "StudyWizard::StudyWizard", "Error: " + e.Message);
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit((int)LogFilter.FLTR_L1, "StudyWizard::StudyWizard");
            }
        }

        /// <summary>
        /// Must run before Start, because LoadWizardPageConfiguration builds its file path from
        /// m_StudyCreatorPath and the help paths use the two home folders read here.
        /// </summary>
        void AgtStudySystemIDLInterfacesLib.IAgtStudyCreator.Initialize(string bstrStudyCreatorID, string bstrStudyCreatorName, string bstrStudyCreatorFolderPath)
        {
            AgtVoyTrace.TraceMe.Entry((int)LogFilter.FLTR_L1, "StudyWizard::Initialize");

            try
            {
                // A utility object is created only to read the two home folders. It is released at
                // once below with ReleaseComObject, so its COM reference is not held until garbage
                // collection.
                AGTPICSYSSERVICESLib.IUtility m_Utility = new AGTPICSYSSERVICESLib.UtilityClass();

                m_CustomerHome = m_Utility.GetPicardCustomerHome();
                m_InstallHome = m_Utility.GetPicardHome();

                // Example: InstallHome C:\App and installed UI culture en-US give
                // C:\App\help\en-US\acq.chm. This uses the culture Name, not the three-letter name
                // that GetLocaleDirectory uses.
                m_HelpFilePath = System.IO.Path.Combine(m_InstallHome,@"help\");

                string localeDir = "enu";
                localeDir = System.Globalization.CultureInfo.InstalledUICulture.Name;
                m_HelpFilePath = System.IO.Path.Combine(m_HelpFilePath, localeDir);

                m_HelpFilePath = System.IO.Path.Combine(m_HelpFilePath, "acq.chm");

                // ReleaseComObject applies only to a runtime-callable wrapper, hence the
                // IsComObject check.
                if (m_Utility != null && Marshal.IsComObject(m_Utility))
                {
                    Marshal.ReleaseComObject(m_Utility);
                    m_Utility = null;
                }

                m_StudyCreatroID = bstrStudyCreatorID;
                m_StudyCreatorName = bstrStudyCreatorName;
                m_StudyCreatorPath = bstrStudyCreatorFolderPath;

                // The creator name and the resource title are joined with a single space
                // character. For example, name Demo and title Study Wizard give Demo Study Wizard.
                m_StudyWizardDlgTitle = bstrStudyCreatorName + ' ' + Resource.STUDY_WIZARD_TITLE;
                this.Text = m_StudyWizardDlgTitle;
            }
            catch (System.Exception e)
            {
                AgtVoyTrace.TraceMe.TracePrint((int)LogFilter.FLTR_L1, "StudyWizard::Initialize", "Error: " + e.Message);
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit((int)LogFilter.FLTR_L1, "StudyWizard::Initialize");
            }
        }

        /// <summary>
        /// Loads the configuration, prepares StudyInfo, builds and initializes every page, shows
        /// the first one and then runs the modal dialog. It returns only after Finish or Cancel
        /// closes the form. Any setup failure is logged and rethrown to the caller before the
        /// dialog ever appears.
        /// </summary>
        StudyCreatorDlgResult AgtStudySystemIDLInterfacesLib.IAgtStudyCreator.Start(String bstrInputParameterString,
                                                                        ref String bstrStudyPath)
        {
            string strErrMessage = string.Empty;
            bool retVal = true;

            AgtVoyTrace.TraceMe.Entry((int)LogFilter.FLTR_L1, "StudyWizard::Start");

            try
            {
                m_WizardConfigFileName = bstrInputParameterString;

                // Must come before the page array is sized. It sets m_StudyWizardPages and the
                // start and end indices, and throws when the file is missing or lists no pages.
                LoadWizardPageConfiguration();

                // StudyType and StudyCreatorPath are written back into StudyInfo before any page
                // is initialized, so pages see them in the shared accessor from the start.
                m_pStudyDataAccessor = new AgtStudyDataAccessor();

                string strXML = string.Empty;

                m_pStudyDataAccessor.Get("StudyInfo", ref strXML);

                IAgtStudyInfoRW pStudyInfoRW = new AgtStudyInfoRW();
                pStudyInfoRW.LoadStudyXML(strXML);
                pStudyInfoRW.SetStudyInfoField("StudyType", m_StudyCreatroID);
                pStudyInfoRW.SetStudyInfoField("StudyCreatorPath", m_StudyCreatorPath);

                pStudyInfoRW.GetStudyXML(out strXML);

                m_pStudyDataAccessor.Set("StudyInfo", strXML);
                pStudyInfoRW = null;

                // Length is end minus start plus one, which equals the page count, for example 3 -
                // 0 + 1 = 4 for four pages.
                m_WizardPages = new UserControl[m_EndWizardIndex - m_StartWizardIndex + 1];

                for (int i = m_StudyWizardPages.GetLowerBound(0); i <= m_StudyWizardPages.GetUpperBound(0); i++)
                {
                    // CreateInstanceFrom loads the class by type name from the assembly file path
                    // resolved by UpdateAssemblyName, and Unwrap yields the object. The page must
                    // be both a UserControl and an IAgtStudyWizardPage. Otherwise the 'as' gives
                    // null, the next member access throws, and Start aborts.
                    object wizardPage = Activator.CreateInstanceFrom(m_StudyWizardPages[i].m_WizardPageAssemlbyName,
                        m_StudyWizardPages[i].m_WizardPageClassName).Unwrap();

                    control = wizardPage as UserControl;
                    // Fill makes every page cover the whole pnlControls area once Load adds it.
                    // The pages are stacked, and which one the user sees depends on their Show and
                    // Hide calls.
                    control.Dock = DockStyle.Fill;

                    m_pStudyWizardPage = wizardPage as IAgtStudyWizardPage;
                    IAgtPicComplianceSupport pCompliance;

                    // Compliance objects reach a page only when both have been set beforehand and
                    // the page implements the compliance interface.
                    if (m_Compliance != null && m_Security != null)
                    {
                        pCompliance = wizardPage as IAgtPicComplianceSupport;
                        if (pCompliance != null)
                        {
                            pCompliance.SetComplianceObjects(ref m_Compliance, ref m_Security);
                        }
                    }

                    // Each page gets the shared accessor first, then the help file. Settings go
                    // only to pages that implement IAgtStudyWizardPageSettings, and they may be
                    // unset when the configuration has no Settings text.
                    m_pStudyWizardPage.Initialize(ref m_pStudyDataAccessor);
                    m_pStudyWizardPage.SetHelpFile(m_StudyWizardHelpFilePath);

                    IAgtStudyWizardPageSettings pStudyWizardPageSettings = m_pStudyWizardPage as IAgtStudyWizardPageSettings;

                    if (pStudyWizardPageSettings != null)
                    {
                        pStudyWizardPageSettings.Settings = m_StudyWizardPages[i].m_Settings;
                    }

                    // Every page is hidden as it is created. A page that reports failure aborts
                    // Start with its message.
                    retVal = m_pStudyWizardPage.Hide(out strErrMessage);

                    if (!retVal)
                    {
                        throw new Exception(strErrMessage);
                    }

                    m_WizardPages[i] = control;
                }

                // Only the start page is shown, and its title is copied into the header label.
                m_pStudyWizardPage = m_WizardPages[m_StartWizardIndex] as IAgtStudyWizardPage;
                retVal = m_pStudyWizardPage.Show(out strErrMessage);

                if (!retVal)
                {
                    throw new Exception(strErrMessage);
                }

                lblWizardTitle.Text = m_StudyWizardPages[m_StartWizardIndex].m_WizardPageTitle;
                m_CurrentWizardIndex = m_StartWizardIndex;

                // With a single page, start and end are both 0, so Next is disabled and Finish
                // enabled from the outset.
                if (m_CurrentWizardIndex == m_EndWizardIndex)
                {
                    btnNext.Enabled = false;
                    btnFinish.Enabled = true;
                }
                else
                {
                    btnNext.Enabled = true;
                    btnFinish.Enabled = false;
                }

                // At this point current equals start, so Back ends up disabled.
                if (m_CurrentWizardIndex > m_StartWizardIndex)
                {
                    btnBack.Enabled = true;
                }
                else
                {
                    btnBack.Enabled = false;
                }

                // ShowDialog blocks until a handler closes the form. Then m_StudyPath, which is
                // null unless Finish saved, goes back to the caller.
                bstrStudyPath = string.Empty;

                this.ShowDialog();

                bstrStudyPath = m_StudyPath;

                return m_StudyWizardResult;
            }
            catch (System.Exception e)
            {
                AgtVoyTrace.TraceMe.TracePrint((int)LogFilter.FLTR_L1, "StudyWizard::Start", "Error: " + e.Message);
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit((int)LogFilter.FLTR_L1, "StudyWizard::Start");
            }
        }

        /// <summary>
        /// Switches the token value to debug. It affects only assembly paths resolved after the
        /// call, so it would have to run before LoadWizardPageConfiguration.
        /// </summary>
        private bool UpdateConfigMode()
        {
            AgtVoyTrace.TraceMe.Entry((int)LogFilter.FLTR_L2, "StudyWizard::UpdateConfigMode");

            try
            {
                configMode = "debug";
                return true;                
            }
            catch (System.Exception e)
            {
                AgtVoyTrace.TraceMe.TracePrint((int)LogFilter.FLTR_L2, "StudyWizard::UpdateConfigMode", "Error: " + e.Message);
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit((int)LogFilter.FLTR_L2, "StudyWizard::UpdateConfigMode");
            }
        }

        /// <summary>
        /// Expands a configured assembly path that may begin with a bracketed registry key.
        /// Example: [HKEY_LOCAL_MACHINE\Software\Foo]\bin\[configuration]\Page.dll first becomes
        /// ...\bin\release\Page.dll. The text up to the last ']' is
        /// [HKEY_LOCAL_MACHINE\Software\Foo], and trimming it gives the key Software\Foo. Its Home
        /// value, say C:\App, then yields C:\App\bin\release\Page.dll.
        /// </summary>
        private string UpdateAssemblyName(string rawAssemblyName)
        {
            AgtVoyTrace.TraceMe.Entry((int)LogFilter.FLTR_L3, "StudyWizard::UpdateAssemblyName");

            try 
            {
                string strbstrData = rawAssemblyName;
                if (strbstrData.Contains("[configuration]"))
                {
                    // The token is replaced before the last ']' is searched for, so a
                    // [configuration] token after the key does not move the end of the key part.
                    strbstrData = strbstrData.Replace("[configuration]", configMode);
                }

                string strRetVal = strbstrData.Substring(0, strbstrData.LastIndexOf(']') + 1);
                string strRegKey = strRetVal;
                // The hive name is dropped because the key is opened under Registry.LocalMachine.
                if (strRegKey.Contains("HKEY_LOCAL_MACHINE"))
                {
                    strRegKey = strRegKey.Replace("HKEY_LOCAL_MACHINE", "");
                }
                
                // Strips any run of leading '[', ']' and '\' characters left after the hive name
                // is removed.
                while (strRegKey.StartsWith("[") || strRegKey.StartsWith("]") || strRegKey.StartsWith("\\"))
                {
                    strRegKey = strRegKey.Remove(0, 1);
                }
                
                if (strRegKey.EndsWith("]"))
                {
                    strRegKey = strRegKey.Remove(strRegKey.Length - 1, 1);
                }

                // When the key or its Home value is missing, the open returns null or GetValue
                // returns null, and the next call throws. The exception is logged and rethrown,
                // and configuration loading stops.
                RegistryKey oKey = Registry.LocalMachine.OpenSubKey(strRegKey);
                string strkeyVal = oKey.GetValue("Home").ToString();
                // Every occurrence of the bracketed key text is replaced with the Home folder.
                strbstrData = strbstrData.Replace(strRetVal, strkeyVal);

                return strbstrData;
            }

            catch (System.Exception e) {
                AgtVoyTrace.TraceMe.TracePrint((int)LogFilter.FLTR_L3, "StudyWizard::UpdateAssemblyName", "Error: " + e.Message);
                throw;
            }
            finally {
                AgtVoyTrace.TraceMe.Exit((int)LogFilter.FLTR_L3, "StudyWizard::UpdateAssemblyName");
            }
        }

        /// <summary>
        /// Resolves path tokens in the configured help path. Example:
        /// [InstallHome]\help\[locale]\x.chm, with InstallHome C:\App and culture en-US, becomes
        /// C:\App\help\en-US\x.chm. Text without tokens is returned unchanged.
        /// </summary>
        private string UpdateHelpFilePath(string rawHelpFilePath)
        {
            AgtVoyTrace.TraceMe.Entry((int)LogFilter.FLTR_L3, "StudyWizard::UpdateHelpFilePath");

            try
            {
                string strbstrData = string.Empty;

                strbstrData = rawHelpFilePath;


                if (strbstrData.Contains("[CustomerHome]"))
                {
                    strbstrData = strbstrData.Replace("[CustomerHome]", m_CustomerHome);
                }

                if (strbstrData.Contains("[InstallHome]"))
                {
                    strbstrData = strbstrData.Replace("[InstallHome]", m_InstallHome);
                }

                // [locale] takes the culture Name, for example en-US, matching the F1 help path
                // built in Initialize.
                if (strbstrData.Contains("[locale]"))
                {
                    string localeDir = "enu";
                    CultureInfo ci = System.Globalization.CultureInfo.InstalledUICulture;
                    localeDir = ci.Name;
                    strbstrData = strbstrData.Replace("[locale]", localeDir);
                }
                return strbstrData;
            }
            catch (System.Exception e)
            {
                AgtVoyTrace.TraceMe.TracePrint((int)LogFilter.FLTR_L3, "StudyWizard::UpdateHelpFilePath", "Error: " + e.Message);
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit((int)LogFilter.FLTR_L3, "StudyWizard::UpdateHelpFilePath");
            }
        }

        /// <summary>
        /// Reads the wizard configuration into m_StudyOperations, m_StudyWizardHelpFilePath,
        /// m_StudyWizardPages and the start and end indices. Start depends on all of these being
        /// set before it builds the pages.
        /// </summary>
        private void LoadWizardPageConfiguration()
        {
            AgtVoyTrace.TraceMe.Entry((int)LogFilter.FLTR_L2, "StudyWizard::LoadWizardPageConfiguration");

            try
            {
                // Example: creator folder C:\Creators\A, installed UI culture en-US and file
                // Wizard.xml give C:\Creators\A\ENU\Wizard.xml.
                string fileName = System.IO.Path.Combine(m_StudyCreatorPath, GetLocaleDirectory());
                fileName = System.IO.Path.Combine(fileName, m_WizardConfigFileName);

                if (!System.IO.File.Exists(fileName))
                {
                    throw new Exception(Resource.IDS_ERR_WIZARD_CONFIG_NOT_FOUND);
                }

                XmlDocument xmldoc = new XmlDocument();
                // With no resolver, external resources such as DTDs and external entities are not
                // fetched while loading.
                xmldoc.XmlResolver = null;
                xmldoc.Load(fileName);

                XmlNodeList nodeList = xmldoc.SelectNodes("//StudyWizardConfiguration/StudyOperations/StudyOperation");

                // When no StudyOperation elements exist, m_StudyOperations keeps its earlier
                // value, which is null on the first load.
                if (nodeList.Count > 0)
                {
                    m_StudyOperations = new string[nodeList.Count];
                    int i = 0;
                    foreach (XmlNode node in nodeList)
                    {
                        m_StudyOperations[i] = node.InnerText;
                        i++;
                    }
                }

                XmlNode helpFileNode = null;
                helpFileNode = xmldoc.SelectSingleNode("//StudyWizardConfiguration/HelpFile");

                if (helpFileNode != null)
                {
                    m_StudyWizardHelpFilePath = helpFileNode.InnerText;
                    m_StudyWizardHelpFilePath = UpdateHelpFilePath(m_StudyWizardHelpFilePath);
                }

                XmlNodeList nodeListWizardPages = null;

                nodeListWizardPages = xmldoc.SelectNodes("//StudyWizardConfiguration/WizardConfiguration/WizardPages/WizardPage");

                // At least one WizardPage is required, because Start shows the page at the start
                // index unconditionally.
                if (nodeListWizardPages.Count == 0)
                {
                    throw new Exception(Resource.IDS_ERR_NO_WIZARDPAGE_SPECIFIED);
                }

                m_StudyWizardPages = new StudyWizardPageInfo[nodeListWizardPages.Count];

                int index = 0;
                bool visible = true;
                string assemblyName = string.Empty;
                
                // Name, Title, ClassName and AssemblyName are required children. A missing one
                // makes SelectSingleNode return null and InnerText throw.
                foreach (XmlNode node in nodeListWizardPages)
                {
                    visible = true;
                    assemblyName = string.Empty;

                    assemblyName = node.SelectSingleNode("AssemblyName").InnerText;
                    assemblyName = UpdateAssemblyName(assemblyName);

                    if (node.Attributes.Count > 0)
                    {
                        XmlAttribute attribVisible = node.Attributes["Visible"];
                        if (attribVisible != null)
                        {
                            // Visible defaults to true. Boolean.Parse accepts True or false in any
                            // case, with surrounding whitespace, and throws on text such as 1 or
                            // yes.
                            visible = Boolean.Parse(attribVisible.Value);
                        }
                    }

                    StudyWizardPageInfo studyWizardPageInfo = new StudyWizardPageInfo();
          
                    studyWizardPageInfo.m_WizardPageName = node.SelectSingleNode("Name").InnerText;
                    studyWizardPageInfo.m_WizardPageTitle = node.SelectSingleNode("Title").InnerText;
                    studyWizardPageInfo.m_WizardPageClassName = node.SelectSingleNode("ClassName").InnerText;

                    XmlNode xmlSettings = node.SelectSingleNode("Settings");

                    // Settings are stored only when the element exists and has text. Otherwise the
                    // descriptor's field is left unset.
                    if (xmlSettings != null && string.IsNullOrEmpty(xmlSettings.InnerText) == false)
                    {
                        studyWizardPageInfo.m_Settings = xmlSettings.InnerText;
                    }

                    studyWizardPageInfo.m_WizardPageAssemlbyName = assemblyName;
                    studyWizardPageInfo.m_Visible = visible;

                    m_StudyWizardPages[index] = studyWizardPageInfo;
                    index++;
                }

                // The lower bound is 0 and the upper bound is the count minus one, for example 0
                // and 3 for four pages.
                m_StartWizardIndex = m_StudyWizardPages.GetLowerBound(0);
                m_EndWizardIndex = m_StudyWizardPages.GetUpperBound(0);
            }
            catch (System.Exception e)
            {
                AgtVoyTrace.TraceMe.TracePrint((int)LogFilter.FLTR_L2, "StudyWizard::LoadWizardPageConfiguration", "Error: " + e.Message);
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit((int)LogFilter.FLTR_L2, "StudyWizard::LoadWizardPageConfiguration");
            }
        }

        /// <summary>
        /// Steps back one page. The previous page is shown before the current one is hidden, and if
        /// Show fails the index is restored and the current page stays up. Reaching the first page
        /// deletes the partial study folder. Errors are logged and shown in a message box only when
        /// the message is non-empty, so a page returning an empty message fails silently.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            string strErrMessage = string.Empty;
            bool retVal = true;

            AgtVoyTrace.TraceMe.Entry((int)LogFilter.FLTR_L1, "StudyWizard::btnBack_Click");

            try
            {
                if (m_CurrentWizardIndex > m_StartWizardIndex)
                {
                    IAgtStudyWizardPage pCurrStudyWizardPage = m_WizardPages[m_CurrentWizardIndex] as IAgtStudyWizardPage;

                    m_CurrentWizardIndex--;
                    m_pStudyWizardPage = m_WizardPages[m_CurrentWizardIndex] as IAgtStudyWizardPage;

                    // The title changes only after Show succeeds, so a failure leaves the header
                    // matching the page still on display.
                    retVal = m_pStudyWizardPage.Show(out strErrMessage);

                    if (!retVal)
                    {
                        m_CurrentWizardIndex++;
                        throw new Exception(strErrMessage);
                    }

                    lblWizardTitle.Text = m_StudyWizardPages[m_CurrentWizardIndex].m_WizardPageTitle;

                    retVal = pCurrStudyWizardPage.Hide(out strErrMessage);

                    if (!retVal)
                    {
                        throw new Exception(strErrMessage);
                    }

                    pCurrStudyWizardPage = null;

                    if (m_CurrentWizardIndex == m_EndWizardIndex)
                    {
                        btnNext.Enabled = false;
                        btnFinish.Enabled = true;
                    }
                    else
                    {
                        btnNext.Enabled = true;
                        btnFinish.Enabled = false;
                    }

                    if (m_CurrentWizardIndex > m_StartWizardIndex)
                    {
                        btnBack.Enabled = true;
                    }
                    else
                    {
                        btnBack.Enabled = false;
                    }

                    // A page configured as not visible is passed over by stepping back again
                    // recursively. The check stops at the start index, so a hidden first page is
                    // still shown. Example: pages 0 and 2 visible, 1 hidden. Back from 2 shows 1,
                    // then recurses to show 0.
                    if (!m_StudyWizardPages[m_CurrentWizardIndex].m_Visible && m_CurrentWizardIndex > m_StartWizardIndex)
                    {
                        this.btnBack_Click(sender, e);
                    }

                    // Runs after a recursive step has returned too. When the inner call already
                    // deleted the folder, this second call finds no directory and does nothing.
                    if (m_CurrentWizardIndex == m_StartWizardIndex)
                    {
                        CleanPartialStudy();
                    }
                }
            }
            catch (System.Exception ex)
            {
                AgtVoyTrace.TraceMe.TracePrint((int)LogFilter.FLTR_L1, "StudyWizard::btnBack_Click", "Error: " + ex.Message);
                if (!string.IsNullOrEmpty(ex.Message))
                {
                    MessageBox.Show(ex.Message, m_StudyWizardDlgTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit((int)LogFilter.FLTR_L1, "StudyWizard::btnBack_Click");
            }
        }

        /// <summary>
        /// Validates and writes the current page, advances the index and marks the study dirty. It
        /// then reads data into the next page, shows it and hides the previous one, and sets the
        /// buttons for the new position. A page configured as not visible is passed through at
        /// once: Next recurses, or Finish runs when it is the last page. Example: pages 0 and 2
        /// visible, 1 hidden. Next on 0 writes 0, shows 1, then recurses to write 1 and show 2.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            string strErrMessage = string.Empty;
            bool retVal = true;

            AgtVoyTrace.TraceMe.Entry((int)LogFilter.FLTR_L1, "StudyWizard::btnNext_Click");

            try
            {
                m_pStudyWizardPage = m_WizardPages[m_CurrentWizardIndex] as IAgtStudyWizardPage;
                IAgtStudyWizardPage pCurrStudyWizardPage = m_pStudyWizardPage;

                retVal = m_pStudyWizardPage.Validate(out strErrMessage);

                if (!retVal)
                {
                    throw new Exception(strErrMessage);
                }

                retVal = m_pStudyWizardPage.WriteData(out strErrMessage);

                if (!retVal)
                {
                    // When the failing page was reached by automatic skipping, the wizard steps
                    // back through btnBack_Click before reporting the error.
                    if (!m_StudyWizardPages[m_CurrentWizardIndex].m_Visible)
                    {
                        this.btnBack_Click(sender, e);
                    }
                    throw new Exception(strErrMessage);
                }

                m_CurrentWizardIndex++;

                // Set only after a page has written successfully, so Cancel deletes a folder only
                // once some page data has been written.
                m_bDirtyStudy = true;

                m_pStudyWizardPage = m_WizardPages[m_CurrentWizardIndex] as IAgtStudyWizardPage;
                retVal = m_pStudyWizardPage.ReadData(out strErrMessage);

                if (!retVal)
                {
                    // The index goes back to the page that just wrote. If that page is itself a
                    // skipped one, the wizard also steps back to an earlier page.
                    m_CurrentWizardIndex--;

                    if (!m_StudyWizardPages[m_CurrentWizardIndex].m_Visible)
                    {
                        this.btnBack_Click(sender, e);
                    }
                    throw new Exception(strErrMessage);
                }

                retVal = m_pStudyWizardPage.Show(out strErrMessage);

                if (!retVal)
                {
                    // Here only the index is restored. The previous page was never hidden, so it
                    // is still the one on display.
                    m_CurrentWizardIndex--;
                    throw new Exception(strErrMessage);
                }

                lblWizardTitle.Text = m_StudyWizardPages[m_CurrentWizardIndex].m_WizardPageTitle;

                // The previous page is hidden only after the new page is shown, so the panel is
                // never left without a visible page.
                retVal = pCurrStudyWizardPage.Hide(out strErrMessage);

                if (!retVal)
                {
                    throw new Exception(strErrMessage);
                }

                pCurrStudyWizardPage = null;

                if (m_CurrentWizardIndex == m_EndWizardIndex)
                {
                    btnNext.Enabled = false;
                    btnFinish.Enabled = true;
                }
                else
                {
                    btnNext.Enabled = true;
                    btnFinish.Enabled = false;
                }

                if (m_CurrentWizardIndex > m_StartWizardIndex)
                {
                    btnBack.Enabled = true;
                }
                else
                {
                    btnBack.Enabled = false;
                }

                // Recursion keeps going across consecutive pages configured as not visible, and
                // ends in Finish when the last page is one of them.
                if (!m_StudyWizardPages[m_CurrentWizardIndex].m_Visible)
                {
                    if (m_CurrentWizardIndex == m_EndWizardIndex)
                    {
                        btnFinish_Click(sender, e);
                    }
                    else
                    {
                        btnNext_Click(sender, e);
                    }
                }
            }
            catch (System.Exception ex)
            {
                AgtVoyTrace.TraceMe.TracePrint((int)LogFilter.FLTR_L1, "StudyWizard::btnNext_Click", "Error: " + ex.Message);
                if (!string.IsNullOrEmpty(ex.Message))
                {
                    MessageBox.Show(ex.Message, m_StudyWizardDlgTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit((int)LogFilter.FLTR_L1, "StudyWizard::btnNext_Click");
            }
        }

        /// <summary>
        /// Validates and writes the current page, then validates every page in order. The first
        /// page that fails is brought to the front and its message reported. After that, Output
        /// runs on every page, the study is saved, the pages are released and the form closes. Any
        /// failure keeps the dialog open with the result still Cancel.
        /// </summary>
        private void btnFinish_Click(object sender, EventArgs e)
        {
            string strErrMessage = string.Empty;
            bool retVal = true;

            AgtVoyTrace.TraceMe.Entry((int)LogFilter.FLTR_L1, "StudyWizard::btnFinish_Click");

            try
            {
                m_pStudyWizardPage = m_WizardPages[m_CurrentWizardIndex] as IAgtStudyWizardPage;

                retVal = m_pStudyWizardPage.Validate(out strErrMessage);

                if (!retVal)
                {
                    throw new Exception(strErrMessage);
                }

                retVal = m_pStudyWizardPage.WriteData(out strErrMessage);

                if (!retVal)
                {
                    throw new Exception(strErrMessage);
                }

                // Validation covers all pages, including ones the user never reached. The Show and
                // Hide results used for navigation here are ignored, because the original
                // validation message is what gets reported.
                for (int i = m_StartWizardIndex; i <= m_EndWizardIndex; i++)
                {
                    m_pStudyWizardPage = m_WizardPages[i] as IAgtStudyWizardPage;
                    retVal = m_pStudyWizardPage.Validate(out strErrMessage);
                    if (!retVal)
                    {
                        IAgtStudyWizardPage pCurrStudyWizardPage = null;
                        string errMessage = string.Empty;
                        pCurrStudyWizardPage = m_WizardPages[m_CurrentWizardIndex] as IAgtStudyWizardPage;
                        pCurrStudyWizardPage.Hide(out errMessage);
                        pCurrStudyWizardPage = null;
                        m_CurrentWizardIndex = i;
                        pCurrStudyWizardPage = m_WizardPages[m_CurrentWizardIndex] as IAgtStudyWizardPage;
                        pCurrStudyWizardPage.Show(out errMessage);
                        pCurrStudyWizardPage = null;
                        lblWizardTitle.Text = m_StudyWizardPages[m_CurrentWizardIndex].m_WizardPageTitle;

                        if (m_CurrentWizardIndex == m_EndWizardIndex)
                        {
                            btnNext.Enabled = false;
                            btnFinish.Enabled = true;
                        }
                        else
                        {
                            btnNext.Enabled = true;
                            btnFinish.Enabled = false;
                        }

                        if (m_CurrentWizardIndex > m_StartWizardIndex)
                        {
                            btnBack.Enabled = true;
                        }
                        else
                        {
                            btnBack.Enabled = false;
                        }

                        throw new Exception(strErrMessage);
                    }
                }

                // Output runs only after every page has validated, in page order. The first page
                // that fails stops the loop and its message is shown.
                for (int i = m_StartWizardIndex; i <= m_EndWizardIndex; i++)
                {
                    m_pStudyWizardPage = m_WizardPages[i] as IAgtStudyWizardPage;
                    retVal = m_pStudyWizardPage.Output(out strErrMessage);
                    if (!retVal)
                    {
                        throw new Exception(strErrMessage);
                    }
                }

                // Saving happens after all pages have produced their output into the shared
                // StudyInfo.
                UpdateStudyAndSave();

                m_StudyWizardResult = StudyCreatorDlgResult.StudyCreatorDlgResult_OK;
                // Repeatedly takes the control at index 0, calls Release on it and removes it
                // until the panel is empty. Each control in the panel must implement
                // IAgtStudyWizardPage.
                if (pnlControls.Controls.Count > 0)
                {
                    do
            	    {
                        m_pStudyWizardPage = pnlControls.Controls[0] as IAgtStudyWizardPage;
                        m_pStudyWizardPage.Release();
                        pnlControls.Controls.RemoveAt(0);

                        m_pStudyWizardPage = null;
                    }
                    while (pnlControls.Controls.Count > 0);
                }

                this.Close();
            }
            catch (System.Exception ex)
            {
                AgtVoyTrace.TraceMe.TracePrint((int)LogFilter.FLTR_L1, "StudyWizard::btnFinish_Click", "Error: " + ex.Message);
                if (!string.IsNullOrEmpty(ex.Message))
                {
                    MessageBox.Show(ex.Message, m_StudyWizardDlgTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit((int)LogFilter.FLTR_L1, "StudyWizard::btnFinish_Click");
            }
        }

        /// <summary>
        /// Wired to the Cancel button, which is also the form's CancelButton, so Esc triggers it.
        /// The button's DialogResult of Cancel also ends the modal dialog. Errors are only logged,
        /// with no message box, unlike the other handlers.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            AgtVoyTrace.TraceMe.Entry((int)LogFilter.FLTR_L1, "StudyWizard::btnCancel_Click");

            try
            {
                // The partial study folder is deleted only when Next has written data at least
                // once.
                if (m_bDirtyStudy)
                {
                    CleanPartialStudy();
                }

                if (pnlControls.Controls.Count > 0)
                {
                    do
                    {
                        m_pStudyWizardPage = pnlControls.Controls[0] as IAgtStudyWizardPage;
                        m_pStudyWizardPage.Release();
                        pnlControls.Controls.RemoveAt(0);

                        m_pStudyWizardPage = null;
                    }
                    while (pnlControls.Controls.Count > 0);
                }

                m_StudyWizardResult = StudyCreatorDlgResult.StudyCreatorDlgResult_Cancel;
                this.Close();
            }
            catch (System.Exception ex)
            {
                AgtVoyTrace.TraceMe.TracePrint((int)LogFilter.FLTR_L1, "StudyWizard::btnCancel_Click", "Error: " + ex.Message);
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit((int)LogFilter.FLTR_L1, "StudyWizard::btnCancel_Click");
            }
        }

        /// <summary>
        /// Reads StudyPath and StudyName from the shared StudyInfo and deletes that folder tree if
        /// it exists. Example: D:\Studies and S1 give D:\Studies\S1. When the pages have not yet
        /// written these fields, the combined path usually does not exist and nothing is deleted.
        /// </summary>
        private void CleanPartialStudy()
        {
            AgtVoyTrace.TraceMe.Entry((int)LogFilter.FLTR_L2, "StudyWizard::CleanPartialStudy");

            try
            {
                string strStudyInfo = string.Empty;
                string studyPath = string.Empty;
                string studyName = string.Empty;

                m_pStudyDataAccessor.Get("StudyInfo", ref strStudyInfo);

                IAgtStudyInfoRW pStudyInfoRW = new AgtStudyInfoRW();
                pStudyInfoRW.LoadStudyXML(strStudyInfo);
                pStudyInfoRW.GetStudyInfoField("StudyPath", out studyPath);
                pStudyInfoRW.GetStudyInfoField("StudyName", out studyName);

                studyPath = System.IO.Path.Combine(studyPath, studyName);

                if (System.IO.Directory.Exists(studyPath))
                {
                    DirectoryInfo di = new DirectoryInfo(studyPath);
                    DeleteDirectory(di);
                }

                pStudyInfoRW = null;
            }
            catch (System.Exception e)
            {
                AgtVoyTrace.TraceMe.TracePrint((int)LogFilter.FLTR_L2, "StudyWizard::CleanPartialStudy", "Error: " + e.Message);
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit((int)LogFilter.FLTR_L2, "StudyWizard::CleanPartialStudy");
            }
        }

        /// <summary>
        /// Deletes depth first. Each entry's attributes are set to Normal before its children are
        /// removed and it is deleted itself, so read-only files and folders do not block deletion.
        /// </summary>
        private void DeleteDirectory(System.IO.FileSystemInfo fileSystemObject)
        {
            try
            {
                fileSystemObject.Attributes = System.IO.FileAttributes.Normal;
                DirectoryInfo di = fileSystemObject as System.IO.DirectoryInfo;
                if (di != null)
                {
                    foreach (System.IO.FileSystemInfo fsi in di.GetFileSystemInfos())
                    {
                        this.DeleteDirectory(fsi);
                    }
                }
                fileSystemObject.Delete();
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the installed UI culture's three-letter Windows language name, for example ENU
        /// for en-US or DEU for de-DE. Only the configuration file path uses this form.
        /// </summary>
        private string GetLocaleDirectory()
        {
            AgtVoyTrace.TraceMe.Entry((int)LogFilter.FLTR_L3, "StudyWizard::GetLocaleDirectory");

            try
            {
                string localeDir = "enu";
                CultureInfo ci = System.Globalization.CultureInfo.InstalledUICulture;
                localeDir = ci.ThreeLetterWindowsLanguageName;

                return localeDir;
            }
            catch (System.Exception e)
            {
                AgtVoyTrace.TraceMe.TracePrint((int)LogFilter.FLTR_L3, "StudyWizard::GetLocaleDirectory", "Error: " + e.Message);
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit((int)LogFilter.FLTR_L3, "StudyWizard::GetLocaleDirectory");
            }
        }

        /// <summary>
        /// Rebuilds the study's operation list in the order given by the configuration, then saves
        /// the study and creates a checksum when compliance is on. Example: StudyInfo holds B, A, C
        /// and the configuration lists A, B, so the saved order is A, B and C is dropped. When the
        /// configuration listed no operations, the study is saved with no operations at all.
        /// </summary>
        private void UpdateStudyAndSave()
        {
            AgtVoyTrace.TraceMe.Entry((int)LogFilter.FLTR_L2, "StudyWizard::UpdateStudyAndSave");

            try
            {
                string strStudyInfo = string.Empty;
                string strStudyPath = string.Empty;
                string strStudyName = string.Empty;
                string strData = string.Empty;

                double dVal = 0.0;

                m_pStudyDataAccessor.Get("StudyInfo", ref strStudyInfo);

                IAgtStudyInfoRW pStudyInfoRW = new AgtStudyInfoRW();
                pStudyInfoRW.LoadStudyXML(strStudyInfo);
                pStudyInfoRW.GetStudyInfoField("StudyPath", out strStudyPath);
                pStudyInfoRW.GetStudyInfoField("StudyName", out strStudyName);

                XmlDocument oDoc = new XmlDocument();
                oDoc.XmlResolver = null;
                oDoc.LoadXml(strStudyInfo);

                XmlNodeList nodeList = oDoc.SelectNodes("//StudyInfo/StudyOperations/StudyOperation");

                string[] studyOperations = null;
                string[] acqInputFiles = null;
                double[] estimatedRunTimes = null;
                double[] timeOuts = null;
                bool[] addOperation = null;

                if (nodeList.Count > 0)
                {
                    studyOperations = new string[nodeList.Count];
                    acqInputFiles = new string[nodeList.Count];
                    estimatedRunTimes = new double[nodeList.Count];
                    timeOuts = new double[nodeList.Count];
                    addOperation = new bool[nodeList.Count];

                    int i = 0;
                    // Name, InputFile, EstimatedRunTime and Timeout are required children. A
                    // number that fails to parse with the current culture leaves 0.0 in that slot.
                    foreach (XmlNode node in nodeList)
                    {
                        studyOperations[i] = node.SelectSingleNode("Name").InnerText;
                        acqInputFiles[i] = node.SelectSingleNode("InputFile").InnerText;

                        strData = node.SelectSingleNode("EstimatedRunTime").InnerText;
                        if (double.TryParse(strData, out dVal))
                        {
                            estimatedRunTimes[i] = dVal;
                        }

                        strData = node.SelectSingleNode("Timeout").InnerText;
                        if (double.TryParse(strData, out dVal))
                        {
                            timeOuts[i] = dVal;
                        }


                        addOperation[i] = false;


                        i++;
                    }

                    // RemoveAll clears the StudyOperations element's children and attributes. The
                    // reader is then reloaded from the trimmed XML so AddStudyOperation starts
                    // from an empty list.
                    oDoc.SelectSingleNode("//StudyInfo/StudyOperations").RemoveAll();
                    pStudyInfoRW.LoadStudyXML(oDoc.InnerXml);

                    if (m_StudyOperations != null && m_StudyOperations.Length > 0)
                    {
                        foreach (string studyOperation in m_StudyOperations)
                        {
                            // The addOperation flags stop any stored entry being added twice. If
                            // the configuration repeats a name, the second pass adds nothing. If
                            // StudyInfo holds two entries with the same name, both are added at
                            // the first match.
                            for (int k = studyOperations.GetLowerBound(0); k <= studyOperations.GetUpperBound(0); k++)
                            {
                                if (studyOperation.Equals(studyOperations[k]) && !addOperation[k])
                                {
                                    pStudyInfoRW.AddStudyOperation(studyOperations[k], acqInputFiles[k], estimatedRunTimes[k],timeOuts[k]);
                                    addOperation[k] = true;
                                }
                            }
                        }
                    }
                }

                // The folder passed to SaveStudy is the same one that Start returns to the caller.
                m_StudyPath = System.IO.Path.Combine(strStudyPath, strStudyName);
                pStudyInfoRW.SaveStudy(m_StudyPath);

                {
                    // The checksum is created only when the utility reports compliance as on, and
                    // only after the study has been saved.
                    IUtility utility = new UtilityClass();
                    if (utility.IsComplianceOn())
                    {
                        pStudyInfoRW.CreateStudyChecksum();
                    }
                }
                

            }
            catch (System.Exception e)
            {
                AgtVoyTrace.TraceMe.TracePrint((int)LogFilter.FLTR_L2, "StudyWizard::UpdateStudyAndSave", "Error: " + e.Message);
                throw e;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit((int)LogFilter.FLTR_L2, "StudyWizard::UpdateStudyAndSave");
            }
        }

        /// <summary>
        /// Runs when ShowDialog first displays the form, so Start must already have filled
        /// m_WizardPages. Each page ends up at the child index equal to its page index, which puts
        /// page 0 at the front of the z-order.
        /// </summary>
        private void StudyWizard_Load(object sender, EventArgs e)
        {
            AgtVoyTrace.TraceMe.Entry((int)LogFilter.FLTR_L1, "StudyWizard::StudyWizard_Load");

            try
            {
                int index = 0;
                foreach (UserControl control in m_WizardPages)
                {
                    pnlControls.Controls.Add(control);
                    pnlControls.Controls.SetChildIndex(control, index);
                    index++;
                }
            }
            catch (System.Exception ex)
            {
                AgtVoyTrace.TraceMe.TracePrint((int)LogFilter.FLTR_L1, "StudyWizard::StudyWizard_Load", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit((int)LogFilter.FLTR_L1, "StudyWizard::StudyWizard_Load");
            }
        }

        /// <summary>
        /// Intercepts F1 at form level, before any page control sees it, and opens the form's help
        /// file at a fixed numeric topic ID. When that file is missing, a message box is shown
        /// instead. Both cases return true to mark the key handled. Other keys, and any exception,
        /// fall through to the base handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            AgtVoyTrace.TraceMe.Entry((int)LogFilter.FLTR_L1, "StudyWizard::ProcessCmdKey");
            try
            {
                if (keyData == Keys.F1)
                {
                    string strID = string.Empty;

                    if (!File.Exists(m_HelpFilePath))
                    {
                        MessageBox.Show(Resource.IDS_ERR_HELP_NOT_INSTALLED, this.Name);
                        return (true);
                    }

                    // The topic ID is passed to Help.ShowHelp as text.
                    strID = 57095L.ToString();
                    Help.ShowHelp(this, m_HelpFilePath, HelpNavigator.TopicId, strID);

                    return (true);
                }
            }
            catch (System.Exception ex)
            {
                AgtVoyTrace.TraceMe.TracePrint((int)LogFilter.FLTR_L1, "StudyWizard::ProcessCmdKey", "Error: " + ex.Message);
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit((int)LogFilter.FLTR_L1, "StudyWizard::ProcessCmdKey");
            }

            return base.ProcessCmdKey(ref msg, keyData); ;

        }
        public void LaunchAuditTrailViewer(string bstrObjectPath)
        {
            return;
        }

        /// <summary>
        /// Stores the two objects without checking them. Call it before Start, because pages
        /// receive them only when Start creates them, and only when both are non-null.
        /// </summary>
        public void SetComplianceObjects(ref Object pCompliance, ref Object pSecurity)
        {
            AgtVoyTrace.TraceMe.Entry((int)LogFilter.FLTR_L1, "StudyWizard::SetComplianceObjects");

            try
            {
                m_Compliance = pCompliance;
                m_Security = pSecurity;
            }
            catch (System.Exception e)
            {
                AgtVoyTrace.TraceMe.TracePrint((int)LogFilter.FLTR_L1, "StudyWizard::SetComplianceObjects", "Error: " + e.Message);
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit((int)LogFilter.FLTR_L1, "StudyWizard::SetComplianceObjects");
            }
        }
    }
}
