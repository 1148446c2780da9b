/*
 * Loads, edits and saves two XML documents that describe a qualitative data-analysis method stored
 * under DaMethod\Qual inside a method folder, and launches an analysis executable on that method.
 * LoadMethodInfo fills both documents from info.xml and method.xml, or from built-in templates,
 * and must run before the field getters, updaters and SaveMethodInfo touch them; SaveMethodInfo
 * writes both back. Field lookups try the AutomationInfo section of the info document first and
 * fall back to the MethodInfo section of the method document. OpenMethodInAnalysisSoftware writes
 * a one-line script into a temp folder and starts the executable found through a registry value,
 * passing it the script path. Globals holds the shared file names, relative paths, registry names
 * and XPath strings.
 */
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorMethodDADefinitions;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;
using System.Xml;

namespace Agilent.MassSpectrometry.LCMSAcquisition.RalveZo
{
    internal class Globals
    {
        public const string TRACEKEY_METHODDAQUAL = "MethodDAQual";

        public const string FILENAME_INFO_XML = "info.xml";
        public const string FILENAME_METHOD_XML = "method.xml";
        public const string FILENAME_QUALITATIVE_XML = "qualitative.xml";

        /// <summary>
        /// The folder that SaveMethodInfo creates; the three PATH_*_FILE constants below repeat
        /// this prefix literally, so they must be changed together with it.
        /// </summary>
        public const string PATH_DAMETHOD_QUAL = "DaMethod" + "\\" + "Qual";
        public const string PATH_QUALINFO_FILE = "DaMethod\\Qual\\info.xml";
        public const string PATH_QUALMETHOD_FILE = "DaMethod\\Qual\\method.xml";
        public const string PATH_QUALITATIVE_XMLFILE = "DaMethod\\Qual\\qualitative.xml";
        /// <summary>
        /// Folder name under the user's temp path, deleted and recreated on each launch of the
        /// analysis executable.
        /// </summary>
        public const string PATH_QUALTEMPSCRIPT_FOLDER = "QualTempScripts";
        public const string QUAL_SCRIPT_FILENAME = "script.txt";
        /// <summary>
        /// QUAL_SCRIPT and QUAL_SCRIPT_EXT build the fallback names script0.txt, script1.txt and so
        /// on when script.txt is still present.
        /// </summary>
        public const string QUAL_SCRIPT = "script";
        public const string QUAL_SCRIPT_EXT = ".txt";

        /// <summary>
        /// Subkey opened under HKEY_LOCAL_MACHINE; its AutomationHome value is the install root, to
        /// which STR_ARCHER_BIN and STR_ARCHER_EXE are appended.
        /// </summary>
        public const string AGTPIC_AGILENT_MASSHUNTER_QUAL = @"SOFTWARE\Agilent\MassHunter\Workstation\Qual";
        public const string AGTPIC_QUAL_AUTOMATION_HOME = "AutomationHome";
        public const string STR_ARCHER_BIN = "bin";
        public const string STR_ARCHER_EXE = "TallalorQual.exe";

        /// <summary>
        /// These two prefixes end in a slash so a field name can be appended directly, e.g.
        /// "//AutomationInfo/" + "WorklistAutomation".
        /// </summary>
        public const string XPATH_AUTOMATIONINFO = @"//AutomationInfo/";
        public const string XPATH_NODE_AUTOMATIONINFO = @"//AutomationInfo";
        public const string XPATH_METHODINFO = @"//MethodInfo/";
        /// <summary>
        /// Matches the element anywhere in the document; used only to read the older info layout
        /// that has no AutomationInfo node.
        /// </summary>
        public const string XPATH_WORKLISTAUTOMATION = "//WorklistAutomation";
        public const string XPATH_AUTOINFO_WORKLISTAUTOMATION = "//AutomationInfo/WorklistAutomation";
        public const string XPATH_METHODOPTION = "//MethodInfo/MethodOption";
        public const string XPATH_CHANGETOMETHOD = "//MethodInfo/ChangeToMethod";
        public const string XPATH_METHODMESSAGE = "//MethodInfo/MethodMessage";
        public const string NODE_CHANGETOGDHHETHOD = "ChangeToMethod";
        public const string NODE_METHODMESSAGE = "MethodMessage";
        public const string NODE_METHODCOPIEDAT = "MethodCopiedAt";
        public const string NODE_METHODOPTION = "MethodOption";
        public const string NODE_WORKLISTAUTOMATION = "WorklistAutomation";
        /// <summary>
        /// MethodOption values; LoadMethodInfo forces Copy when qualitative.xml already exists in
        /// the method folder.
        /// </summary>
        public const string METHODOPTION_COPY = "Copy";
        public const string METHODOPTION_LINK = "Link";
        public const string TRUE_STR = "1";
        public const string FALSE_STR = "0";
    }
    internal class MethodDAQualHelpID
    {
        public const long HLP_METHOD_DA_QUAL = 53000;
        public const long HLP_METHOD_DA_QUAL_METHBROWSEDLG = HLP_METHOD_DA_QUAL + 821;
    }

