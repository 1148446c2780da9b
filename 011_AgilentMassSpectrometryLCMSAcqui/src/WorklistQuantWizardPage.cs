using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Agilent.MSAcquisition.Compliance;
using Agilent.MassSpectrometry.CommonControls.TallalorFolderSelectionDialog;
using ITallalorFileSelectionDialog = Agilent.MassSpectrometry.CommonControls.TallalorFolderSelectionDialog.IBrilaVia;
using Agilent.MassSpectrometry.LCMSAcquisition.SampleRunTimeEstimator;
using Agilent.MSAcquisition.SampleInfoRW;
using ITallalorStudyInfoRW = Agilent.MassSpectrometry.LCMSAcquisition.AgtStudyInfoRW.IAgtStudyInfoRW;
using TallalorStudyInfoRW = Agilent.MassSpectrometry.LCMSAcquisition.AgtStudyInfoRW.AgtStudyInfoRW;
using ITallalorStudyWizardPage = Agilent.MassSpectrometry.LCMSAcquisition.AgtStudySystemWizardDefinitions.IAgtStudyWizardPage;
using ITallalorStudyDataAccessor = Agilent.MassSpectrometry.LCMSAcquisition.AgtStudySystemWizardDefinitions.IAgtStudyDataAccessor;
using Agilent.MassSpectrometry.LCMSAcquisition.ObdeVex;
using Agilent.MassSpectrometry.LCMSAcquisition.DrabeNia;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using ITallalorPicComplianceSupport = AgtPicComplianceSupportIfcLib.IAgtPicComplianceSupport;
using Microsoft.Win32;
using Excel = Microsoft.Office.Interop.Excel;

namespace Agilent.MassSpectrometry.LCMSAcquisition.SolveRia
{
    /// <summary>
    /// Instance of this class implements the specific dialog box ("wizard page") for Section_x_x_x in this framework.
    /// </summary>
    public partial class WorklistQuantWizardPage : UserControl, ITallalorStudyWizardPage, ITallalorPicComplianceSupport
    {
        #region Win32 API
        #region Constants

        /// <summary>
        /// Read key from windows registry
        /// </summary>
        public const int KeyRead = 0x20019;

        /// <summary>
        /// Write key from windows registry
        /// </summary>
        public const int KeyWrite = 0x20006;

        /// <summary>
        /// Query value
        /// </summary>
        public const int KeyQueryValue = 0x0001;

        /// <summary>
        /// set value
        /// </summary>
        public const int KeySetValue = 0x0002;

        /// <summary>
        /// Key Wow64 64
        /// </summary>
        public const int KeyWaw64Key64 = 0x0100;

        /// <summary>
        /// Key Wow64 32
        /// </summary>
        public const int KeyWaw64Key32 = 0x0200;

        /// <summary>
        /// No defined value type.
        /// </summary>
        public const int RegNone = 0;                    // No defined value type.

        /// <summary>
        /// A null-terminated string.
        /// </summary>
        public const int RegSz = 1;                      // A null-terminated string.

        /// <summary>
        /// A null-terminated string that contains unexpanded references to environment variables
        /// (for example, "%PATH%").
        /// </summary>
        public const int RegExpandSz = 2;             // A null-terminated string that contains unexpanded references to environment variables (for example, "%PATH%").

        /// <summary>
        /// Binary format.
        /// </summary>
        public const int RegBinary = 3;                  // Binary format.

        /// <summary>
        /// A 32-bit number.
        /// </summary>
        public const int RegDWord = 4;                   // A 32-bit number.

        /// <summary>
        /// A 32-bit number in big-endian format.
        /// </summary>
        public const int RegDWordBigEndian = 5;       // A 32-bit number in big-endian format.

        /// <summary>
        /// A Unicode symbolic link.
        /// </summary>
        public const int RegLink = 6;                    // A Unicode symbolic link.

        /// <summary>
        /// A sequence of null-terminated strings, terminated by an empty string (\0).
        /// </summary>
        public const int RegMultiSz = 7;                 // A sequence of null-terminated strings, terminated by an empty string (\0).

        /// <summary>
        /// A resource list.
        /// </summary>
        public const int RegResourceList = 8;            // A resource list.

        /// <summary>
        /// A resource descriptor.
        /// </summary>
        public const int RegFullResourceDescriptor = 9;  // A resource descriptor.

        /// <summary>
        /// A resource requirements list.
        /// </summary>
        public const int RegResourceRequirementsList = 10;

        /// <summary>
        /// A 64-bit number.
        /// </summary>
        public const int RegQWord = 11;               // A 64-bit number.

        #endregion

        #region Predefined Registry Key Handles
        /// <summary>
        /// registry key for classes root <see cref="Microsoft.Win32.Registry.ClassesRoot"/>
        /// </summary>
        public static readonly IntPtr HkeyClassesRoot = new IntPtr(unchecked((int)0x80000000));

        /// <summary>
        /// registry key for current user <see cref="Microsoft.Win32.Registry.CurrentUser"/>
        /// </summary>
        public static readonly IntPtr HkeyCurrentUser = new IntPtr(unchecked((int)0x80000001));

        /// <summary>
        /// registry key for local machine <see cref="Microsoft.Win32.Registry.LocalMachine"/>
        /// </summary>
        public static readonly IntPtr HkeyLocalMachine = new IntPtr(unchecked((int)0x80000002));

        /// <summary>
        /// registry key for users <see cref="Microsoft.Win32.Registry.Users"/>
        /// </summary>
        public static readonly IntPtr HkeyUsers = new IntPtr(unchecked((int)0x80000003));

        /// <summary>
        /// registry key for performance data <see cref="Microsoft.Win32.Registry.PerformanceData"/>
        /// </summary>
        public static readonly IntPtr HkeyPerformanceData = new IntPtr(unchecked((int)0x80000004));

        /// <summary>
        /// registry key for current config <see cref="Microsoft.Win32.Registry.CurrentConfig"/>
        /// </summary>
        public static readonly IntPtr HkeyCurrentConfig = new IntPtr(unchecked((int)0x80000005));

        /// <summary>
        /// registry key for dynamic data <see cref="Microsoft.Win32.Registry.DynData"/>
        /// </summary>
        public static readonly IntPtr HkeyDynData = new IntPtr(unchecked((int)0x80000006));

        #endregion

        #region Win32 Extern Methods

