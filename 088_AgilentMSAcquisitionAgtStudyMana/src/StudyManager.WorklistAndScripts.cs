/*
 * Decides whether a study's acquisition worklist can be edited, opens the worklist editor, and
 * keeps the standby script settings in step between the study engine's XML settings and the form's
 * controls. The worklist check joins the selected grid row's Path and Name cells, loads that
 * study's operations and takes the path of the first ACQUISITION operation. Standby settings
 * travel as one XML string from m_ifcStudyEngine: UpdateStandbyScriptControls copies it into the
 * checkbox, the wait text and m_scriptInfo, and UpdateStanbyScriptSettings builds or updates the
 * StandbyScript element from those controls and writes the whole string back. Other helpers read
 * registry versions, show a splash or about box, display error messages and dispose components.
 */
using System;
using System.Data;
using System.Resources;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Microsoft.Win32;

using Agilent.MassSpectrometry.LCMSAcquisition.AgtStudyInfoRW;
using AGTPICAPPPLUGINIFCLib;

using AGTPICSYSSERVICESLib;
using AGTPICWORKLISTLib;

using AgtPicLayout;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyComErrorCodes;


using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using AGTPICWORKLISTUILib;
using Microsoft.SqlServer.Server;
using Agilent.MassSpectrometry.CommonControls.LansaLio;
using Microsoft.Win32.SafeHandles;
using Agilent.MassSpectrometry.LCMSAcquisition.RalvoRo;
using IAgtVoyScriptInfo = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyScriptInfo;
using AgtVoyScriptInfo = Agilent.MassSpectrometry.LCMSAcquisition.RalvoRo.TallalorVoyScriptInfo;
using System.Xml;
using System.Xml.Schema;
 
namespace Agilent.MSAcquisition.AgtStudyManager
{
    public partial class StudyManager : Form
    {
        /// <summary>
        /// Handle the Editing of current study for "Edit Worklist From Study" option
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="grid"></param>
        private static void EnableDisableEditWorklistFromStudy(Object sender, UltraGrid grid)
        {
            // Any failure here is only traced and not rethrown, so a bad selection or an
            // unreadable study leaves the menu item in whatever state it already had.
            try
            {
                // Entry trace
                TraceMe.Entry(3, "frmStudyManager::EnableDisableEditWorklistFromStudy");

                // Get the selected study path
                UltraGridRow studyFilePath = grid.Selected.Rows[0];
                // Only the first selected row is used, so with several rows selected the others
                // are ignored; with none selected the indexer throws and the catch below traces
                // it.
                UltraGridCell studyPath = studyFilePath.Cells["Path"];
                UltraGridCell studyName = studyFilePath.Cells["Name"];
                string filePath = studyPath.Text;
                // The study folder is the row's Path joined with its Name, e.g. Path "Studies" and
                // Name "Run1" give "Studies\Run1".
                filePath = Path.Combine(filePath, studyName.Text);

                // Returns an empty string when the folder is missing or the study has no
                // ACQUISITION operation; File.Exists of an empty string is false, so either case
                // disables the menu item.
                string acqWorklist = GetWorklistNameFromSelectedStudy(filePath);

                // The cast gives null when the sender is not a menu item, which is why the
                // disabling branch checks for null first.
                ToolStripMenuItem mnu = sender as ToolStripMenuItem;
                // if acquisition worklist is selected for current study, enable Edit worklist from study
                if (!File.Exists(acqWorklist))
                {
                    if (mnu != null)
                        mnu.Enabled = false;
                }
                else
                    mnu.Enabled = true;
                
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "frmStudyManager::EnableDisableEditWorklistFromStudy", "Error: " + ex.Message);
            }
            finally
            {
                TraceMe.Exit(3, "frmStudyManager::EnableDisableEditWorklistFromStudy");
            }
        }