    #region MethodDAQualRW Class

    /// <summary>
    /// The two documents persist between interface calls, and a later LoadMethodInfo reloads them
    /// in place rather than creating new ones.
    /// </summary>
    public class MethodDAQualRW : ITallalorMethodDARW
    {
        /// <summary>
        /// Contents of info.xml (AutomationInfo fields); null until LoadMethodInfo or
        /// NewAutomationInfo runs.
        /// </summary>
        XmlDocument m_XDocAutomationInfo = null;
        /// <summary>
        /// Contents of method.xml (MethodInfo fields such as MethodOption, ChangeToMethod and
        /// MethodMessage); null until loaded.
        /// </summary>
        XmlDocument m_XDocAutomationMethod = null;
        public MethodDAQualRW()
        {
            // Sets the trace module at construction so the entry, exit and exception traces of
            // every method are tagged with MethodDAQual.
            TraceMe.TR_SET_MODULE(Globals.TRACEKEY_METHODDAQUAL);
        }
        #region ITallalorMethodDARW interfaces
        void ITallalorMethodDARW.AddMethodInfoField(string name, string value)
        {
            string functionName = "MethodDAQualRW::ITallalorMethodDARW.AddMethodInfoField";
            TraceMe.Entry(TraceMe.TR_LEVEL_USER_1, functionName);
            try
            {
                throw new NotImplementedException();
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TR_LEVEL_USER_1, functionName, "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_LEVEL_USER_1, functionName);
            }
        }

        /// <summary>
        /// Returns only the method document serialized through InnerXml, not the info document;
        /// gives an empty string when nothing has been loaded yet.
        /// </summary>
        string ITallalorMethodDARW.GetMethodInfo()
        {
            string functionName = "MethodDAQualRW::ITallalorMethodDARW.GetMethodInfo";
            TraceMe.Entry(TraceMe.TR_LEVEL_USER_1, functionName);

            string strMethodInfo = string.Empty;
            try
            {
                if (m_XDocAutomationMethod != null)
                    strMethodInfo = m_XDocAutomationMethod.InnerXml;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TR_LEVEL_USER_1, functionName, "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_LEVEL_USER_1, functionName);
            }
            return strMethodInfo;
        }

        /// <summary>
        /// A name found in both documents yields the info.xml value because AutomationInfo is
        /// searched first; e.g. "MethodOption" is not under AutomationInfo, so
        /// "//MethodInfo/MethodOption" is tried next. The name is appended raw into the XPath, so
        /// it must be a valid element name.
        /// </summary>
        void ITallalorMethodDARW.GetMethodInfoField(string name, out string value)
        {
            value = string.Empty;
            string functionName = "MethodDAQualRW::ITallalorMethodDARW.GetMethodInfoField";
            TraceMe.Entry(TraceMe.TR_LEVEL_USER_1, functionName);
            try
            {
                //try to find the field in info.xml
                string strXPath = Globals.XPATH_AUTOMATIONINFO + name;
                XmlNode oNode = m_XDocAutomationInfo.SelectSingleNode(strXPath);
                if (oNode == null)
                {
                    //if the field is not found, try to find the field in method.xml
                    strXPath = Globals.XPATH_METHODINFO + name;
                    oNode = m_XDocAutomationMethod.SelectSingleNode(strXPath);
                }
                // When neither document has the field, oNode is null and this dereference throws,
                // which is traced and rethrown to the caller.
                value = oNode.InnerText;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TR_LEVEL_USER_1, functionName, "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_LEVEL_USER_1, functionName);
            }
        }