        /// <summary>
        /// Win32 API to open registry. 
        /// </summary>
        /// <param name="hKey">Registry handle.</param>
        /// <param name="lpSubKey">Registry SubKey name.</param>
        /// <param name="ulOptions">Registry open options.</param>
        /// <param name="samDesired">User rights on the registry access.</param>
        /// <param name="phkResult">Output registry handle.</param>
        /// <returns>Returns 0 on success, otherwise an error code.</returns>
        [System.Runtime.InteropServices.DllImport("Advapi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode, EntryPoint = "RegOpenKeyExW")]
        private static extern int RegOpenKeyEx(IntPtr hKey, [System.Runtime.InteropServices.In] string lpSubKey, Int32 ulOptions, Int32 samDesired, out IntPtr phkResult);

        /// <summary>
        /// The RegQueryValueEx function retrieves the type and data for a specified value name 
        /// associated with an open registry key.
        /// </summary>
        /// <param name="hKey">Registry handle.</param>
        /// <param name="lpValueName">The value pair to query.</param>
        /// <param name="lpReserved">Set to 0. To retrieve the current value, pass <see cref="IntPtr.Zero"/></param>
        /// <param name="lpType">Output value type.</param>
        /// <param name="lpData">Output value data.</param>
        /// <param name="lpcbData">This parameter can be zero, if no data is being retrieved.</param>
        /// <returns>If successful, returns 0, otherwise an error code.</returns>
        [System.Runtime.InteropServices.DllImport("Advapi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode, EntryPoint = "RegQueryValueExW")]
        private static extern int RegQueryValueEx(IntPtr hKey, [System.Runtime.InteropServices.In] string lpValueName, IntPtr lpReserved, out Int32 lpType, [System.Runtime.InteropServices.Out] byte[] lpData, ref Int32 lpcbData);

        /// <summary>
        /// Win32 API to close registry.
        /// </summary>
        /// <param name="hKey">Registry handle.</param>
        /// <returns>Returns 0 on success, otherwise an error code.</returns>
        [System.Runtime.InteropServices.DllImport("advapi32.dll")]
        private static extern int RegCloseKey(IntPtr hKey);

        /// <summary>
        /// RegEnumValue is an extended version of the RegEnumKeyEx function that enumerates subkeys of the specified open registry key.
        /// </summary>
        /// <param name="hKey">Registry handle that identifies the key to enumerate.</param>
        /// <param name="dwIndex">The index of the value to be retrieved.</param>
        /// <param name="lpValueName">A pointer to a buffer that receives the name of the value as a null-terminated string.</param>
        /// <param name="lpcValueName">A pointer to a variable that specifies the size of the buffer pointed to by the lpValueName parameter, in characters.</param>
        /// <param name="lpReserved">This parameter is reserved and must be NULL.</param>
        /// <param name="lpType">A pointer to a variable that receives a code indicating the type of data stored in the specified value.</param>
        /// <param name="lpData">A pointer to a buffer that receives the data for the value entry. This parameter can be NULL if the data is not required.</param>
        /// <param name="lpcbData">A pointer to a variable that specifies the size of the buffer pointed to by the lpData parameter, in bytes. When the function returns, this variable contains the number of bytes stored in the buffer. This parameter can be NULL only if lpData is NULL.</param>
        /// <returns>Returns 0 on success, otherwise an error code.</returns>
        [System.Runtime.InteropServices.DllImport("advapi32.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Winapi, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private static extern int RegEnumValue(IntPtr hKey, int dwIndex, System.Text.StringBuilder lpValueName, ref int lpcValueName, IntPtr lpReserved, IntPtr lpType, IntPtr lpData, IntPtr lpcbData);

        #endregion
        #endregion
        private string m_HelpFilePath = String.Empty;

        private bool m_canSaveDirty;

        private Agilent.MSAcquisition.Compliance.ITallalorCompliance m_Compliance;
        private Agilent.MSAcquisition.Compliance.ITallalorSecurity m_Security;

        private Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.ITallalorVoyErrorProvider m_ErrorProvide;
        private ITallalorStudyDataAccessor m_StudyDataAccessor;

        string m_CustomerHome = String.Empty;

        string m_StudyType = string.Empty;
        string m_StudyCreatorPath = string.Empty;
        string m_StudyPath = string.Empty;
        string m_ScriptInfoPath = string.Empty;

        String m_UserName = string.Empty;
        String m_Password = string.Empty;

        /// <summary>
        /// Creates a new instance of <see cref="WorklistQuantWizardPage"/>.
        /// </summary>
        public WorklistQuantWizardPage()
        {
            string functionName = "WorklistQuantWizard.WorklistQuantWizardPage";

            TraceMe.Entry(Constants.THISCODE_BLOCK, functionName);
            try
            {
                InitializeComponent();
            }
            catch (System.Exception exc)
            {
                TraceMe.TraceException(Constants.THISCODE_BLOCK, functionName, exc.ToString());
            }
            finally
            {
                TraceMe.Exit(Constants.THISCODE_BLOCK, functionName);
            }
        }

        #region Private methods

        private void Init()
        {
            string functionName = "WorklistQuantWizard.Init";

            TraceMe.Entry(Constants.THISCODE_BLOCK, functionName);

            try
            {
                // get customer home
                Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.IPelriBex system = new Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex();
                m_CustomerHome = system.GetCustomerHome();

                // initialize the error provider
                m_ErrorProvide = new Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.SyvaTiaErrorProvider();

                String studyInfo = String.Empty;
                m_StudyDataAccessor.Get("StudyInfo", ref studyInfo);
                ITallalorStudyInfoRW studyInfoRw = new TallalorStudyInfoRW();
                studyInfoRw.LoadStudyXML(studyInfo);

                studyInfoRw.GetStudyInfoField("StudyCreatorPath", out m_StudyCreatorPath);
                studyInfoRw.GetStudyInfoField("StudyType", out m_StudyType);

                studyInfoRw = null;
            }
            catch (System.Exception exc)
            {
                TraceMe.TraceException(Constants.THISCODE_BLOCK, functionName, exc.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(Constants.THISCODE_BLOCK, functionName);
            }
        }

        /// <summary>
        /// Gets the Quantitative Analysis directory where the Analysis methods are saved
        /// </summary>
        private string GetQuantMethodInitDir()
        {
            //Get the current user's Quantitative Analysis methods folder
            string path = string.Empty;

            string functionName = "WorklistQuantWizardPage.GetQuantMethodInitDir";

            TraceMe.Entry(Constants.THISCODE_BLOCK_LEVEL_2, functionName);
            try
            {
                if (!string.IsNullOrEmpty(m_CustomerHome))
                {
                    // The default folder carries a trailing backslash, so Path.Combine treats it
                    // as a directory when it is joined later.
                    path = Path.Combine(m_CustomerHome, @"methods\");
                }

                //Get the path from text box if it is valid.
                if (!String.IsNullOrEmpty(this.txtMethodPath.Text))
                {
                    // A method path that does not exist leaves the default in place rather than
                    // opening the browser on a missing folder.
                    string curPath = System.IO.Path.GetDirectoryName(this.txtMethodPath.Text);
                    if (System.IO.Directory.Exists(curPath))
                    {
                        path = curPath;
                    }
                }
            }
            catch (System.Exception exc)
            {                
                TraceMe.TraceException(Constants.THISCODE_BLOCK, functionName, exc.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(Constants.THISCODE_BLOCK, functionName);
            }

            return path;
        }

        /// <summary>
        /// This function loads the appstore xml file contents and updates the application
        /// state.
        /// </summary>
        /// <returns>Return boolean result.</returns>
        private bool LoadSettings(string appstorefilename)
        {
            string functionName = "WorklistQuantWizardPage.LoadSettings";

            TraceMe.Entry(Constants.THISCODE_BLOCK_LEVEL_2, functionName);

            try
            {
                string methodFilePath = string.Empty;

                //open appstore xml and load the nodes.
                XmlDocument xmldoc = null;
                xmldoc = new XmlDocument();
                // External resolution is switched off, so loading the file never fetches DTDs or
                // entities.
                xmldoc.XmlResolver = null;
                try
                {
                    xmldoc.Load(appstorefilename);
                }
                catch (System.Xml.XmlException xmlExc)
                {
                    // A file that will not parse is deleted, with read-only cleared first, so the
                    // next start begins from defaults instead of failing again.
                    TraceMe.TraceException(Constants.THISCODE_BLOCK, functionName, xmlExc.ToString());

                    // Delete corrupt appstore file
                    if (System.IO.File.Exists(appstorefilename))
                    {
                        System.IO.File.SetAttributes(appstorefilename, FileAttributes.Normal);
                        System.IO.File.Delete(appstorefilename);
                    }

                    // returning without loading appstore
                    return false;
                }

                XmlNodeList xmlNodeList = xmldoc.SelectNodes("//Field");
                bool automationChecked = false;
                bool generateReportChecked = false;

                XmlNode nameXmlNode, valueXmlNode;
                bool bResult;
                foreach (XmlNode xmlItem in xmlNodeList)
                {
                    nameXmlNode = xmlItem.SelectSingleNode("Name");
                    valueXmlNode = xmlItem.SelectSingleNode("Value");

                    // A Field without a Name or Value child raises an exception here, which the
                    // outer catch turns into a false return.
                    switch (nameXmlNode.InnerText)
                    {
                        case "QuantAutomation":
                            // Values that do not parse as booleans leave the control unchanged and
                            // the matching flag false.
                            if(Boolean.TryParse(valueXmlNode.InnerText, out bResult))
                            {
                                this.chkQuantAutomation.Checked = bResult;
                                automationChecked = bResult;
                            }
                            break;

                        case "QuantMethodFilePath":
                            this.txtMethodPath.Text = valueXmlNode.InnerText;
                            methodFilePath = valueXmlNode.InnerText;                            
                            break;

                        // This case relies on QuantMethodFilePath appearing earlier in the
                        // document, as SaveAppFileSettings writes it; if the order is reversed,
                        // methodFilePath is still empty and the file name is cleared.
                        case "QuantMethodFileName":
                            // Check if we were able to locate the method file path
                            // Load the method file only if method path is not relative.
                            if ((!String.IsNullOrEmpty(methodFilePath)) &&
                                System.IO.Path.IsPathRooted(methodFilePath))
                            {
                                // cboMethodFile is a DropDownList, so setting Text selects the
                                // file only when it already appears in the list that
                                // txtMethodPath_TextChanged filled.
                                this.cboMethodFile.Text = valueXmlNode.InnerText;
                            }
                            else
                            {
                                this.cboMethodFile.Text = String.Empty;
                            }
                            
                            break;

                        case "GenerateQuantReport":
                            if (Boolean.TryParse(valueXmlNode.InnerText, out bResult)) 
                            {
                                this.chkGenerateReport.Checked = bResult;
                                generateReportChecked = bResult;
                            }
                            break;

                        case "QuantMethodTemplate":
                            this.txtTemplateFile.Text = valueXmlNode.InnerText;
                            break;

                        case "DefaultPrinter":
                            if (Boolean.TryParse(valueXmlNode.InnerText, out bResult)) 
                            {
                                this.chkDefaultPrinter.Checked = bResult;
                            }
                            break;

                        case "Publish":
                            if (Boolean.TryParse(valueXmlNode.InnerText, out bResult)) 
                            {
                                this.chkPublish.Checked = bResult;
                            }
                            break;

                        case "PublishType":
                            this.cboPublish.Text = valueXmlNode.InnerText;
                            break;
                    }
                }

                // Update UI states based on automation and generate report states
                ActivateQuantAutomationSection(automationChecked);
                ActivateGenerateReportSection(generateReportChecked);
                return true;
            }
            catch (Exception exc)
            {
                TraceMe.TraceException(Constants.THISCODE_BLOCK_LEVEL_2, functionName, exc.ToString());
                return false;
            }
            finally
            {
                TraceMe.Exit(Constants.THISCODE_BLOCK_LEVEL_2, functionName);
            }
        }

        private string GetAppFileName(bool isSavedFile)
        {
            string result = string.Empty;
            string fileName = string.Empty;

            string functionName = "WorklistQuantWizardPage.GetAppFileName";
            TraceMe.Entry(Constants.THISCODE_BLOCK_LEVEL_2, functionName);

            try
            {
                // Either the study creator path or the study type is enough to build a name; with
                // an empty creator path the appstore folder becomes relative to the current
                // directory.
                if (!string.IsNullOrEmpty(m_StudyCreatorPath) || !string.IsNullOrEmpty(m_StudyType))
                {
                    result = System.IO.Path.Combine(m_StudyCreatorPath, @"appstore\");

                    // The folder is created only when saving; a read passes true so that looking
                    // up settings never creates directories.
                    if (!isSavedFile && !System.IO.Directory.Exists(result))
                    {
                        System.IO.Directory.CreateDirectory(result);
                    }

                    // The file name combines the study type with the control's Name, for example
                    // WorklistOnly_WorklistQuantWizardPage.xml, so every study type keeps its own
                    // settings.
                    fileName = m_StudyType + "_" + this.Name;

                    fileName += ".xml";

                    result = System.IO.Path.Combine(result, fileName);
                }
            }
            catch (System.Exception exc)
            {
                TraceMe.TraceException(Constants.THISCODE_BLOCK_LEVEL_2, functionName, exc.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(Constants.THISCODE_BLOCK_LEVEL_2, functionName);
            }

            return result;
        }

        /// <summary>
        /// Gets the initial directory to start with when showing the template
        /// file browser dialog box.
        /// </summary>
        private string GetTemplateInitDir()
        {
            string path = string.Empty;

            string functionName = "WorklistQuantWizardPage.GetTemplateInitDir";

            TraceMe.Entry(Constants.THISCODE_BLOCK_LEVEL_2, functionName);
            try
            {
                if (!string.IsNullOrEmpty(m_CustomerHome))
                {
                    // This default applies when the template box is empty or its folder is gone.
                    path = Path.Combine(m_CustomerHome, (@"Report Templates\Quant\"));
                }
                
                // Get the path from textbox if it is valid.
                if (!String.IsNullOrEmpty(this.txtTemplateFile.Text))
                {
                    string curPath = System.IO.Path.GetDirectoryName(this.txtTemplateFile.Text);
                    if (System.IO.Directory.Exists(curPath))
                    {
                        path = curPath;
                    }
                }
            }
            catch (System.Exception exc)
            {                
                TraceMe.TraceException(Constants.THISCODE_BLOCK, functionName, exc.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(Constants.THISCODE_BLOCK, functionName);
            }

            return path;
        }

        /// <summary>
        /// Generated the quant command stream input parameter files
        /// </summary>
        private void GenerateQuantInputFiles()
        {
            string quantPath = string.Empty;

            string functionName = "WorklistQuantWizardPage.GenerateQuantInputFiles";
            TraceMe.Entry(Constants.THISCODE_BLOCK, functionName);

            try
            {
                try
                {
                    quantPath = GetQuantHome();

                    if (string.IsNullOrEmpty(quantPath))
                    {
                        // An empty Quant home means Quant is not installed in a usable place, so
                        // the operation cannot be added.
                        throw new InvalidOperationException(Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_ERR_QUANT_STUDYOP_ADD);
                    }
                }
                catch (System.Exception exc)
                {
                    TraceMe.TraceException(Constants.THISCODE_BLOCK, functionName, exc.ToString());
                    throw;
                }

                // This check repeats the one inside the inner try and stays in effect if that
                // block ever stops throwing.
                if (string.IsNullOrEmpty(quantPath))
                {
                    throw new InvalidOperationException(
                        Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_ERR_QUANT_STUDYOP_ADD);
                }

                // ScriptInfo.xml is always rebuilt from scratch under the study's system folder;
                // m_StudyPath must already have been set by Output before this runs.
                m_ScriptInfoPath = System.IO.Path.Combine(m_StudyPath, @"system");
                m_ScriptInfoPath = System.IO.Path.Combine(m_ScriptInfoPath, @"ScriptInfo.xml");

                string quantProgram = string.Empty;
                string reportProgram = string.Empty;
                string quantScript = string.Empty;
                bool generateQuantReportChecked = this.chkGenerateReport.Checked;
                bool quantAutomationChecked = this.chkQuantAutomation.Checked;

                // Both executables are resolved against the Quant home, so a missing Quant home
                // stops everything above before any file is touched.
                quantProgram = Path.Combine(quantPath, @"bin\QuantConsole.exe");
                reportProgram = Path.Combine(quantPath, @"bin\QuantReportGenerator.exe");

                // The old script info file is removed first, so a failure later in this method
                // leaves no stale file that still looks valid.
                if (System.IO.File.Exists(m_ScriptInfoPath))
                    System.IO.File.Delete(m_ScriptInfoPath);

                string studyFolder = m_StudyPath;
                string templatePath = string.Empty;

                // create an template file
                if (generateQuantReportChecked)
                {
                    // The template is copied into the study so the run uses a snapshot; later
                    // edits to the source template do not affect the run. The Template parameter
                    // below points at this copy.
                    string srcTemplateCopy = this.txtTemplateFile.Text;
                    string destTemplateCopy = System.IO.Path.Combine(studyFolder, @"system");
                    destTemplateCopy = System.IO.Path.Combine(destTemplateCopy, System.IO.Path.GetFileName(srcTemplateCopy));

                    // The existing copy is cleared of read-only and other attributes and deleted
                    // first, because File.Copy with overwrite fails on a read-only destination.
                    if (System.IO.File.Exists(destTemplateCopy))
                    {
                        System.IO.File.SetAttributes(destTemplateCopy, FileAttributes.Normal);
                        System.IO.File.Delete(destTemplateCopy);
                    }

                    System.IO.File.Copy(srcTemplateCopy, destTemplateCopy, true);
                    templatePath = destTemplateCopy;
                }

                string reportPath = studyFolder;

                // Remove ending slashes
                if (reportPath.EndsWith(@"\"))
                    reportPath = reportPath.Remove(reportPath.Length - 1, 1);

                // Get the study folder name as the quantitation file prefix
                int split = reportPath.LastIndexOf(@"\");
                string reportFilePrefix = reportPath.Substring(split + 1);

                // Construct the script info file
                System.Xml.XmlDocument scriptInfoDoc = new System.Xml.XmlDocument();
                scriptInfoDoc.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                                      "<QuantExecutionInfoList Version=\"1.0\"></QuantExecutionInfoList>");

                XmlNode rootNode = scriptInfoDoc.SelectSingleNode("//QuantExecutionInfoList");

                XmlNode folderNode = scriptInfoDoc.CreateElement("StudyFolder", "");
                folderNode.InnerText = studyFolder;
                rootNode.AppendChild(folderNode);

                // Operation message, can be leave empty
                XmlNode opMsgNode = scriptInfoDoc.CreateElement("OperationMessage", "");
                opMsgNode.InnerText = "Quant Operation";
                rootNode.AppendChild(opMsgNode);

                // Path.Combine returns the file name alone when the method path is empty, and
                // returns the file name itself when that name is rooted.
                string methodFile = System.IO.Path.Combine(this.txtMethodPath.Text, this.cboMethodFile.Text);

                // The quantitation entry is appended before the report entry, so the results exist
                // when the report generator reads them; the order of the QuantExecutionInfo
                // elements is the order in which they run.
                if (quantAutomationChecked)
                {
                    XmlNode quantIntNode = scriptInfoDoc.CreateElement("QuantExecutionInfo", "");

                    // Quant program
                    XmlNode quantProgramNode = scriptInfoDoc.CreateElement("QuantProgram", "");
                    quantProgramNode.InnerText = quantProgram;

                    // The entry node is attached to the root before it is filled; appending
                    // children afterwards still places them in the saved document.
                    rootNode.AppendChild(quantIntNode);
                    quantIntNode.AppendChild(quantProgramNode);

                    // Sub-Operation message, can be leave empty
                    XmlNode subOpMsgNode = scriptInfoDoc.CreateElement("SubOperationMessage", "");
                    subOpMsgNode.InnerText = "Generating Quant results";
                    quantIntNode.AppendChild(subOpMsgNode);

                    //Copy script to study\system folder
                    string srcScriptPath = string.Empty;
                    string destScript = string.Empty;
                    // Set script path       
                    string destScriptPath = System.IO.Path.Combine(m_StudyPath, @"system");
                    destScriptPath = System.IO.Path.Combine(destScriptPath, @"gen_quant_results.quant.script");
                    // The script has to exist in the study creator's scripts folder; if it does
                    // not, the operation is refused before anything is added to the study.
                    srcScriptPath = System.IO.Path.Combine(m_StudyCreatorPath, @"scripts\"+ "gen_quant_results.quant.script");
                    if (!System.IO.File.Exists(srcScriptPath))
                    {
                        throw new InvalidOperationException(
                        string.Format(Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_ERR_NO_QUANTSCRIPT_FILE,
                        srcScriptPath));
                    }
                    if (System.IO.File.Exists(destScriptPath))
                    {
                        System.IO.File.SetAttributes(destScriptPath, FileAttributes.Normal);
                        System.IO.File.Delete(destScriptPath);
                    }
                    System.IO.File.Copy(srcScriptPath, destScriptPath, true);
                    
                    destScript = destScriptPath;

                    // Add other parameters
                    XmlNode paramListNode = scriptInfoDoc.CreateElement("ParameterList", "");
                    XmlNode paramNode = scriptInfoDoc.CreateElement("Parameter", "");

                    XmlNode paramNameNode = scriptInfoDoc.CreateElement("Name", "");
                    paramNameNode.InnerText = "script";
                    XmlNode valueNode = scriptInfoDoc.CreateElement("Value", "");
                    valueNode.InnerText = destScript;

                    paramNode.AppendChild(paramNameNode);
                    paramNode.AppendChild(valueNode);
                    paramListNode.AppendChild(paramNode);

                    // Define variable
                    XmlNode paramNode1 = scriptInfoDoc.CreateElement("Parameter", "");

                    XmlNode paramNameNode1 = scriptInfoDoc.CreateElement("Name", "");
                    paramNameNode1.InnerText = "DefineConstant";
                    XmlNode valueNode1 = scriptInfoDoc.CreateElement("Value", "");

                    // The method is passed as a constant definition in the form
                    // DAMethodPathName=<full path>, for example
                    // DAMethodPathName=D:\methods\Calib.xml.
                    valueNode1.InnerText = "DAMethodPathName=" + methodFile;

                    paramNode1.AppendChild(paramNameNode1);
                    paramNode1.AppendChild(valueNode1);

                    paramListNode.AppendChild(paramNode1);

                    // Create user name and password parameters.
                    if (!String.IsNullOrEmpty(m_UserName) || 
                        !String.IsNullOrEmpty(m_Password))
                    {
                        XmlNode paramNode2 = scriptInfoDoc.CreateElement("Parameter", "");

                        XmlNode paramNameNode2 = scriptInfoDoc.CreateElement("Name", "");
                        paramNameNode2.InnerText = "user";
                        XmlNode valueNode2 = scriptInfoDoc.CreateElement("Value", "");
                        valueNode2.InnerText = m_UserName;

                        paramNode2.AppendChild(paramNameNode2);
                        paramNode2.AppendChild(valueNode2);
                        paramListNode.AppendChild(paramNode2);

                        // Define variable
                        XmlNode paramNode3 = scriptInfoDoc.CreateElement("Parameter", "");

                        XmlNode paramNameNode3 = scriptInfoDoc.CreateElement("Name", "");
                        paramNameNode3.InnerText = "password";
                        XmlNode valueNode3 = scriptInfoDoc.CreateElement("Value", "");

                        valueNode3.InnerText = m_Password;

                        paramNode3.AppendChild(paramNameNode3);
                        paramNode3.AppendChild(valueNode3);

                        paramListNode.AppendChild(paramNode3);
                    }

                    quantIntNode.AppendChild(paramListNode);
                }

                if (generateQuantReportChecked)
                {
                    XmlNode quantReportIntNode = scriptInfoDoc.CreateElement("QuantExecutionInfo", "");

                    // Quant program
                    XmlNode quantProgramNode = scriptInfoDoc.CreateElement("QuantProgram", "");
                    quantProgramNode.InnerText = reportProgram;

                    quantReportIntNode.AppendChild(quantProgramNode);

                    // Sub-Operation message, can be leave empty
                    XmlNode subOpMsgNode = scriptInfoDoc.CreateElement("SubOperationMessage", "");
                    subOpMsgNode.InnerText = "Generating Quant report";

                    quantReportIntNode.AppendChild(subOpMsgNode);


                    // Add other parameters
                    XmlNode paramListNode = scriptInfoDoc.CreateElement("ParameterList", "");

                    // Batch Path
                    XmlNode paramNode = scriptInfoDoc.CreateElement("Parameter", "");

                    XmlNode paramNameNode = scriptInfoDoc.CreateElement("Name", "");
                    paramNameNode.InnerText = "BatchPath";
                    XmlNode valueNode = scriptInfoDoc.CreateElement("Value", "");
                    valueNode.InnerText = studyFolder;

                    paramNode.AppendChild(paramNameNode);
                    paramNode.AppendChild(valueNode);

                    paramListNode.AppendChild(paramNode);


                    // Batch file
                    XmlNode paramNode1 = scriptInfoDoc.CreateElement("Parameter", "");

                    XmlNode paramNameNode1 = scriptInfoDoc.CreateElement("Name", "");
                    paramNameNode1.InnerText = "BatchFile";
                    XmlNode valueNode1 = scriptInfoDoc.CreateElement("Value", "");

                    // The batch file is expected at <study>\QuantResults\<folder name>.batch.bin;
                    // for the study folder C:\Studies\Run1 that is
                    // C:\Studies\Run1\QuantResults\Run1.batch.bin.
                    valueNode1.InnerText = System.IO.Path.Combine(Path.Combine(studyFolder, @"QuantResults"), 
                                                                  (reportFilePrefix + @".batch.bin"));

                    paramNode1.AppendChild(paramNameNode1);
                    paramNode1.AppendChild(valueNode1);

                    paramListNode.AppendChild(paramNode1);


                    // Report path 
                    XmlNode paramNode2 = scriptInfoDoc.CreateElement("Parameter", "");

                    XmlNode paramNameNode2 = scriptInfoDoc.CreateElement("Name", "");
                    paramNameNode2.InnerText = "OutputPath";
                    XmlNode valueNode2 = scriptInfoDoc.CreateElement("Value", "");
                    valueNode2.InnerText = Path.Combine(studyFolder, @"Reports");

                    paramNode2.AppendChild(paramNameNode2);
                    paramNode2.AppendChild(valueNode2);

                    paramListNode.AppendChild(paramNode2);

                    // Template path              
                    XmlNode paramNode3 = scriptInfoDoc.CreateElement("Parameter", "");

                    XmlNode paramNameNode3 = scriptInfoDoc.CreateElement("Name", "");
                    paramNameNode3.InnerText = "Template";
                    XmlNode valueNode3 = scriptInfoDoc.CreateElement("Value", "");

                    valueNode3.InnerText = templatePath;

                    paramNode3.AppendChild(paramNameNode3);
                    paramNode3.AppendChild(valueNode3);

                    paramListNode.AppendChild(paramNode3);

                    // Report output type
                    XmlNode paramNode4 = scriptInfoDoc.CreateElement("Parameter", "");

                    XmlNode paramNameNode4 = scriptInfoDoc.CreateElement("Name", "");
                    paramNameNode4.InnerText = "OutputExcelFile";
                    XmlNode valueNode4 = scriptInfoDoc.CreateElement("Value", "");

                    // Quditation report can not be correctly generated for sample names having '.', like MyTest.First or MyTest.First.1
                    // However, study runtime allow the '.'  in the sample name.
                    // in the study, the '.' in the sample name not the end of the directory name, then the file name will get like MyTest.txt
                    // which will be treated as report file name with .txt extention in the Report file folder by QuantReportGenerator
                    // Hence the following sample parameter values can not be works
                    //   sampleLocation = {Bracket1.da | Bracket.d | Bracket.d   # 8981F M.d   # 4911 X.d   # 7818 Over               ....
                    //   RackID = MyTest.First
                    //   RackID = MyTest.Second
                    //
                    // if the sample name end with ".s", there will be proplem too.
                    // e.g., the sample name is {Bracket1.da | Bracket.d | Bracket.d   # 8981F M.d   # 4911 X.d   # 7818 Over.s  ....
                    // the report file will be named as Over which will be treat as report file name with empty report file
                    //  
                    // Fix solution for sample name ending with ".s":
                    // Remove the appended string starting with .s in the sample name to get the new sample name. E.g., Over.s.2 -> Over.s -> Over
                    // Generate the report file name using the new sample name.
                    string sampleStrEndWithS = reportFilePrefix;  
                    // Only a prefix that ends with ".s" is cut, and the cut happens at the first
                    // ".s" found anywhere in it, so "A.sB.s" becomes "A" and "Over.s" becomes
                    // "Over".
                    if (sampleStrEndWithS.EndsWith(@".s"))
                    {                       
                        sampleStrEndWithS = sampleStrEndWithS.Substring(0, sampleStrEndWithS.IndexOf(@".s"));
                    }

                    // The report output file lives directly in the study folder and is named after
                    // the trimmed folder name: Run1 gives C:\Studies\Run1\Run1.txt.
                    valueNode4.InnerText = Path.Combine(studyFolder, sampleStrEndWithS + ".txt");


                    paramNode4.AppendChild(paramNameNode4);
                    paramNode4.AppendChild(valueNode4);
                    paramListNode.AppendChild(paramNode4);

                    // Publish Format            
                    if (this.chkGenerateReport.Checked && this.chkPublish.Checked)
                    {
                        XmlNode paramNode5 = scriptInfoDoc.CreateElement("Parameter", "");

                        XmlNode paramNameNode5 = scriptInfoDoc.CreateElement("Name", "");
                        paramNameNode5.InnerText = "Publish";
                        XmlNode valueNode5 = scriptInfoDoc.CreateElement("Value", "");

                        valueNode5.InnerText = this.cboPublish.Text;

                        paramNode5.AppendChild(paramNameNode5);
                        paramNode5.AppendChild(valueNode5);

                        paramListNode.AppendChild(paramNode5);
                    }

                    // Default printer option            
                    if (this.chkGenerateReport.Checked && this.chkDefaultPrinter.Checked)
                    {
                        XmlNode paramNode6 = scriptInfoDoc.CreateElement("Parameter", "");

                        XmlNode paramNameNode6 = scriptInfoDoc.CreateElement("Name", "");
                        paramNameNode6.InnerText = "Printer";
                        XmlNode valueNode6 = scriptInfoDoc.CreateElement("Value", "");

                        valueNode6.InnerText = "Default";

                        paramNode6.AppendChild(paramNameNode6);
                        paramNode6.AppendChild(valueNode6);

                        paramListNode.AppendChild(paramNode6);
                    }
                    // Create user name and password parameters.
                    if (!String.IsNullOrEmpty(m_UserName) ||
                        !String.IsNullOrEmpty(m_Password))
                    {
                        XmlNode paramNode7 = scriptInfoDoc.CreateElement("Parameter", "");

                        XmlNode paramNameNode7 = scriptInfoDoc.CreateElement("Name", "");
                        paramNameNode7.InnerText = "user";
                        XmlNode valueNode7 = scriptInfoDoc.CreateElement("Value", "");
                        valueNode7.InnerText = m_UserName;

                        paramNode7.AppendChild(paramNameNode7);
                        paramNode7.AppendChild(valueNode7);
                        paramListNode.AppendChild(paramNode7);

                        // Define variable
                        XmlNode paramNode8 = scriptInfoDoc.CreateElement("Parameter", "");

                        XmlNode paramNameNode8 = scriptInfoDoc.CreateElement("Name", "");
                        paramNameNode8.InnerText = "password";
                        XmlNode valueNode8 = scriptInfoDoc.CreateElement("Value", "");

                        valueNode8.InnerText = m_Password;

                        paramNode8.AppendChild(paramNameNode8);
                        paramNode8.AppendChild(valueNode8);

                        paramListNode.AppendChild(paramNode8);
                    }

                    quantReportIntNode.AppendChild(paramListNode);
                    // The report entry is attached only after its parameter list is complete, and
                    // always after the quantitation entry.
                    rootNode.AppendChild(quantReportIntNode);
                }

                // Save scrip in system folder
                scriptInfoDoc.Save(m_ScriptInfoPath);
            }
            catch (System.Exception exc)
            {
                TraceMe.TraceException(Constants.THISCODE_BLOCK, functionName, exc.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(Constants.THISCODE_BLOCK, functionName);
            }
        }

        private void SaveAppFile()
        {
            string functionName = "WorklistQuantWizardPage.SaveAppFile";
            TraceMe.Entry(Constants.THISCODE_BLOCK_LEVEL_2, functionName);

            try
            {
                string appFileName = string.Empty;

                appFileName = GetAppFileName(false);                

                // An empty name means neither the creator path nor the study type is known, and
                // nothing is saved.
                if (!String.IsNullOrEmpty(appFileName))
                {
                    //If the file already exists in Appstore folder open it and save state.
                    if (System.IO.File.Exists(appFileName))
                    {
                        SaveAppFileSettings(appFileName, true);
                    }
                    else
                    {
                        SaveAppFileSettings(appFileName, false);
                    }
                }
                else
                {
                    return;
                }
            }
            catch (System.Exception exc)
            {
                TraceMe.TraceException(Constants.THISCODE_BLOCK_LEVEL_2, functionName, exc.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(Constants.THISCODE_BLOCK_LEVEL_2, functionName);
            }
        }

        /// <summary>
        /// Saves the application state to the application state file (appstore.xml)
        /// </summary>
        /// <param name="settingsXMLOrFile">The settings XML or the settings file name to be saved.</param>
        /// <param name="isFile">Boolean flag to indicate if the previous parameter was a file</param>
        private void SaveAppFileSettings(String settingsXMLOrFile, bool isFile)
        {
            string functionName = "WorklistQuantWizardPage.SaveAppFileSettings";
            TraceMe.Entry(Constants.THISCODE_BLOCK_LEVEL_3, functionName);

            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                // A new file gets the full fixed set of fields; an existing file keeps its own
                // set, and only the fields it already has are updated.
                if (!isFile)
                {
                    xmlDoc.LoadXml(
                      "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                      "<WorklistQuantWizardInputParameter></WorklistQuantWizardInputParameter>");

                    SaveAppNode(xmlDoc, "QuantAutomation");
                    SaveAppNode(xmlDoc, "QuantMethodFilePath");
                    SaveAppNode(xmlDoc, "QuantMethodFileName");
                    SaveAppNode(xmlDoc, "GenerateQuantReport");
                    SaveAppNode(xmlDoc, "QuantMethodTemplate");
                    SaveAppNode(xmlDoc, "DefaultPrinter");
                    SaveAppNode(xmlDoc, "Publish");
                    SaveAppNode(xmlDoc, "PublishType");
                    SaveAppNodeValue(xmlDoc);
                }
                else
                {
                    xmlDoc.Load(settingsXMLOrFile);
                    SaveAppNodeValue(xmlDoc);
                }

                xmlDoc.Save(settingsXMLOrFile);
            }
            catch (System.Exception exc)
            {
                TraceMe.TraceException(Constants.THISCODE_BLOCK_LEVEL_3, functionName, exc.ToString());
                // Any failure is reported as one localized save error; the original exception is
                // only traced.
                throw new System.InvalidOperationException(Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_ERR_WORKLISTQUANT_APPSTORE_SAVE);
            }
            finally
            {
                TraceMe.Exit(Constants.THISCODE_BLOCK_LEVEL_3, functionName);
            }
        }

        /// <summary>
        /// Saves the Node's name in the app state file xml
        /// </summary>
        /// <param name="xmldoc">The application state file xml.</param>
        /// <param name="nodename">Name of the node</param>
        private void SaveAppNode(XmlDocument xmldoc, string nodename)
        {
            string functionName = "WorklistQuantWizard.SaveAppNode";
            TraceMe.Entry(Constants.THISCODE_BLOCK_LEVEL_4, functionName);

            try
            {
                XmlNode fieldnode = xmldoc.CreateElement("Field");
                XmlNode namenode = xmldoc.CreateElement("Name");
                XmlNode valuenode = xmldoc.CreateElement("Value");
                XmlText _nametext = xmldoc.CreateTextNode(nodename);
                namenode.AppendChild(_nametext);
                XmlText _valuetext = xmldoc.CreateTextNode(string.Empty);
                valuenode.AppendChild(_valuetext);
                fieldnode.AppendChild(namenode);
                fieldnode.AppendChild(valuenode);
                // Fields are appended in call order, and LoadSettings depends on that order for
                // the method path and file name.
                xmldoc.DocumentElement.AppendChild(fieldnode);
            }
            catch (System.Exception exc)
            {
                TraceMe.TraceException(Constants.THISCODE_BLOCK_LEVEL_4, functionName, exc.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(Constants.THISCODE_BLOCK_LEVEL_4, functionName);
            }
        }

        /// <summary>
        /// Save the appstore settings - function saves the application state to the Appstore file (appstore.xml).
        /// </summary>
        /// <param name="xmldoc">The application state file.</param>
        private void SaveAppNodeValue(XmlDocument xmldoc)
        {
            string functionName = "WorklistQuantWizard.SaveAppNodeValue";
            TraceMe.Entry(Constants.THISCODE_BLOCK_LEVEL_4, functionName);

            try
            {
                XmlNodeList xmlNodeList = xmldoc.SelectNodes("//Field");

                XmlNode nameXmlNode, valueXmlNode;
                foreach (XmlNode xmlItem in xmlNodeList)
                {
                    nameXmlNode = xmlItem.SelectSingleNode("Name");
                    valueXmlNode = xmlItem.SelectSingleNode("Value");

                    // Names that are not recognised are left as they are, so older or extra fields
                    // survive a save.
                    switch (nameXmlNode.InnerText)
                    {
                        case "QuantAutomation":
                            valueXmlNode.InnerText = this.chkQuantAutomation.Checked.ToString();
                            break;
                        
                        case "QuantMethodFilePath":
                            valueXmlNode.InnerText = this.txtMethodPath.Text;
                            break;

                        case "QuantMethodFileName":
                            valueXmlNode.InnerText = this.cboMethodFile.Text;
                            break;

                        case "GenerateQuantReport":
                            valueXmlNode.InnerText = this.chkGenerateReport.Checked.ToString();
                            break;
                       
                        case "QuantMethodTemplate":
                            valueXmlNode.InnerText = this.txtTemplateFile.Text;
                            break;

                        case "DefaultPrinter":
                            valueXmlNode.InnerText = this.chkDefaultPrinter.Checked.ToString();
                            break;
                        
                        case "Publish":
                            valueXmlNode.InnerText = this.chkPublish.Checked.ToString();
                            break;

                        case "PublishType":
                            valueXmlNode.InnerText = this.cboPublish.Text;
                            break;
                    }
                }
            }
            catch (System.Exception exc)
            {
                TraceMe.TraceException(Constants.THISCODE_BLOCK_LEVEL_4, functionName, exc.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(Constants.THISCODE_BLOCK_LEVEL_4, functionName);
            }
        }

        private void ActivateQuantAutomationSection(bool bQuantAutomationActivate)
        {
            string functionName = "WorklistQuantWizard.ActivateQuantAutomationSection";
            TraceMe.Entry(Constants.THISCODE_BLOCK, functionName);

            try
            {
                this.gbQuantAnalysisMethod.Enabled = bQuantAutomationActivate;
                this.btnBrowseMethod.Enabled = bQuantAutomationActivate;                
                // Disabling the automation section also disables the report check box and group,
                // because the report step needs the quantitation results.
                this.chkGenerateReport.Enabled = bQuantAutomationActivate;
                this.gbGenerateReport.Enabled = bQuantAutomationActivate;                
            }
            catch (System.Exception exc)
            {
                TraceMe.TraceException(Constants.THISCODE_BLOCK, functionName, exc.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(Constants.THISCODE_BLOCK, functionName);
            }
        }

        private void ActivateGenerateReportSection(bool bActivate)
        {
             string functionName = "WorklistQuantWizardPage.ActivateGenerateReportSection";
             TraceMe.Entry(Constants.THISCODE_BLOCK_LEVEL_4, functionName);

            try
            {
                this.lblTemplateFile.Enabled = bActivate;
                this.txtTemplateFile.Enabled = bActivate;
                this.btnBrowseTemplate.Enabled = bActivate;
                this.chkDefaultPrinter.Enabled = bActivate;
                this.chkPublish.Enabled = bActivate;

                // Enable the dropdownlist only where both the parent and child check boxes are checked.
                if (this.chkPublish.Checked && bActivate != false)
                {
                    this.cboPublish.Enabled = true;
                }
                else
                {
                    this.cboPublish.Enabled = false;
                }
            }
            catch (System.Exception exc)
            {
                TraceMe.TraceException(Constants.THISCODE_BLOCK, functionName, exc.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(Constants.THISCODE_BLOCK, functionName);
            }
        }

        /// <summary>
        /// Gets the Quant home directory (where the quant programs reside) from
        /// the system helper.
        /// </summary>
        private string GetQuantHome()
        {
            string functionName = "WorklistQuantWizardPage.GetQuantHome";
            string strHome = string.Empty;
            TraceMe.Entry(Constants.THISCODE_BLOCK_LEVEL_5, functionName);
            
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.IPelriBex system = new Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex();
                strHome = system.GetQuantHome();
                
                return strHome;
            }
            catch (System.Exception exc)
            {
                TraceMe.TraceException(Constants.THISCODE_BLOCK_LEVEL_5, functionName, exc);
                throw;
            }
            finally
            {
                TraceMe.Exit(Constants.THISCODE_BLOCK_LEVEL_5, functionName);
            }
        }

        /// <summary>
        /// This method reads the registry value for the specified key path and 
        /// reg value name.
        /// </summary>
        /// <param name="keyPath">Registry keypath to query.</param>
        /// <param name="value">Registry value name to query.</param>
        /// <param name="regValue">Output registry value of key-value pair for user</param>
        /// <returns>Return boolean result.</returns>
        private bool ReadValueFromRegistry(string keyPath, string value, out String regValue)
        {
            string functionName = "WorklistQuantWizardPage.ReadValueFromRegistry";
            regValue = String.Empty;
            IntPtr outKeyHandle;
            Object registryValue = null;

            TraceMe.Entry(Constants.THISCODE_BLOCK_LEVEL_3, functionName);

            try
            {
                // The 32-bit registry view is tried first; the 64-bit view is queried only when
                // the 32-bit one has no key or no value, so the 32-bit value wins when both exist.
                if (OpenRegistryByWindowsAPIFor32(keyPath, out outKeyHandle) == 0)   // ERROR_SUCCESS
                {
                    registryValue = RegQueryValue(outKeyHandle, value);
                    // Each handle is closed right after its single query, so neither view leaves a
                    // key open.
                    RegCloseKey(outKeyHandle);
                }

                if (registryValue == null)
                {
                    if (OpenRegistryByWindowsAPIFor64(keyPath, out outKeyHandle) == 0)   // ERROR_SUCCESS
                    {
                        registryValue = RegQueryValue(outKeyHandle, value);
                        RegCloseKey(outKeyHandle);
                    }

                    if (registryValue == null)
                    {
                        TraceMe.TraceError(Constants.THISCODE_BLOCK_LEVEL_3, 
                                           functionName, 
                                           String.Format("Registry value {0} not found for Keypath {1}", 
                                                         value, 
                                                         keyPath));
                        regValue = String.Empty;
                        return false;
                    }
                }
                
                if (registryValue != null)
                {
                    // A multi-string comes back as string[], so ToString yields the array type
                    // name rather than its contents; DWORD and QWORD values come back as their
                    // decimal text.
                    regValue = registryValue.ToString();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (System.Exception exc)
            {
                TraceMe.TraceException(Constants.THISCODE_BLOCK_LEVEL_3, functionName, exc.ToString());
                regValue = String.Empty;
                return false;
            }
            finally
            {
                TraceMe.Exit(Constants.THISCODE_BLOCK_LEVEL_3, functionName);
            }
        }

        #region Registry Access

        /// <summary>
        /// Win32 wrapper function that helps to query registry values on a 32-bit platform.
        /// </summary>
        /// <param name="keyPath">registry key path.</param>
        /// <param name="key">output registry key handle.</param>
        /// <returns>Returns 0 on success, otherwise 1.</returns>
        private int OpenRegistryByWindowsAPIFor32(string keyPath, out IntPtr key)
        {
            string functionName = "WorklistQuantWizardPage.OpenRegistryByWindowsAPIFor32";

            TraceMe.Entry(Constants.THISCODE_BLOCK_LEVEL_3, functionName);
            try
            {
                int winXReg;
                              
                // KeyWaw64Key32 selects the 32-bit registry view whatever the bitness of the
                // process. Any failure code from RegOpenKeyEx is collapsed to 1, so callers can
                // only test for 0.
                if ((winXReg = RegOpenKeyEx(WorklistQuantWizardPage.HkeyLocalMachine, keyPath, 0, KeyRead | KeyWaw64Key32, out  key)) == 0)
                    return winXReg;

                return 1;
            }
            catch (System.Exception exc)
            {
                TraceMe.TraceException(Constants.THISCODE_BLOCK_LEVEL_3, functionName, exc.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(Constants.THISCODE_BLOCK_LEVEL_3, functionName);
            }
        }

        /// <summary>
        /// Win32 wrapper function that helps to query registry values on a 64-bit platform.
        /// </summary>
        /// <param name="keyPath">registry key path.</param>
        /// <param name="key">output registry key handle.</param>
        /// <returns>Returns 0 on success, otherwise 1.</returns>
        private int OpenRegistryByWindowsAPIFor64(string keyPath, out IntPtr key)
        {
            string functionName = "WorklistQuantWizardPage.OpenRegistryByWindowsAPIFor64";

            TraceMe.Entry(Constants.THISCODE_BLOCK_LEVEL_3, functionName);
            try
            {
                int winXReg;
                              
                // KeyWaw64Key64 selects the 64-bit registry view; any failure is again reported
                // only as 1.
                if ((winXReg = RegOpenKeyEx(WorklistQuantWizardPage.HkeyLocalMachine, keyPath, 0, KeyRead | KeyWaw64Key64, out  key)) == 0)
                    return winXReg;

                return 1;
            }
            catch (System.Exception exc)
            {
                TraceMe.TraceException(Constants.THISCODE_BLOCK_LEVEL_3, functionName, exc.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(Constants.THISCODE_BLOCK_LEVEL_3, functionName);
            }
        }

        /// <summary>
        /// Win32 wrapper function that helps to query registry key given a keyhandle
        /// and value name.
        /// </summary>
        /// <param name="key">registry key handle</param>
        /// <param name="value">registry value name</param>
        /// <returns>Returns object type.</returns>
        private object RegQueryValue(IntPtr key, string value)
        {
            string functionName = "WorklistQuantWizardPage.RegQueryValue";

            TraceMe.Entry(Constants.THISCODE_BLOCK_LEVEL_3, functionName);
            try
            {
                return RegQueryValue(key, value, null);
            }
            catch (System.Exception exc)
            {
                TraceMe.TraceException(Constants.THISCODE_BLOCK_LEVEL_3, functionName, exc.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(Constants.THISCODE_BLOCK_LEVEL_3, functionName);
            }
        }

        /// <summary>
        /// Win32 wrapper function that helps to query registry for the supplied key and 
        /// value name with default value enabled.
        /// </summary>
        /// <param name="key">registry key handle</param>
        /// <param name="value">registry value for query</param>
        /// <param name="defaultValue">default value, in case registry value name cannot be found.</param>
        /// <returns>Returns object type.</returns>
        private object RegQueryValue(IntPtr key, string value, Object defaultValue)
        {
            string functionName = "WorklistQuantWizardPage.RegQueryValue";

            TraceMe.Entry(Constants.THISCODE_BLOCK_LEVEL_3, functionName);
            
            try
            {
                int ret;
                Int32 type   = 0;
                Int32 length = 65000;
                Int32 cb     = length;
                byte[] data = new byte[length];

                // get the size of the data available in the registry:
                while ((ret = RegQueryValueEx(key, value, IntPtr.Zero, out type, data, ref cb)) == 234)  // (ERROR_MORE_DATA = 234)
                {
                    length *= 2;
                    cb = length;
                    data = new byte[length];
                }
                
                // A missing value (ERROR_FILE_NOT_FOUND, 2) is not an error here; the caller gets
                // the default, which the one-argument overload passes as null so that
                // ReadValueFromRegistry can fall back to the other registry view.
                if (ret == 2)      // File not found
                    return defaultValue;

                if (ret != 0)      // != ERROR_SUCCESS
                    throw new System.ComponentModel.Win32Exception(ret);

                switch (type)
                {
                    case RegNone:						// REG_NONE
                        // Fall through to REG_BINARY
                    case RegBinary:						// REG_BINARY
                        return data;
                    case RegDWord:						// DWORD
                        // The registry stores a DWORD little-endian, so byte 0 is the lowest byte:
                        // the bytes 0x01 0x02 0x00 0x00 give 0x0201, which is 513. The result is a
                        // boxed int, so a value of 0x80000000 or above comes back negative.
                        return data[0] | data[1] << 8 | data[2] << 16 | data[3] << 24;
                    case RegDWordBigEndian:				// DWORD big-endian
                        // The big-endian type keeps the same four bytes in reverse order, so byte
                        // 3 is the lowest here.
                        return data[3] | data[2] << 8 | data[1] << 16 | data[0] << 24;
                    case RegQWord:						// REG_QWORD
                    {
                        // Each half goes through uint before the shift so that a set top bit in
                        // the low half does not sign-extend and overwrite the high half when it is
                        // combined into a long.
                        var numLo = (uint)(data[0] | data[1] << 8 | data[2] << 16 | data[3] << 24);
                        var numHi = (uint)(data[4] | data[5] << 8 | data[6] << 16 | data[7] << 24);
                        return (long) numHi << 32 | numLo;
                    }
                    case RegSz:							// String
                        // cb holds the byte count the call actually returned, so only that part of
                        // the buffer is decoded; the trailing null terminator is trimmed so
                        // callers get a plain string.
                        return System.Text.Encoding.Unicode.GetString(data, 0, cb).Trim(new char[] { '\x0' });
                    case RegExpandSz:					// Expandable String
                        // Environment references such as %PATH% are expanded before the value is
                        // returned. The terminating null is not trimmed on this branch.
                        return System.Environment.ExpandEnvironmentVariables(System.Text.Encoding.Unicode.GetString(data, 0, cb));
                    case RegMultiSz:					// Multi-String
                        var values = new System.Collections.Generic.List<string>();
                        var wholeString = System.Text.Encoding.Unicode.GetString(data, 0, cb);

                        var start = 0;
                        var next = wholeString.IndexOf('\x0', start);
                        // The loop stops at the first empty entry, because the double null at the
                        // end makes next equal start. This also means an empty string in the
                        // middle of the list ends the list early.
                        while (next > start)
                        {
                            values.Add(wholeString.Substring(start, next - start));
                            start = next + 1;
                            next = wholeString.IndexOf('\x0', start);
                        }
                        return values.ToArray();
                }
                // Link and resource types are not converted; they surface as
                // NotSupportedException, which is traced and rethrown.
                throw new System.NotSupportedException();
            }
            catch (System.Exception exc)
            {
                TraceMe.TraceException(Constants.THISCODE_BLOCK_LEVEL_3, functionName, exc.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(Constants.THISCODE_BLOCK_LEVEL_3, functionName);
            }
        }
        #endregion

        /// <summary>
        /// Update the Method file list based on valid Method file path.
        /// </summary>
        private void UpdateMethodFileList()
        {
            string functionName = "WorklistQuantWizardPage.UpdateMethodFileList";
            TraceMe.Entry(Constants.THISCODE_BLOCK, functionName);

            try
            {
                //Populate the method XML's in the textbox.
                //Probably need to update this if there are other method file formats.
                // Clear the file list the file list only when there is not method path error.
                if (this.txtMethodPath.BackColor != Globals.ERROR_COLOR)
                {
                    this.cboMethodFile.Items.Clear();
                    DirectoryInfo dir = new DirectoryInfo(this.txtMethodPath.Text);
                    // DirectoryInfo.GetFiles throws for a missing folder; the exception is
                    // rethrown and caught by the TextChanged handler.
                    FileInfo[] files = dir.GetFiles("*.xml");
                    foreach (FileInfo file in files)
                    {
                        this.cboMethodFile.Items.Add(file.Name);
                    }

                    if (this.cboMethodFile.Items.Count > 0)
                    {
                        // The first file is selected automatically, so changing folders silently
                        // replaces any earlier selection.
                        this.cboMethodFile.Text = this.cboMethodFile.Items[0] as String;
                    }
                }
                else
                {
                    this.cboMethodFile.Items.Clear();
                }
            }
            catch (System.Exception exc)
            {
                TraceMe.TraceException(Constants.THISCODE_BLOCK, functionName, exc.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(Constants.THISCODE_BLOCK, functionName);
            }        
        }

        /// <summary>
        /// Update the state data accessor with the modified study info
        /// </summary>
        private void UpdateStudyDataAccessor()
        {
            string functionName = "WorklistQuantWizardPage.UpdateStudyDataAccessor";
            TraceMe.Entry(Constants.THISCODE_BLOCK, functionName);

            try
            {
                string studyInfo = string.Empty;

                double estimatedRunTime = 0;

                // All other operations are done
                m_StudyDataAccessor.Get(@"StudyInfo", ref studyInfo);

                ITallalorStudyInfoRW studyInfoRw = new TallalorStudyInfoRW();

                studyInfoRw.LoadStudyXML(studyInfo);

                // Add dataprocessing operation into studyinfo
                studyInfoRw.AddStudyOperation("QUANTITATION", m_ScriptInfoPath, estimatedRunTime, -1);
                studyInfoRw.GetStudyXML(out studyInfo);
                m_StudyDataAccessor.Set(@"StudyInfo", studyInfo);

                studyInfoRw = null;
            }
            catch (System.Exception exc)
            {
                TraceMe.TraceException(Constants.THISCODE_BLOCK, functionName, exc.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(Constants.THISCODE_BLOCK, functionName);
            }
        }

        /// <summary>
        /// Validate method file path textbox
        /// </summary>
        private void ValidateQuantMethodPath()
        {
            string functionName = "WorklistQuantWizardPage.ValidateQuantMethodPath";
            TraceMe.Entry(Constants.THISCODE_BLOCK_LEVEL_2, functionName);

            try
            {
                string methodFilePath = System.IO.Path.Combine(this.txtMethodPath.Text, this.cboMethodFile.Text);

                if (chkQuantAutomation.Checked)
                {
                    // validate only when method path is specified.
                    if (!String.IsNullOrEmpty(this.txtMethodPath.Text) &&
                        !System.IO.Path.IsPathRooted(this.txtMethodPath.Text))
                    {
                        this.txtMethodPath.BackColor = Globals.ERROR_COLOR;
                    }
                }
                else
                {
                   this.txtMethodPath.BackColor = System.Drawing.SystemColors.Control;                    
                }
            }
            catch (System.Exception exc)
            {
                TraceMe.TraceException(Constants.THISCODE_BLOCK_LEVEL_2, functionName, exc.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(Constants.THISCODE_BLOCK_LEVEL_2, functionName);
            }
        }

        /// <summary>
        /// Validate template file path textbox.
        /// </summary>
        /// <param name="validationErrorString">Error string if the template file is invalid.</param>
        /// <returns>Return boolean result if template file is validated successfully.</returns>
        private bool ValidateTemplateFile(out string validationErrorString)
        {
            string functionName = "WorklistQuantWizardPage.ValidateTemplateFile";
            TraceMe.Entry(Constants.THISCODE_BLOCK_LEVEL_2, functionName);
            validationErrorString = String.Empty;

            try
            {
                if (chkQuantAutomation.Checked)
                {
                    // An empty template is not flagged here; ValidateUIFields reports it first.
                    if (chkGenerateReport.Checked &&
                        !String.IsNullOrEmpty(this.txtTemplateFile.Text) &&
                        !System.IO.File.Exists(this.txtTemplateFile.Text))
                    {
                        this.txtTemplateFile.BackColor = Globals.ERROR_COLOR;
                        validationErrorString = "Template file path is invalid";
                        return false;
                    }

                    this.txtTemplateFile.BackColor = System.Drawing.SystemColors.Window;
                }
                else
                {
                    this.txtTemplateFile.BackColor = System.Drawing.SystemColors.Control;
                }

                return true;
            }
            catch (System.Exception exc)
            {
                TraceMe.TraceException(Constants.THISCODE_BLOCK_LEVEL_2, functionName, exc.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(Constants.THISCODE_BLOCK_LEVEL_2, functionName);
            }
        }

        /// <summary>
        /// Validates method file path.
        /// </summary>
        /// <param name="validationErrorString">Error string if the validation failed.</param>
        /// <returns>Boolean result.</returns>
        private bool ValidateMethodFilePath(out string validationErrorString)
        {
            string functionName = "WorklistQuantWizardPage.ValidateMethodFilePath";
            validationErrorString = string.Empty;

            try
            {
                TraceMe.Entry(Constants.THISCODE_BLOCK_LEVEL_2, functionName);

                // Directory.Exists returns false for an empty string, so an empty method path
                // fails this check.
                if (!System.IO.Directory.Exists(this.txtMethodPath.Text))
                {
                    this.txtMethodPath.BackColor = Globals.ERROR_COLOR;
                    validationErrorString = "Invalid Method file path";
                    return false;
                }

                // Success restores the normal window color, which clears any earlier error marking
                // for IsWizardPageInErrorState.
                this.txtMethodPath.BackColor = System.Drawing.SystemColors.Window;
                return true;
            }
            catch (System.Exception exc)
            {
                TraceMe.TraceException(Constants.THISCODE_BLOCK_LEVEL_2, functionName, exc.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(Constants.THISCODE_BLOCK_LEVEL_2, functionName);
            }
        }

        /// <summary>
        /// Validate all UI fields on the wizard page.
        /// Return Boolean result.
        /// </summary>
        private bool ValidateUIFields(out string validationErrorString)
        {
            string functionName = "WorklistQuantWizardPage.validateUIFields";
            TraceMe.Entry(Constants.THISCODE_BLOCK_LEVEL_2, functionName);
            validationErrorString = string.Empty;

            try
            {
                // The method file name is required only when automation is on.
                if (this.chkQuantAutomation.Checked && string.IsNullOrEmpty(this.cboMethodFile.Text))
                {
                    TraceMe.TraceInfo(Constants.THISCODE_BLOCK_LEVEL_2, 
                                      functionName, 
                                      "Method file name was not specified.");
                    validationErrorString = Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_ERR_NO_QUANT_METHOD;
                    return false;
                }

                if (this.chkGenerateReport.Checked)
                {
                    if (string.IsNullOrEmpty(this.txtTemplateFile.Text))
                    {
                        TraceMe.TraceInfo(Constants.THISCODE_BLOCK_LEVEL_2, 
                                          functionName, 
                                          "Template file was not specified.");
                        validationErrorString = Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_ERR_NO_QUANT_TEMPLATE;
                        return false;
                    }

                    // Report generation enabled
                    // validate no publishing type is specified.
                    if (this.chkPublish.Checked && string.IsNullOrEmpty(this.cboPublish.Text))
                    {
                        TraceMe.TraceInfo(Constants.THISCODE_BLOCK_LEVEL_2,
                                          functionName,
                                          "Publish type was not specified.");
                        validationErrorString = Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_ERR_NO_PUBLISH_TYPE;
                        return false;
                    }
                }

                return true;
            }
            catch (System.Exception exc)
            {
                TraceMe.TraceException(Constants.THISCODE_BLOCK_LEVEL_2, functionName, exc.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(Constants.THISCODE_BLOCK_LEVEL_2, functionName);
            }
        }

        /// <summary>
        /// Verify if the entire wizardpage is still in a valid state. 
        /// </summary>
        private bool IsWizardPageInErrorState()
        {
            string functionName = "WorklistQuantWizardPage.IsWizardPageInErrorState";
            try
            {
                TraceMe.Entry(Constants.THISCODE_BLOCK_LEVEL_2, functionName);

                bool wizardPageInErrorState = false;
                // The background color is the error state shared by the validators, so any check
                // that sets ERROR_COLOR blocks the page until some check resets it.
                if ((this.txtMethodPath.BackColor == Globals.ERROR_COLOR) ||
                    (this.txtTemplateFile.BackColor == Globals.ERROR_COLOR))
                {
                    wizardPageInErrorState = true;
                }

                return wizardPageInErrorState;
            }
            catch (System.Exception exc)
            {
                TraceMe.TraceException(Constants.THISCODE_BLOCK_LEVEL_2, functionName, exc.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(Constants.THISCODE_BLOCK_LEVEL_2, "ImportWizardPage::IsWizardPageInErrorState");
            }
        }

        #endregion

        /// <summary>
        /// Processes a command key.
        /// </summary>
        /// <param name="msg">The window message to process.</param>
        /// <param name="keyData">The key to process.</param>
        /// <returns>true if the key was handled (F1), otherwise the base class result.</returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            string functionName = "WorklistQuantWizardPage::ProcessCmdKey";

            int debugBlock = Constants.THISCODE_BLOCK_LEVEL_3;

            TraceMe.Entry(debugBlock, functionName);
            try
            {
                // if the keyStroke is "F1"
                if (keyData == Keys.F1)
                {
                    // Added call to help
                    string helpTopic = String.Empty;

                    // Check to verify if the help file exists
                    if (!System.IO.File.Exists(this.m_HelpFilePath))
                    {
                        System.Windows.Forms.MessageBox.Show(
                            Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_ERR_HELP_NOT_INSTALLED,
                            this.Name);
                        return true;
                    }

                    // The help topic is passed as the decimal text of this ID.
                    long helpId = 0x0000DF1B;
                    helpTopic = helpId.ToString();

                    Help.ShowHelp(this,
                                  this.m_HelpFilePath,
                                  HelpNavigator.TopicId,
                                  helpTopic);

                    return true;
                }
            }
            catch (System.Exception exc)
            {
                TraceMe.TraceException(debugBlock, functionName, exc.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(debugBlock, functionName);
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// This function is used to launch the Method file location string browser.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void btnMethodPathBrowse_Click(object sender, EventArgs e)
        {
            string functionName = "WorklistQuantWizardPage.btnBrowseMethod_Click";
            TraceMe.Entry(Constants.THISCODE_BLOCK, functionName);

            try
            {
                //Show the Folder selection dialog
                FolderBrowserDialog folderDlg = new FolderBrowserDialog();

                folderDlg.Description = Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_STR_METHOD_DIR_SELECTION;

                // select default path if either the current selection path is erraneous
                // or there is not selection.
                if (String.IsNullOrEmpty(this.txtMethodPath.Text) ||
                    this.txtMethodPath.BackColor == Globals.ERROR_COLOR)
                {
                    // An empty or erroneous path starts the browser in the customer methods
                    // folder.
                    folderDlg.SelectedPath = System.IO.Path.Combine(m_CustomerHome, @"methods\");
                }
                else
                {
                    folderDlg.SelectedPath = this.txtMethodPath.Text;
                }

                DialogResult result = folderDlg.ShowDialog();

                if (result == DialogResult.OK)
                {
                    //Get the current selection path and 
                    //Update the method location path string and also
                    //update the method file list.
                    this.txtMethodPath.BackColor = System.Drawing.SystemColors.Window;
                    this.txtMethodPath.Text = folderDlg.SelectedPath;

                    // Text is compared after assignment because setting the same text again does
                    // not raise TextChanged, so the list is refreshed here in that case as well.
                    if(this.txtMethodPath.Text == folderDlg.SelectedPath)
                        UpdateMethodFileList();

                    string errorText;
                    ValidateMethodFilePath(out errorText);
                }
            }
            catch (System.Exception exc)
            {                
                TraceMe.TraceException(Constants.THISCODE_BLOCK, functionName, exc.ToString());
            }
            finally
            {
                TraceMe.Exit(Constants.THISCODE_BLOCK, functionName);                
            }
        }

        /// <summary>
        /// This function would launch the browser dialog for template file selection.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void btnBrowseTemplate_Click(object sender, EventArgs e)
        {
            string functionName = "WorklistQuantWizardPage.btnBrowseTemplate_Click";
            TraceMe.Entry(Constants.THISCODE_BLOCK, functionName);

            try
            {
                ITallalorFileSelectionDialog fileDialog = null;
                fileDialog = new TallalorDialog();

                FileFilter myfilePlugIn = new FileFilter();
                myfilePlugIn.FilterString = "Template File (*.xlt)|*.xlt";

                fileDialog.AppPlugIn = myfilePlugIn;

                // Set the initial directory
                fileDialog.InitialDirectory = GetTemplateInitDir();
                fileDialog.ShowSampleInformation = false;
                fileDialog.DialogTitle = Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.STR_REPORTTEMPLATE;
                fileDialog.AllowMultiSelect = false;
                // Provide input help file path
                fileDialog.HelpFile = this.m_HelpFilePath;

                long helpid = 0x0000D23D;
                fileDialog.HelpId = helpid.ToString();

                // Open mode with AllowMultiSelect false: only the first selected path is taken.
                fileDialog.Initialize(DialogMode.Open);

                bool dialogResult = fileDialog.ShowDialog();

                if (dialogResult)
                {
                    // Read the template
                    this.txtTemplateFile.Text = fileDialog.SelectedFilePaths[0];
                }
                fileDialog = null;
            }
            catch (System.Exception exc)
            {
                TraceMe.TraceException(Constants.THISCODE_BLOCK, functionName, exc.ToString());
            }
            finally
            {
                TraceMe.Exit(Constants.THISCODE_BLOCK, functionName);
            }
        }

        /// <summary>
        /// This function is invoked when wizard page is loaded.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void WorklistQuantWizardPage_Load(object sender, EventArgs e)
        {
            string functionName = "WorklistQuantWizardPage.WorklistQuantWizardPage_Load";
            TraceMe.Entry(Constants.THISCODE_BLOCK, functionName);
            
            try
            {
                if (!string.IsNullOrEmpty(m_StudyCreatorPath) || !string.IsNullOrEmpty(m_StudyType))
                {
                    String appStoreFile = String.Empty;
                    appStoreFile = GetAppFileName(true);
                    // When there are no settings or they fail to load, the automation section
                    // starts disabled.
                    if (!System.IO.File.Exists(appStoreFile) || !LoadSettings(appStoreFile))
                    {
                        ActivateQuantAutomationSection(false);
                    }
                }
            }
            catch (System.Exception exc)
            {
                TraceMe.TraceException(Constants.THISCODE_BLOCK, functionName, exc.ToString());                
            }
            finally
            {
                TraceMe.Exit(Constants.THISCODE_BLOCK, functionName);
            }
        }

        private void txtMethodPath_TextChanged(object sender, EventArgs e)
        {
            string functionName = "WorklistQuantWizardPage.txtMethodPath_TextChanged";
            try
            {
                TraceMe.Entry(Constants.THISCODE_BLOCK, functionName);

                UpdateMethodFileList();                
            }
            catch (System.Exception exc)
            {
                TraceMe.TraceException(Constants.THISCODE_BLOCK, functionName, exc.ToString());
            }
            finally
            {
                TraceMe.Exit(Constants.THISCODE_BLOCK, functionName);
            }
        }

        private void chkQuantAutomation_CheckedChanged(object sender, EventArgs e)
        {
            string functionName = "WorklistQuantWizardPage.chkQuantAutomation_CheckedChanged";
            TraceMe.Entry(Constants.THISCODE_BLOCK, functionName);

            try
            {
                bool quantAutomationChecked = this.chkQuantAutomation.Checked;

                ActivateQuantAutomationSection(quantAutomationChecked);

                // Update report generation status depending on 
                // quant automation status.
                bool generateReportChecked = this.chkGenerateReport.Checked;

                // The report section follows its own check box, while its group is already
                // disabled when automation is off.
                ActivateGenerateReportSection(generateReportChecked);
                
                //Remove any error icons (if any) if none of the settings fields are active
                // Method path and template directory needs to check for active automation section
                // and report generation section.
                if (!this.chkQuantAutomation.Checked)
                {
                    m_ErrorProvide.ClearIcons(this.txtMethodPath);
                    m_ErrorProvide.ClearIcons(this.txtTemplateFile);                    
                }

                // Any change to a check box marks the page as savable.
                m_canSaveDirty = true;// Save is always enabled
            }
            catch (System.Exception exc)
            {
                TraceMe.TraceException(Constants.THISCODE_BLOCK, functionName, exc.ToString());
            }
            finally
            {
                TraceMe.Exit(Constants.THISCODE_BLOCK, functionName);
            }         
        }
       
        private void chkGenerateReport_CheckedChanged(object sender, EventArgs e)
        {
             string functionName = "WorklistQuantWizardPage.chkGenerateReport_CheckedChanged";
             TraceMe.Entry(Constants.THISCODE_BLOCK, functionName);

            try
            {
                bool generateReportChecked = this.chkGenerateReport.Checked;

                ActivateGenerateReportSection(generateReportChecked);

                //Remove any error icons (if any) if none of the settings fields are active
                // Method path and template directory needs to check for active automation section
                // and report generation section.
                if (!this.chkGenerateReport.Checked)
                {
                    m_ErrorProvide.ClearIcons(this.txtTemplateFile);
                    this.txtTemplateFile.BackColor = System.Drawing.SystemColors.Control;
                }

                m_canSaveDirty = true;// Save is always enabled
            }
            catch (System.Exception exc)
            {
                TraceMe.TraceException(Constants.THISCODE_BLOCK, functionName, exc.ToString());
            }
            finally
            {
                TraceMe.Exit(Constants.THISCODE_BLOCK, functionName);
            }
        }

        /// <summary>
        /// Check box change event handler, event handler to enable or 
         /// disable the output type combo box
        /// </summary>
        private void chkPublish_CheckedChanged(object sender, EventArgs e)
        {
            this.cboPublish.Enabled = this.chkPublish.Checked;
            m_canSaveDirty = true;// Save is always enabled
        }

        #region ITallalorStudyOperation Members

        /// <summary>
        /// On wizard page exit, cleanup the resources
        /// </summary>
        /// <param name="errorMessage">Error if the page could not hide the UI components.</param>
        /// <returns>Return result of execution</returns>
        public bool Hide(out string errorMessage)
        {
            string functionName = "WorklistQuantWizardPage.ITallalorStudyWizardPage.Hide";
            TraceMe.Entry(Constants.THISCODE_BLOCK, functionName);

            try
            {
                errorMessage = string.Empty;
                base.Hide();          

                return true;
            }
            catch (System.Exception exc)
            {
                TraceMe.TraceException(Constants.THISCODE_BLOCK, functionName, exc.ToString());
                errorMessage = exc.Message;
                return false;
            }
            finally
            {
                TraceMe.Exit(Constants.THISCODE_BLOCK, functionName);
            }
        }

        /// <summary>
        /// Initialize the wizard page with the ITallalorStudyDataAccessor Object. This object helps to storage
        /// and retreival of study parameters.
        /// </summary>
        /// <param name="pStudyDataAccessor">Input ITallalorStudyDataAccessor interface object.</param>
        public void Initialize(ref ITallalorStudyDataAccessor pStudyDataAccessor)
        {
            string functionName = "WorklistQuantWizardPage.ITallalorStudyWizardPage.Initialize";

            TraceMe.Entry(Constants.THISCODE_BLOCK, functionName);

            try
            {
                m_StudyDataAccessor = pStudyDataAccessor;

                // initialization
                Init();

                if (m_Compliance != null)
                {
                    // The user name and encrypted password are read only if SetComplianceObjects
                    // ran before Initialize; otherwise both remain empty and no credential
                    // parameters are written.
                    m_UserName = m_Compliance.GetUserName();
                }

                if (m_Security != null)
                {
                    m_Password = m_Security.GetEncryptedPassword();
                }
            }
            catch (System.Exception exc)
            {
                TraceMe.TraceException(Constants.THISCODE_BLOCK, functionName, exc.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(Constants.THISCODE_BLOCK, functionName);
            }
        }

        /// <summary>
        /// Output the contents of the write buffer to affected state data accessor fields.
        /// </summary>
        /// <param name="errorMessage">Output error message.</param>
        /// <returns>Function return execution result</returns>
        /// <remarks>Wizard page can do additional study-related processing at this time</remarks>
        public bool Output(out string errorMessage)
        {
            string functionName = "QuantitationWizardPage.ITallalorStudyWizardPage.Output";
            TraceMe.Entry(Constants.THISCODE_BLOCK, functionName);

            try
            {
                errorMessage = string.Empty;
                
                if (this.chkQuantAutomation.Checked)
                {
                    String studyName = String.Empty;
                    String studyPath = String.Empty;
                    String studyInfo = String.Empty;

                    m_StudyDataAccessor.Get("StudyInfo", ref studyInfo);

                    ITallalorStudyInfoRW studyInfoRw = new TallalorStudyInfoRW();
                    studyInfoRw.LoadStudyXML(studyInfo);

                    studyInfoRw.GetStudyInfoField("StudyName", out studyName);
                    studyInfoRw.GetStudyInfoField("StudyPath", out studyPath);
                    studyInfoRw = null;

                    // This sets m_StudyPath, which GenerateQuantInputFiles depends on, so the
                    // order of these steps matters.
                    m_StudyPath = System.IO.Path.Combine(studyPath, studyName);

                    // copy the selected method file to the studypath\system folder
                   
                    string srcMethodCopy = System.IO.Path.Combine(this.txtMethodPath.Text, this.cboMethodFile.Text);
                    string destMethodCopy = System.IO.Path.Combine(m_StudyPath, "system");
                    destMethodCopy = System.IO.Path.Combine(destMethodCopy, this.cboMethodFile.Text);

                    // An existing copy is unlocked and deleted before copying, so a read-only
                    // method file left from an earlier run does not block the copy.
                    if (System.IO.File.Exists(destMethodCopy))
                    {
                        System.IO.File.SetAttributes(destMethodCopy, FileAttributes.Normal);
                        System.IO.File.Delete(destMethodCopy);
                    }

                    System.IO.File.Copy(srcMethodCopy,
                                        destMethodCopy,
                                        true);

                    // Input files are generated and the operation is registered only for these two
                    // study types; every type still saves its settings.
                    if(this.m_StudyType == "WorklistImport" || this.m_StudyType == "WorklistOnly")
                    {
                        //Generate the Quant input files based on the selections done by the user
                        GenerateQuantInputFiles();

                        //Update the StudyInfo xml with the operation
                        UpdateStudyDataAccessor();
                    }
                    //Save all the selections done by the user.
                    SaveAppFile();
                }

                return true;
            }
            catch (System.Exception exc)
            {
                TraceMe.TraceException(Constants.THISCODE_BLOCK, functionName, exc.ToString());
                errorMessage = exc.Message;
                return false;
            }
            finally
            {
                TraceMe.Exit(Constants.THISCODE_BLOCK, functionName);
            }
        }

        /// <summary>
        /// Read necessary settings before this wizard page is initialized with UI components.
        /// This is executed before initialize, hence its not wise to perform data accessor functions.
        /// </summary>
        /// <param name="errorMessage">Error string if the read process fails</param>
        /// <returns>Returns true or false dependingf on execution result.</returns>
        public bool ReadData(out string errorMessage)
        {
            errorMessage = string.Empty;
            return true;
        }


        /// <summary>
        /// Release resources at the closure of wizard page
        /// </summary>
        public void Release()
        {
            string functionName = "WorklistQuantWizardPage.ITallalorStudyWizardPage.Release";

            TraceMe.Entry(Constants.THISCODE_BLOCK, functionName);
            try
            {
                TraceMe.Entry(Constants.THISCODE_BLOCK, functionName);
            }
            catch (System.Exception exc)
            {
                TraceMe.TraceException(Constants.THISCODE_BLOCK, functionName, exc.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(Constants.THISCODE_BLOCK, functionName);
            }          
        }

        /// <summary>
        /// Set the help file path to the UserControl.
        /// </summary>
        /// <param name="helpFilePath">Input help file path.</param>
        public void SetHelpFile(string helpFilePath)
        {
            string functionName = "WorklistQuantWizardPage.SetHelpFile";
            int debuglevel = Constants.THISCODE_BLOCK_LEVEL_3;

            TraceMe.Entry(debuglevel, functionName);

            try
            {
                // Save input help file path.              
                this.m_HelpFilePath = helpFilePath;
            }
            catch (System.Exception exc)
            {
                TraceMe.TraceException(debuglevel, functionName, exc.ToString());
                throw exc;
            }
            finally
            {
                TraceMe.Exit(debuglevel, functionName);
            }
        }

        /// <summary>
        /// Called when wizard page is loaded
        /// </summary>
        /// <param name="errorMessage">Error string in case of failure.</param>
        /// <returns>Returns boolean tru or false depending on execution result.</returns> 
        public bool Show(out string errorMessage)
        {
            string functionName = "WorklistQuantWizardPage.ITallalorStudyWizardPage.Show()";
            TraceMe.Entry(Constants.THISCODE_BLOCK,functionName);

            try
            {
                errorMessage = string.Empty;
                base.Show();
                return true;
            }
            catch (System.Exception exc)
            {
                TraceMe.TraceException(Constants.THISCODE_BLOCK, functionName, exc.ToString());
                errorMessage = exc.Message;
                return false;
            }
            finally
            {
                TraceMe.Exit(Constants.THISCODE_BLOCK, functionName);
            }
        }

        /// <summary>
        /// Validate all UI fields on the wizard page before navigating away from this page.
        /// </summary>
        /// <param name="errorMessage">Error string if the validate failed.</param>
        /// <returns>Function execution result.</returns>
        public bool Validate(out string errorMessage)
        {
            errorMessage = string.Empty;

            string functionName = "WorklistQuantWizardPage.ITallalorStudyWizardPage.Validate";
            TraceMe.Entry(Constants.THISCODE_BLOCK, functionName);

            try
            {
                String validationError = String.Empty;

                // The order of checks sets which message the user sees first: missing fields, then
                // the method folder, then the template, then any leftover red field.
                if (!ValidateUIFields(out validationError))
                {
                    errorMessage = validationError;
                    return false;
                }

                if (chkQuantAutomation.Checked)
                {
                    if (!ValidateMethodFilePath(out validationError))
                    {
                        errorMessage = validationError;
                        return false;
                    }
                }
                
                if (chkGenerateReport.Checked)
                {
                    if (!ValidateTemplateFile(out validationError))
                    {
                        errorMessage = validationError;
                        return false;
                    }
                }

                // Final check on the entire wizard page.
                // Just in case none of the validate events were triggered.
                if (IsWizardPageInErrorState())
                {
                    errorMessage = "There are one or more fields marked in red color are invalid.";
                    TraceMe.TraceInfo(Constants.THISCODE_BLOCK, functionName, errorMessage);
                    return false;
                }
            }
            catch (System.Exception exc)
            {
                TraceMe.TraceException(Constants.THISCODE_BLOCK, functionName, exc.ToString());
                errorMessage = exc.Message;
                return false;
            }
            finally
            {
                TraceMe.Exit(Constants.THISCODE_BLOCK, functionName);
            }

            return true;
        }

        /// <summary>
        /// Write the contents of this wizard page to the internal write buffer.
        /// </summary>
        /// <param name="errorMessage">Error string if the write operation failed.</param>
        /// <returns>Return boolean indicating execution result.</returns>
        public bool WriteData(out string errorMessage)
        {
            errorMessage = string.Empty;
            return true;
        }

        #endregion

        #region ITallalorPicComplianceSupport Members

        public void LaunchAuditTrailViewer(string bstrObjectPath)
        {
            // No audit trail selection feature is available.
        }

        /// <summary>
        /// This method gets the Compliance object required by compliance pipe.
        /// </summary>
        public void SetComplianceObjects(ref object pCompliance, ref object pSecurity)
        {
            string functionName = "WorklistQuantWizardPage.SetComplianceObjects";
            TraceMe.Entry(Constants.THISCODE_BLOCK, functionName);

            try
            {
                this.m_Compliance = pCompliance as Agilent.MSAcquisition.Compliance.ITallalorCompliance;
                this.m_Security = pSecurity as Agilent.MSAcquisition.Compliance.ITallalorSecurity;
            }
            catch (System.Exception exc)
            {
                TraceMe.TraceException(Constants.THISCODE_BLOCK, functionName, exc.ToString());
                throw new ArgumentException();
            }
            finally
            {
                TraceMe.Exit(Constants.THISCODE_BLOCK, functionName);
            }
        }

        #endregion       
    }
}