        /// <summary>
        /// Handle the Editing of current study (Updates Edit Worklist form for "Edit Worklist From Study" option )
        /// </summary>
        private void EnableDisableEditCurrentStudyOption()
        {
            // Unlike the grid-based check above, this one looks at the current study text boxes
            // and rethrows after tracing.
            try
            {
                // Entry trace
                TraceMe.Entry(3, "frmStudyManager::EnableDisableEditCurrentStudyOption");

                // An empty name or path always disables the item. With both filled it is enabled
                // only when m_EditStudyPrivilege is set; without the privilege the item keeps its
                // previous state rather than being turned off.
                if (string.IsNullOrEmpty(txtStudyName.Text) || string.IsNullOrEmpty(txtStudyPath.Text))
                    this.mnuEditWklstFrmStudy.Enabled = false;
                else if (m_EditStudyPrivilege)
                    this.mnuEditWklstFrmStudy.Enabled = true;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "frmStudyManager::EnableDisableEditCurrentStudyOption", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                // Exit trace
                TraceMe.Exit(3, "frmStudyManager::EnableDisableEditCurrentStudyOption");
            }
        }

        /// <summary>
        /// Shows the worklist editor for the given study
        /// </summary>
        private void ShowWorklistEditor(string studyPath, StudyType studyType)
        {
            try
            {
                // Entry trace
                TraceMe.Entry(3, "frmStudyManager::ShowWorklistEditor");

                // Editing the worklist file attached with study. User can change the sample info here.
                frmEditWorklist frmEditWklist = new frmEditWorklist(
                        studyPath,
                        m_ifcStudyEngine,
                        studyType);

                // The message comes from the resource file, so the trace and caller see localized
                // text.
                if (frmEditWklist == null)
                    throw new Exception(Properties.Resources.IDS_WORKLIST_CANNOT_CREATED);
                // ComplianceOn is assigned before Initialize is called; when m_AgtCompliance is
                // null the form keeps its own default.
                if (m_AgtCompliance != null)
                {
                    frmEditWklist.ComplianceOn = m_AgtCompliance.IsComplianceOn();
                }
                // Initialize, the modal ShowDialog with this form as owner, and Shutdown run in
                // that order; Shutdown is reached only after the dialog closes normally.
                frmEditWklist.Initialize();
                frmEditWklist.ShowDialog((IWin32Window)this);
                frmEditWklist.Shutdown();
                frmEditWklist = null;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "frmStudyManager::ShowWorklistEditor", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                // Exit trace
                TraceMe.Exit(3, "frmStudyManager::ShowWorklistEditor");
            }
        }

        /// <summary>
        /// Saves the Standby settings
        /// </summary>
        /// <param name="scriptInfo"></param>
        private void UpdateStanbyScriptSettings(IAgtVoyScriptInfo scriptInfo)
        {
            try
            {
                // Entry trace
                TraceMe.Entry(3, "frmStudyManager::UpdateStanbyScriptSettings");

                string studyEngSettings;
                // The settings arrive as one XML string whose root is StudyEngineConfiguration;
                // the whole document is edited in memory and written back at the end.
                m_ifcStudyEngine.GetStudyEngSettings(out studyEngSettings);

                XmlDocument xDoc = new XmlDocument();
                xDoc.LoadXml(studyEngSettings);
                XmlNode standbyscriptNode = xDoc.SelectSingleNode("StudyEngineConfiguration/StandbyScript");

                //Create the node
                if (standbyscriptNode == null)
                {
                    // First save: a complete StandbyScript element built from the controls and
                    // scriptInfo is appended as the last child of the root, which must exist or
                    // AppendChild is called on null and the exception is traced and rethrown.
                    standbyscriptNode = GetScriptXmlNode(scriptInfo, xDoc);
                    XmlNode studySettingsNode = xDoc.SelectSingleNode("StudyEngineConfiguration");
                    studySettingsNode.AppendChild(standbyscriptNode);
                }
                else    
                    UpdateScriptNode(standbyscriptNode, scriptInfo, xDoc);

                // The full document, not just the standby part, is written back, so other settings
                // in the string are kept as they were loaded.
                m_ifcStudyEngine.SetStudyEngSettings(xDoc.InnerXml);
                
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "frmStudyManager::UpdateStanbyScriptSettings", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                // Exit trace
                TraceMe.Exit(3, "frmStudyManager::UpdateStanbyScriptSettings");
            }
        }