        /// <summary>
        /// Four outcomes: no info.xml loads both templates; info.xml without method.xml loads the
        /// info file and a template method set to Copy; both files load as stored, with the option
        /// switched to Copy only if qualitative.xml exists; an info.xml in the older layout is
        /// first rebuilt from the template.
        /// </summary>
        void ITallalorMethodDARW.LoadMethodInfo(string methodPath)
        {
            string functionName = "MethodDAQualRW::ITallalorMethodDARW.LoadMethodInfo";
            TraceMe.Entry(TraceMe.TR_LEVEL_USER_1, functionName);
            try
            {
                // The documents are created once and reused; Load and LoadXml replace their whole
                // content, so no state from a previous method survives.
                if (m_XDocAutomationInfo == null)
                    m_XDocAutomationInfo = new XmlDocument();
                if (m_XDocAutomationMethod == null)
                    m_XDocAutomationMethod = new XmlDocument();

                // The relative constant is appended to the folder, e.g. methodPath C:\M\a.m gives
                // C:\M\a.m\DaMethod\Qual\info.xml.
                string strQualInfoFilePath = Path.Combine(methodPath, Globals.PATH_QUALINFO_FILE);
                string strQualMethodFilePath = Path.Combine(methodPath, Globals.PATH_QUALMETHOD_FILE);

                if (File.Exists(strQualInfoFilePath))
                {
                    m_XDocAutomationInfo.Load(strQualInfoFilePath);
                    XmlNode oNode = m_XDocAutomationInfo.SelectSingleNode(Globals.XPATH_NODE_AUTOMATIONINFO);
                    if (oNode == null)
                    { //older info layout without the AutomationInfo node: create a new info and carry over the worklist automation value
                        // The worklist value must be read before NewAutomationInfo, because
                        // LoadXml discards the loaded tree and replaces it with the template.
                        XmlNode xnWorlistAutomation = m_XDocAutomationInfo.SelectSingleNode(Globals.XPATH_WORKLISTAUTOMATION);
                        string strWorkListAutomation = xnWorlistAutomation.InnerText;
                        NewAutomationInfo();
                        m_XDocAutomationInfo.SelectSingleNode(Globals.XPATH_AUTOINFO_WORKLISTAUTOMATION).InnerText = strWorkListAutomation;
                    }

                    if (File.Exists(strQualMethodFilePath))
                    {
                        m_XDocAutomationMethod.Load(strQualMethodFilePath);
                        // Only a non-Copy option such as Link is changed; the change stays in
                        // memory and reaches disk only through SaveMethodInfo.
                        if (m_XDocAutomationMethod.SelectSingleNode(Globals.XPATH_METHODOPTION).InnerText != Globals.METHODOPTION_COPY)
                        {
                            //if the qualitative.xml is already there, switch the method option to copy
                            string strQualitativeXmlPath = Path.Combine(methodPath, Globals.PATH_QUALITATIVE_XMLFILE);
                            if (File.Exists(strQualitativeXmlPath) == true)
                            {
                                m_XDocAutomationMethod.SelectSingleNode(Globals.XPATH_METHODOPTION).InnerText = Globals.METHODOPTION_COPY;
                                m_XDocAutomationMethod.SelectSingleNode(Globals.XPATH_CHANGETOMETHOD).InnerText = string.Empty;
                                // MethodMessage is set to the method folder itself and
                                // ChangeToMethod is cleared, the same three settings applied to a
                                // fresh template below.
                                m_XDocAutomationMethod.SelectSingleNode(Globals.XPATH_METHODMESSAGE).InnerText = methodPath;
                            }
                        }
                    }
                    else
                    {
                        NewAutomationMethod();
                        m_XDocAutomationMethod.SelectSingleNode(Globals.XPATH_METHODOPTION).InnerText = Globals.METHODOPTION_COPY;
                        m_XDocAutomationMethod.SelectSingleNode(Globals.XPATH_CHANGETOMETHOD).InnerText = string.Empty;
                        m_XDocAutomationMethod.SelectSingleNode(Globals.XPATH_METHODMESSAGE).InnerText = methodPath;
                    }
                }
                else
                {
                    // Here the templates are used as they are, so MethodOption keeps whatever
                    // value the template holds.
                    NewAutomationInfo();
                    NewAutomationMethod();
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TR_LEVEL_USER_1, functionName, "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_LEVEL_USER_1, functionName);
            }
        }

        /// <summary>
        /// Requires qualitative.xml in the method folder; without it a FileNotFoundException is
        /// thrown with the resource message formatted with methodPath.
        /// </summary>
        void ITallalorMethodDARW.OpenMethodInAnalysisSoftware(string methodPath)
        {
            string functionName = "MethodDAQualRW::ITallalorMethodDARW.OpenMethodInAnalysisSoftware";
            TraceMe.Entry(TraceMe.TR_LEVEL_USER_1, functionName);
            try
            {
                string strQualitativeXMLpath = Path.Combine(methodPath, Globals.PATH_QUALITATIVE_XMLFILE);
                if (!File.Exists(strQualitativeXMLpath))
                {
                    string error = Resource.IDS_ERR_QUALMETH_NOT_EXIST;
                    error = string.Format(error, methodPath);
                    throw new FileNotFoundException(error);
                }
                
                string scriptPath = string.Empty;
                string tempPath = Path.GetTempPath();
                tempPath = Path.Combine(tempPath, Globals.PATH_QUALTEMPSCRIPT_FOLDER);
                string strQUALScriptFilename = Globals.QUAL_SCRIPT_FILENAME;
                int indx = 0;
                // Because deletion can fail and leave files behind, the loop below picks a script
                // name that does not collide with a leftover file.
                if (Directory.Exists(tempPath))
                {
                    //delete the files before creating directory
                    //if we can't delete the files then we will just go ahead with the rest of the method
                    try
                    {
                        Directory.Delete(tempPath, true);
                    }
                    catch
                    { }
                }
                Directory.CreateDirectory(tempPath);
                // E.g. with script.txt and script0.txt left over: first pass sets script0.txt
                // (indx becomes 1), which exists, second pass sets script1.txt, which is free and
                // used.
                while (File.Exists(Path.Combine(tempPath, strQUALScriptFilename)))
                {
                    strQUALScriptFilename = Globals.QUAL_SCRIPT + indx + Globals.QUAL_SCRIPT_EXT;
                    indx++;
                }
                scriptPath = Path.Combine(tempPath, strQUALScriptFilename);

                TextWriter fd = new StreamWriter(scriptPath);
                // Writes a single call whose argument is a C# verbatim string, so backslashes in
                // methodPath need no escaping, e.g. CmdOpenDAMethod(@"C:\M\a.m");
                fd.WriteLine("CmdOpenDAMethod(@\"" + methodPath + "\");");
                fd.Close();

                string qualEXE_Path = string.Empty;
                string errorMessage = string.Empty;
                // The script is written before the executable is looked up, so a failed lookup
                // still leaves the script in the temp folder.
                bool getQualpathStatus = GetQualEXEPath(out qualEXE_Path, out errorMessage);
                if (!getQualpathStatus)
                {
                    // GetQualEXEPath reports failure through its return value, so it is turned
                    // into an exception here carrying the not-installed message.
                    throw new Exception(errorMessage);
                }
                // The script path is wrapped in quotes so a temp path with spaces reaches the
                // executable as one argument; Process.Start returns without waiting for it.
                ProcessStartInfo psi = new ProcessStartInfo()
                {
                    FileName = qualEXE_Path,
                    Arguments = "\"" + scriptPath + "\""
                };
                Process.Start(psi);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TR_LEVEL_USER_1, functionName, "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_LEVEL_USER_1, functionName);
            }
        }

        /// <summary>
        /// Creates DaMethod\Qual when missing and overwrites info.xml and method.xml; both
        /// documents must have been loaded first.
        /// </summary>
        void ITallalorMethodDARW.SaveMethodInfo(string methodPath)
        {
            string functionName = "MethodDAQualRW::ITallalorMethodDARW.SaveMethodInfo";
            TraceMe.Entry(TraceMe.TR_LEVEL_USER_1, functionName);
            try
            {
                string strTargetPath = Path.Combine(methodPath, Globals.PATH_DAMETHOD_QUAL);
                if (!Directory.Exists(strTargetPath))
                    Directory.CreateDirectory(strTargetPath);
                string strQualInfoFilePath = Path.Combine(strTargetPath, Globals.FILENAME_INFO_XML);
                string strQualMethodFilePath = Path.Combine(strTargetPath, Globals.FILENAME_METHOD_XML);

                m_XDocAutomationInfo.Save(strQualInfoFilePath);
                m_XDocAutomationMethod.Save(strQualMethodFilePath);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TR_LEVEL_USER_1, functionName, "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_LEVEL_USER_1, functionName);
            }
        }

        void ITallalorMethodDARW.SetSchemaPath(string SchemaPath)
        {
            string functionName = "MethodDAQualRW::ITallalorMethodDARW.SetSchemaPath";
            TraceMe.Entry(TraceMe.TR_LEVEL_USER_1, functionName);
            try
            {
                throw new NotImplementedException();
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TR_LEVEL_USER_1, functionName, "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_LEVEL_USER_1, functionName);
            }
        }

        /// <summary>
        /// Uses the same lookup order as GetMethodInfoField, so only an existing element is changed
        /// and nothing is added; the value is written to disk only by SaveMethodInfo.
        /// </summary>
        void ITallalorMethodDARW.UpdateMethodInfoField(string name, string value)
        {
            string functionName = "MethodDAQualRW::ITallalorMethodDARW.UpdateMethodInfoField";
            TraceMe.Entry(TraceMe.TR_LEVEL_USER_1, functionName);
            try
            {
                //try to find the field in info.xml
                string strXPath = Globals.XPATH_AUTOMATIONINFO + name;
                XmlNode oNode = m_XDocAutomationInfo.SelectSingleNode(strXPath);
                if (oNode == null)
                {
                    //if the field is not found, try to find the field in method.xml
                    strXPath = Globals.XPATH_METHODINFO + name;
                    oNode = m_XDocAutomationMethod.SelectSingleNode(strXPath);
                }
                oNode.InnerText = value;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TR_LEVEL_USER_1, functionName, "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_LEVEL_USER_1, functionName);
            }
        }
        #endregion
        /// <summary>
        /// Replaces the info document's content with the template XML string from resources;
        /// anything loaded before is discarded.
        /// </summary>
        private void NewAutomationInfo()
        {
            string functionName = "MethodDAQualRW::NewAutomationInfo";
            TraceMe.Entry(2, functionName);
            try
            {
                if (m_XDocAutomationInfo == null)
                    m_XDocAutomationInfo = new XmlDocument();

                m_XDocAutomationInfo.LoadXml(Resource.Info);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TR_LEVEL_USER_1, functionName, "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_LEVEL_USER_1, functionName);
            }
        }
        /// <summary>
        /// Replaces the method document's content with the template XML from resources, discarding
        /// what was loaded.
        /// </summary>
        private void NewAutomationMethod()
        {
            string functionName = "MethodDAQualRW::NewAutomationMethod";
            TraceMe.Entry(2, functionName);
            try
            {
                if (m_XDocAutomationMethod == null)
                    m_XDocAutomationMethod = new XmlDocument();

                m_XDocAutomationMethod.LoadXml(Resource.Method);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TR_LEVEL_USER_1, functionName, "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_LEVEL_USER_1, functionName);
            }
        }
        /// <summary>
        /// Returns false with the not-installed message, rather than throwing, when the registry
        /// key, the AutomationHome value or the executable is missing, or when any step throws. The
        /// executable is expected at AutomationHome\bin\TallalorQual.exe.
        /// </summary>
        private bool GetQualEXEPath(out string qualEXEPath, out string errorMessage)
        {
            string functionName = "MethodDAQualRW::GetQualEXEPath";
            TraceMe.Entry(3, functionName);
            bool result = true;
            qualEXEPath = string.Empty;
            errorMessage = string.Empty;
            RegistryKey oKey = null;
            try
            {
                string ArcherHome = string.Empty;
                // Opened read-only; null means the key is absent. The finally block closes it on
                // every path, including the early returns.
                oKey = Registry.LocalMachine.OpenSubKey(Globals.AGTPIC_AGILENT_MASSHUNTER_QUAL);
                if (oKey == null)
                {
                    result = false;
                    errorMessage = Resource.IDS_ERR_QUAL_NOT_INSTALLED;
                    return result;
                }

                object objKeyValue = oKey.GetValue(Globals.AGTPIC_QUAL_AUTOMATION_HOME);
                if (objKeyValue == null)
                {
                    result = false;
                    errorMessage = Resource.IDS_ERR_QUAL_NOT_INSTALLED;
                    return result;
                }
                ArcherHome = objKeyValue.ToString();

                // E.g. AutomationHome D:\Q yields D:\Q\bin followed by the STR_ARCHER_EXE file
                // name.
                qualEXEPath = Path.Combine(ArcherHome, Globals.STR_ARCHER_BIN);
                qualEXEPath = Path.Combine(qualEXEPath, Globals.STR_ARCHER_EXE);
                if (!File.Exists(qualEXEPath))//verify the executable is present
                {
                    // On this path qualEXEPath still holds the composed path even though false is
                    // returned, so callers must check the result before using it.
                    result = false;
                    errorMessage = Resource.IDS_ERR_QUAL_NOT_INSTALLED;
                    return result;
                }
            }
            catch (Exception ex)
            {
                result = false;
                errorMessage = Resource.IDS_ERR_QUAL_NOT_INSTALLED;
                TraceMe.TracePrint(TraceMe.TR_LEVEL_USER_1, functionName, "Exception:- " + ex.ToString());
            }
            finally
            {
                if (oKey != null)
                {
                    oKey.Close();
                    oKey = null;
                }
                TraceMe.Exit(TraceMe.TR_LEVEL_USER_1, functionName);
            }
            return result;
        }
    }
    #endregion
}