        /// <summary>
        /// Reverses UpdateStanbyScriptSettings: fills chkEnableStandbyScript, txtWaitFor, txtScript
        /// and m_scriptInfo from the StandbyScript element. It expects StandbyScript,
        /// ExecuteScript, WaitTime, ScriptInfo and every ScriptInfo child to exist; a missing one
        /// gives a null reference that is traced and rethrown.
        /// </summary>
        private void UpdateStandbyScriptControls()
        {
            try
            {
                // Entry trace
                TraceMe.Entry(3, "frmStudyManager::UpdateStandbyScriptControls");

                string studyEngSettings;
                m_ifcStudyEngine.GetStudyEngSettings(out studyEngSettings);

                XmlDocument xDoc = new XmlDocument();
                xDoc.LoadXml(studyEngSettings);
                XmlNode standbyscriptNode = xDoc.SelectSingleNode("StudyEngineConfiguration/StandbyScript");

                XmlNode executeScriptNode = standbyscriptNode.SelectSingleNode("ExecuteScript");

                // The flag is cleared while the controls are filled and set back to true only at
                // the end, so if any step below throws it remains false.
                m_UpdateStadByScriptSettings = false;
                // Only the exact text "-1" checks the box; "0", "1" or an empty value all leave it
                // unchecked, matching the "-1"/"0" values written by the save methods.
                chkEnableStandbyScript.Checked = executeScriptNode.InnerText.Equals("-1") ? true : false;

                XmlNode waitTimeNode = standbyscriptNode.SelectSingleNode("WaitTime");
                txtWaitFor.Text=waitTimeNode.InnerText ;

                // A fresh script info object is filled and then replaces m_scriptInfo, so the
                // previous object is not changed.
                IAgtVoyScriptInfo xmlScriptInfo= new AgtVoyScriptInfo();
                XmlNode xmlScriptInfoNode = standbyscriptNode.SelectSingleNode("ScriptInfo");

                XmlNode displayStringNode = xmlScriptInfoNode.SelectSingleNode("DisplayString");
                XmlNode engineNameNode = xmlScriptInfoNode.SelectSingleNode("EngineName");
                XmlNode projectNameNode = xmlScriptInfoNode.SelectSingleNode("ProjectName");
                XmlNode moduleNameNode = xmlScriptInfoNode.SelectSingleNode("ModuleName");
                XmlNode procedureNameNode = xmlScriptInfoNode.SelectSingleNode("ProcedureName");
                XmlNode inParameterNode = xmlScriptInfoNode.SelectSingleNode("InParameter");

                xmlScriptInfo.DisplayString = displayStringNode.InnerText;
                xmlScriptInfo.EngineName = engineNameNode.InnerText;
                xmlScriptInfo.InParameter = inParameterNode.InnerText;
                xmlScriptInfo.ModuleName = moduleNameNode.InnerText;
                xmlScriptInfo.ProcedureName = procedureNameNode.InnerText;
                xmlScriptInfo.ProjectName = projectNameNode.InnerText;
                m_scriptInfo = xmlScriptInfo;
                // The text box shows the DisplayString, the same value stored in
                // m_scriptInfo.DisplayString.
                txtScript.Text = displayStringNode.InnerText;
                m_UpdateStadByScriptSettings = true;
                
            
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "frmStudyManager::UpdateStandbyScriptControls", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "frmStudyManager::UpdateStandbyScriptControls");
            }
        }

        /// <summary>
        /// update node values with the current script information for settings
        /// </summary>
        /// <param name="standbyScriptNode"></param>
        /// <param name="scriptInfo"></param>
        /// <param name="xDoc"></param>
        private void UpdateScriptNode(XmlNode standbyScriptNode, IAgtVoyScriptInfo scriptInfo, XmlDocument xDoc)
        {
            try
            {
                // Entry trace
                TraceMe.Entry(3, "frmStudyManager::UpdateScriptNode");

                // ExecuteScript and WaitTime are overwritten in place from the controls; the
                // method expects both children to exist.
                XmlNode execuateScript = standbyScriptNode.SelectSingleNode("ExecuteScript");
                execuateScript.InnerText  = this.chkEnableStandbyScript.Checked ? "-1" : "0";

                XmlNode waitTimeNode = standbyScriptNode.SelectSingleNode("WaitTime");
                waitTimeNode.InnerText = this.txtWaitFor.Text ;                

                XmlNode scriptInfoNode = standbyScriptNode.SelectSingleNode("ScriptInfo");
                // The new ScriptInfo is built before the old one is removed, so the element is
                // replaced as a whole rather than edited field by field, and it ends up as the
                // last child of StandbyScript.
                XmlNode xmlNode = GetScriptInfoNode(scriptInfo, xDoc);
                standbyScriptNode.RemoveChild(scriptInfoNode);
                standbyScriptNode.AppendChild(xmlNode);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "frmStudyManager::UpdateScriptNode", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                // Exit trace
                TraceMe.Exit(3, "frmStudyManager::UpdateScriptNode");
            }
        }

        /// <summary>
        /// Builds a new StandbyScript element with ExecuteScript, WaitTime and ScriptInfo children
        /// in that order; the node belongs to xDoc but is not attached, the caller appends it.
        /// </summary>
        private XmlNode GetScriptXmlNode(IAgtVoyScriptInfo scriptInfo, XmlDocument xDoc)
        {
            
            try
            {
                TraceMe.Entry(3, "frmStudyManager::GetScriptXmlString");

                XmlNode xmlExecuteScript = xDoc.CreateElement("ExecuteScript");
                XmlNode xmlWaitTime = xDoc.CreateElement("WaitTime");

                XmlNode xmlScriptInfo = GetScriptInfoNode(scriptInfo, xDoc);
                // A checked box is stored as "-1" and an unchecked one as "0", the pair
                // UpdateStandbyScriptControls reads back.
                XmlText xmlText = xDoc.CreateTextNode(this.chkEnableStandbyScript.Checked ? "-1" : "0");
                xmlExecuteScript.AppendChild(xmlText);

                // The wait time is stored as the raw text box text, with no numeric check here.
                xmlText = xDoc.CreateTextNode(this.txtWaitFor.Text);
                xmlWaitTime.AppendChild(xmlText);

                XmlNode xmlStandbyScript = xDoc.CreateElement("StandbyScript");
                xmlStandbyScript.AppendChild(xmlExecuteScript);
                xmlStandbyScript.AppendChild(xmlWaitTime);
                xmlStandbyScript.AppendChild(xmlScriptInfo);
                return xmlStandbyScript;
                
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "frmStudyManager::GetScriptXmlString", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "frmStudyManager::GetScriptXmlString");
            }
        }

        /// <summary>
        /// Static and shared by the create and update paths, so both always write the same six
        /// children: DisplayString, EngineName, ProjectName, ModuleName, ProcedureName and
        /// InParameter.
        /// </summary>
        private static XmlNode GetScriptInfoNode(IAgtVoyScriptInfo scriptInfo, XmlDocument xDoc)
        {
            try
            {
                TraceMe.Entry(5, "frmStudyManager::GetScriptInfoNode");

                XmlNode xmlDisplayString = xDoc.CreateElement("DisplayString");
                XmlNode xmlEngineName = xDoc.CreateElement("EngineName");
                XmlNode xmlProjetName = xDoc.CreateElement("ProjectName");
                XmlNode xmlModuleName = xDoc.CreateElement("ModuleName");
                XmlNode xmlProcedureName = xDoc.CreateElement("ProcedureName");
                XmlNode xmlInParameter = xDoc.CreateElement("InParameter");

                // Values go in as text nodes, so characters such as < or & are escaped when the
                // document is serialized instead of being read as markup.
                XmlText xmlText = xDoc.CreateTextNode(scriptInfo.DisplayString);
                XmlText xmlText1 = xDoc.CreateTextNode(scriptInfo.EngineName);
                XmlText xmlText2 = xDoc.CreateTextNode(scriptInfo.ProjectName);
                XmlText xmlText3 = xDoc.CreateTextNode(scriptInfo.ModuleName);
                XmlText xmlText4 = xDoc.CreateTextNode(scriptInfo.ProcedureName);
                XmlText xmlText5 = xDoc.CreateTextNode(scriptInfo.InParameter);

                xmlDisplayString.AppendChild(xmlText);
                xmlEngineName.AppendChild(xmlText1);
                xmlProjetName.AppendChild(xmlText2);
                xmlModuleName.AppendChild(xmlText3);
                xmlProcedureName.AppendChild(xmlText4);
                xmlInParameter.AppendChild(xmlText5);

                // The reader finds each child by name, so this order affects only the saved
                // layout, not how it is read back.
                XmlNode xmlScriptInfo = xDoc.CreateElement("ScriptInfo");
                xmlScriptInfo.AppendChild(xmlDisplayString);
                xmlScriptInfo.AppendChild(xmlEngineName);
                xmlScriptInfo.AppendChild(xmlProjetName);
                xmlScriptInfo.AppendChild(xmlModuleName);
                xmlScriptInfo.AppendChild(xmlProcedureName);
                xmlScriptInfo.AppendChild(xmlInParameter);
                return xmlScriptInfo;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(5, "frmStudyManager::GetScriptInfoNode", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "frmStudyManager::GetScriptInfoNode");
            }
        }

        /// <summary>
        /// Returns the Worklist file name corresponds to current selected study
        /// </summary>
        /// <param name="studyPath"></param>
        /// <returns></returns>
        private static string GetWorklistNameFromSelectedStudy(string studyPath)
        {
            // Any failure, including a load error, is rethrown as a new exception whose message is
            // the formatted resource text with the original message, keeping the original as the
            // inner exception.
            try
            {
                IAgtStudyInfoRW ifcStudyInfoRW = new AgtStudyInfoRW();

                string worklistPath = string.Empty;

                try
                {
                    // A missing folder is not an error: the method just returns the empty string.
                    if (System.IO.Directory.Exists(studyPath))
                    {
                        ifcStudyInfoRW.LoadStudy(studyPath);

                        // Opertaion string for enumeration of operation
                        string[] sOperationStrings;
                        // Path array for enumeration of operation
                        string[] sOperationPaths;
                        double[] operationTimes, operationSampleTimes;

                        // The four arrays are parallel; index i of sOperationStrings matches index
                        // i of sOperationPaths.
                        ifcStudyInfoRW.GetStudyOperations(out sOperationStrings, out sOperationPaths, out operationTimes, out operationSampleTimes);

                        int count = 0;
                        foreach (string operation in sOperationStrings)
                        {
                            // The match ignores case, so "Acquisition" also counts; only the first
                            // matching operation is used, e.g. operations {"PREP", "ACQUISITION"}
                            // with paths {"a", "b"} give "b".
                            if (operation.Equals("ACQUISITION", StringComparison.CurrentCultureIgnoreCase))
                            {
                                worklistPath = sOperationPaths[count];
                                break;
                            }    
                            count++;
                        }                    
                    }
                }
                finally
                {
                    // Only the local reference is dropped here; this block runs whether or not the
                    // load succeeds.
                    ifcStudyInfoRW=null;
                }

                return worklistPath;
            }
            catch (Exception ex)
            {
                throw new Exception(Utilities.FormatString(Properties.Resources.IDS_ERR_GET_WORKLISTNAME_FAILED, ex.Message), ex);
    

            }
        }

        /// <summary>
        /// Show status panel
        /// </summary>
        private void ShowSplashScreen(bool isAboutBox)
        {
            try
            {
                // Entry trace
               TraceMe.Entry(5, "frmStudyManager::ShowSplashScreen");

                // Each call creates a new SplashScreen and replaces the reference in
                // m_ifcSplashScreen, so only the latest one stays reachable through that field.
                m_ifcSplashScreen = new SplashScreen();
                m_ifcSplashScreen.FontStyle = FontStyle.Bold;
                // The same object either shows as an about box or as a plain splash, depending on
                // the caller's flag.
                if (isAboutBox)
                    m_ifcSplashScreen.ShowAboutBox();
                else
                    m_ifcSplashScreen.Show();
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(5, "frmStudyManager::ShowSplashScreen", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                // Exit trace
                TraceMe.Exit(5, "frmStudyManager::ShowSplashScreen");
            }
        }

      

        /// <summary>
        /// Reads the platform and acquisition versions from the registry
        /// </summary>
        /// <param name="msVersion"></param>
        /// <param name="acqVersion"></param>
        private static void GetMSandAcqVersion(ref string msVersion, ref string acqVersion)
        {
            // Both keys are declared outside the try so the finally block can close whatever was
            // opened.
            RegistryKey Key = null;
            RegistryKey HSKey = null;

            try
            {
                TraceMe.Entry(3, "frmStudyManager::GetMSandAcqVersion");

                Key = Registry.LocalMachine;
                HSKey = Key.OpenSubKey("SOFTWARE\\Agilent\\MassHunter\\Workstation\\Acq\\Version");

                // When the subkey or a value is missing, the ref parameters keep what the caller
                // passed in, so callers should preload their defaults.
                if (HSKey != null)
                {
                    // check the platform version
                    object versionValue = HSKey.GetValue("PLATFORM");
                    // Registry values of any type are turned into strings with ToString.
                    if (versionValue != null)
                        msVersion = versionValue.ToString();

                    // check the acq version
                    versionValue = HSKey.GetValue("RELEASE");
                    if (versionValue != null)
                        acqVersion = versionValue.ToString();
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "frmStudyManager::GetMSandAcqVersion", "Error: " + ex.ToString());
                throw;
            }
            finally
            {
                // Both handles are closed in finally, so they are released even when reading a
                // value throws.
                if (Key != null)
                {
                    Key.Close();
                    Key = null;
                }

                if (HSKey != null)
                {
                    HSKey.Close();
                    HSKey = null;
                }
                TraceMe.Exit(3, "frmStudyManager::GetMSandAcqVersion");
            }
        }

       
        /// <summary>
        /// This function gets called to display the message information
        /// </summary>
        /// <param name="errorCode"></param>
        /// <param name="ex"></param>
        private void DisplayErrorMessage(int errorCode, Exception ex)
        {
            // The function name is kept in one local so the entry, exception and exit traces all
            // use the same text.
            string functionToCheckMsg = "frmStudyManager.DisplayErrorMessage()";
            TraceMe.Entry(3, functionToCheckMsg);
            try
            {                
                // Two known error codes get fixed resource messages; the connection failure also
                // tells the user to check the logbook on a second line.
                switch (errorCode)
                {
                    // instrument connection failed
                    case ComErrorCodes.Error_Specific_User_Instr_Connect_Fail:
                        MessageBox.Show(Properties.Resources.IDS_ERR_INSTRUMENT_CONNECTION_FAILED + System.Environment.NewLine + Properties.Resources.IDS_STR_CHECK_LOGBOOK, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        break;

                    // instrument not configured
                    case ComErrorCodes.Error_Specific_User_No_Instr_Config:
                        MessageBox.Show(Properties.Resources.IDS_ERR_INSTRUMENT_NOT_CONFIGURED, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        break;

                    // Every other code shows the exception's own message, so ex must not be null
                    // on this path; all boxes use the form's Text as the caption and a warning
                    // icon.
                    default:
                        MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        break;
                }
            }
            catch (Exception exc)
            {
                // Failures while showing the box are traced with the full exception text and
                // rethrown.
                TraceMe.TraceException(3, functionToCheckMsg, exc.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(3, functionToCheckMsg);
            }

        }


        #region Clean up any resources being used.
        /// <summary>
        /// Disposes the components container only for an explicit dispose (disposing true) and when
        /// it exists, then always lets the base Form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
   
    }
}
