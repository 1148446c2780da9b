/*
 * Reads, edits and writes the Quant automation settings of an acquisition method, held as two
 * in-memory XML documents for info.xml and method.xml under the method's DaMethod\Quant folder.
 * LoadMethodInfo must run first: it creates both documents and fills them from disk or from
 * default XML resources. GetMethodInfoField and UpdateMethodInfoField then look a name up in the
 * automation document before falling back to the method document, and SaveMethodInfo writes both
 * back. OpenMethodInAnalysisSoftware works apart from that state: it writes a temporary script
 * that imports the method and starts QuantAnalysis.exe, located through GetQuantEXEPath. Most
 * members trace entry and exit and rethrow exceptions after logging them.
 */
using System;
using System.Diagnostics;
using System.Xml;
using System.IO;

using Agilent.MassSpectrometry.LCMSAcquisition.TallalorMethodDADefinitions;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using TallalorVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex;
using ITallalorVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.IPelriBex;

namespace Agilent.MassSpectrometry.LCMSAcquisition.JalvoTec
{
    public class MethodDAQuantRW : ITallalorMethodDARW
    {
        /// <summary>
        /// Document for info.xml; null until LoadMethodInfo, which the field lookups and
        /// SaveMethodInfo rely on.
        /// </summary>
        private XmlDocument m_XDocAutomationInfo;
        /// <summary>
        /// Document for method.xml, searched only when a name is absent from the automation
        /// document; also null until LoadMethodInfo.
        /// </summary>
        private XmlDocument m_XDocAutomationMethod;

        public MethodDAQuantRW()
        {
            // Sets the trace module before any member traces, so entries from this class carry
            // Globals.TRACEKEY_METHODDAQUANT.
            TraceMe.TR_SET_MODULE(Globals.TRACEKEY_METHODDAQUANT);
        }

        #region ITallalorMethodDARW Members

        /// <summary>
        /// Throws NotSupportedException, as do GetMethodInfo and SetSchemaPath; in this class
        /// fields are read and changed only through GetMethodInfoField and UpdateMethodInfoField.
        /// </summary>
        void ITallalorMethodDARW.AddMethodInfoField(string name, string value)
        {
            throw new NotSupportedException();
        }

        string ITallalorMethodDARW.GetMethodInfo()
        {
            throw new NotSupportedException();
        }

        void ITallalorMethodDARW.GetMethodInfoField(string name, out string value)
        {
            // Starts as empty so the out parameter has a defined value before the lookup.
            value = string.Empty;

            string s_info = "MethodDAQuantRW::ITallalorMethodDARW.GetMethodInfoField";
            TraceMe.Entry(TraceMe._LEVEL_FUNCTION_, s_info);

            try
            {
                // Search Automation node first and if not found Method node.
                // Callers of this function should know what node to expect.

                string SelectNode = Globals.XPATH_AUTOMATIONINFO + name;
                // For name "Print" the query is "//AutomationInfo/Print", matching the first such
                // element at any depth; if both documents contain the name, the automation value
                // wins.
                XmlNode TempNode = m_XDocAutomationInfo.SelectSingleNode(SelectNode);

                if (TempNode == null)
                {
                    SelectNode = Globals.XPATH_METHODINFO + name;
                    // If this also returns null, reading InnerText below throws, and the catch
                    // traces and rethrows it, so a name found in neither document reaches the
                    // caller as an exception.
                    TempNode = m_XDocAutomationMethod.SelectSingleNode(SelectNode);                    
                }
                // this may return no value in case of error, caller should be able to check.
                value = TempNode.InnerText; 
            }
            catch (Exception Ex)
            {
                TraceMe.TracePrint(TraceMe._LEVEL_FUNCTION_, s_info, "Exception:- " + Ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe._LEVEL_FUNCTION_, s_info);
            }
        }

        void ITallalorMethodDARW.LoadMethodInfo(string methodPath)
        {
            string s_info = "MethodDAQuantRW::ITallalorMethodDARW.LoadMethodInfo";
            TraceMe.Entry(TraceMe._LEVEL_FUNCTION_, s_info);

            try
            {
                // Documents are created only once; later calls reuse them, and Load or LoadXml
                // replaces their contents, so reloading discards unsaved edits.
                if (m_XDocAutomationInfo == null)
                {
                    m_XDocAutomationInfo = new XmlDocument();
                }

                if (m_XDocAutomationMethod == null)
                {
                    m_XDocAutomationMethod = new XmlDocument();
                }

                // E.g. methodPath "C:\M.m" gives "C:\M.m\DaMethod\Quant\info.xml" and
                // "C:\M.m\DaMethod\Quant\method.xml".
                string strQuantInfoFilePath = Path.Combine(methodPath, Globals.PATH_QUANT_METH_INFO_XML);
                string strQuantMethodFilePath = Path.Combine(methodPath, Globals.PATH_QUANT_METHOD_XML);

                // Each file is handled on its own: a method with info.xml but no method.xml gets
                // the stored info plus default method settings.
                if (File.Exists(strQuantInfoFilePath) == true)
                {
                    m_XDocAutomationInfo.Load(strQuantInfoFilePath);
                }
                else
                {
                    // Create info.xml
                    NewAutomationInfo();
                }

                if (File.Exists(strQuantMethodFilePath))
                {
                    m_XDocAutomationMethod.Load(strQuantMethodFilePath);
                }
                else
                {
                    // Create method.xml
                    NewAutomationMethod();
                }
            }
            catch (Exception Ex)
            {
                TraceMe.TracePrint(TraceMe._LEVEL_FUNCTION_, s_info, "Exception:- " + Ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe._LEVEL_FUNCTION_, s_info);
            }
        }
        
        void ITallalorMethodDARW.OpenMethodInAnalysisSoftware(string methodPath)
        {
            string s_info = "MethodDAQuantRW::ITallalorMethodDARW.OpenMethodInAnalysisSoftware";
            TraceMe.Entry(TraceMe._LEVEL_FUNCTION_, s_info);

            // methodPath must be an existing file here, unlike LoadMethodInfo and SaveMethodInfo,
            // which take a method folder.
            try
            {
                // Check for Method existence
                if (!File.Exists(methodPath))
                {
                    string strMethodNotFoundError = string.Format(Resource.IDS_ERR_METH_NOT_EXIST, methodPath);
                    throw new FileNotFoundException(strMethodNotFoundError); // there may not be localization for FNFExceptions so add different message.
                }

                //To open method we need to launch the Quant EXE with the OpenMethod Script
                //which needs to be stored in a temp location

                //open quant script file
                string tempQuantScriptFile = string.Empty;
                // Scripts go to the user's temp folder under QuantTempScripts.
                string tempQuantScriptFilePath = Path.GetTempPath();

                //Create temporary scripts folder if not present
                tempQuantScriptFilePath = Path.Combine(tempQuantScriptFilePath, Globals.QUANT_TEMP_SCRIPT_FOLDER);                

                //Use the default name of open script file if not present else give a numbered name
                tempQuantScriptFile = Globals.QUANT_OPENMETH_SCRIPT;

                int tempQuantScriptFileIndex = 0;
                
                //Do a directory deletion here
                if (Directory.Exists(tempQuantScriptFilePath))
                {
                    // The whole folder, including scripts from earlier launches, is removed on
                    // each call; failures such as a file still held open are ignored so the launch
                    // can go on.
                    try
                    {
                        Directory.Delete(tempQuantScriptFilePath, true);
                    }
                    catch
                    {
                    }
                }
                // CreateDirectory succeeds whether or not the deletion did.
                Directory.CreateDirectory(tempQuantScriptFilePath);
                // Existing files remain only when deletion failed; e.g. if
                // QuantOpenMethod.quant.script and QuantOpenMethod0.quant.script remain, the loop
                // tries index 0, then 1, and settles on QuantOpenMethod1.quant.script.
                while (File.Exists(Path.Combine(tempQuantScriptFilePath, tempQuantScriptFile)))
                {
                    tempQuantScriptFile = "QuantOpenMethod" + tempQuantScriptFileIndex.ToString() + Globals.QUANT_SCRIPT_EXTENSION;
                    tempQuantScriptFileIndex++;
                }
                tempQuantScriptFile = Path.Combine(tempQuantScriptFilePath, tempQuantScriptFile);

                //Write quant script text to the temp file
                TextWriter writer = new StreamWriter(tempQuantScriptFile);
                // The script starts method editing, then imports methodPath; the path sits in a
                // verbatim string, so its backslashes need no escaping.
                writer.WriteLine("QuantStartMethodEditing();");
                writer.WriteLine("QuantImportMethodFromFile(@\"" + methodPath + "\");");
                // Closing flushes the script to disk before Quant is started to read it.
                writer.Close();

                string strQuantExePath = string.Empty;
                string strError = string.Empty;

                // get the QuantAnalysis.exe path using the Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoySystemHelper.dll.
                bool bGetQuantPath = GetQuantEXEPath(out strQuantExePath, out strError);
                // A failed lookup becomes a general exception carrying the message from
                // GetQuantEXEPath.
                if (bGetQuantPath == false)
                {
                    throw new Exception(strError);
                }

                //Start Quant with the Open script
                ProcessStartInfo pInfo = new ProcessStartInfo();
                pInfo.FileName = strQuantExePath;
                // Quoting the whole switch keeps a temp path with spaces as one argument, e.g.
                // "/script=C:\Temp Dir\QuantTempScripts\QuantOpenMethod.quant.script".
                pInfo.Arguments = "\"/script=" + tempQuantScriptFile + "\"";
                // Starts Quant without waiting, so this method returns while Quant may still be
                // reading the script; the file is left in place and only removed by the folder
                // deletion on a later call.
                System.Diagnostics.Process.Start(pInfo);

            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe._LEVEL_FUNCTION_, s_info, "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe._LEVEL_FUNCTION_, s_info);
            }
        }

        void ITallalorMethodDARW.SaveMethodInfo(string methodPath)
        {
            string s_info = "MethodDAQuantRW::ITallalorMethodDARW.SaveMethodInfo";
            TraceMe.Entry(TraceMe._LEVEL_FUNCTION_, s_info);

            try
            {
                // Creates DaMethod\Quant when missing, so a method never saved with Quant settings
                // can be saved; existing info.xml and method.xml are overwritten.
                string strQuantDirPath = Path.Combine(methodPath, Globals.PATH_DAMETHOD_QUANT);
                if (Directory.Exists(strQuantDirPath) == false)
                {
                    Directory.CreateDirectory(strQuantDirPath);
                }

                string strQuantInfoFilePath = Path.Combine(strQuantDirPath, Globals.FILENAME_INFO_XML);
                string strQuantMethodFilePath = Path.Combine(strQuantDirPath, Globals.FILENAME_METHOD_XML);

                // Requires LoadMethodInfo first, since both documents are null until then.
                m_XDocAutomationInfo.Save(strQuantInfoFilePath);
                m_XDocAutomationMethod.Save(strQuantMethodFilePath);
            }
            catch (Exception Ex)
            {
                TraceMe.TracePrint(TraceMe._LEVEL_FUNCTION_, s_info, "Exception:- " + Ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe._LEVEL_FUNCTION_, s_info);
            }
        }

        void ITallalorMethodDARW.SetSchemaPath(string SchemaPath)
        {
            throw new NotSupportedException();
        }
        
        void ITallalorMethodDARW.UpdateMethodInfoField(string name, string value)
        {
            string s_info = "MethodDAQuantRW::ITallalorMethodDARW.UpdateMethodInfoField";
            TraceMe.Entry(TraceMe._LEVEL_FUNCTION_, s_info);

            try
            {
                // Search Automation node first and if not found Method node.
                string SelectNode = Globals.XPATH_AUTOMATIONINFO + name;
                // Uses the same lookup order as GetMethodInfoField, so an element present in both
                // documents is changed only in the automation one.
                XmlNode TempNode = m_XDocAutomationInfo.SelectSingleNode(SelectNode);

                if (TempNode == null)
                {
                    SelectNode = Globals.XPATH_METHODINFO + name;
                    TempNode = m_XDocAutomationMethod.SelectSingleNode(SelectNode);
                }
                // The change stays in memory until SaveMethodInfo; a name found in neither
                // document throws here and is rethrown.
                TempNode.InnerText = value;
            }
            catch (Exception Ex)
            {
                TraceMe.TracePrint(TraceMe._LEVEL_FUNCTION_, s_info, "Exception:- " + Ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe._LEVEL_FUNCTION_, s_info);
            }
        }
        #endregion
        
        #region Private Helpers
        private void NewAutomationInfo()
        {
            string s_info = "MethodDAQuantRW::NewAutomationInfo";
            TraceMe.Entry(TraceMe._LEVEL_FUNCTIONDETAILED_, s_info);

            try
            {
                // The null check lets this run on its own, though LoadMethodInfo has already
                // created the document before calling it; LoadXml replaces any existing content.
                if (m_XDocAutomationInfo == null)
                {
                    m_XDocAutomationInfo = new XmlDocument();
                }
                m_XDocAutomationInfo.LoadXml(Resource.Info); // resource contains default info.xml.
            }
            catch (Exception Ex)
            {
                TraceMe.TracePrint(TraceMe._LEVEL_FUNCTIONDETAILED_, s_info, "Exception:- " + Ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe._LEVEL_FUNCTIONDETAILED_, s_info);
            }
        }


        private void NewAutomationMethod()
        {
            string s_info = "MethodDAQuantRW::NewAutomationMethod";
            TraceMe.Entry(TraceMe._LEVEL_FUNCTIONDETAILED_, s_info);

            try
            {
                // Same pattern as NewAutomationInfo, applied to the method.xml document.
                if (m_XDocAutomationMethod == null)
                {
                    m_XDocAutomationMethod = new XmlDocument();
                }
                m_XDocAutomationMethod.LoadXml(Resource.Method); // resource contains default method.xml.
            }
            catch (Exception Ex)
            {
                TraceMe.TracePrint(TraceMe._LEVEL_FUNCTIONDETAILED_, s_info, "Exception:- " + Ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe._LEVEL_FUNCTIONDETAILED_, s_info);
            }
        }

        private bool GetQuantEXEPath(out string quantEXEPath, out string errorMessage)
        {
            string s_info = "MethodDAQuantRW::GetQuantEXEPath";
            const int Level = 7;
            TraceMe.Entry(Level, s_info);

            bool bSuccess = false;
            quantEXEPath = string.Empty;
            errorMessage = string.Empty;
            
            ITallalorVoySystemHelper voySysHelper = null ;

            try
            {
                voySysHelper = new TallalorVoySystemHelper();
                string quantHomeDir = voySysHelper.GetQuantHome();

                // An empty home directory is reported as Quant not being installed.
                if (string.IsNullOrEmpty(quantHomeDir))
                {
                    bSuccess = false;
                    errorMessage = Resource.IDS_ERR_QUANT_NOT_INSTALLED ;
                    return bSuccess;
                }

                // When the home path is set but the directory is missing, neither branch runs, and
                // false is returned with errorMessage still empty.
                if (Directory.Exists(quantHomeDir))
                {
                    // check if the executable path exists.
                    quantEXEPath = Path.Combine(quantHomeDir, Globals.STR_QUANT_BIN);
                    // E.g. home "D:\Quant" gives "D:\Quant\bin\QuantAnalysis.exe".
                    quantEXEPath = Path.Combine(quantEXEPath, Globals.STR_QUANT_EXE);

                    if (File.Exists(quantEXEPath))
                    {
                        bSuccess = true;
                    }
                    else
                    {
                        bSuccess = false;
                        errorMessage = string.Format(Resource.QUANT_EXE_NOT_FOUND, quantEXEPath);
                        TraceMe.TraceError(Level, s_info, string.Format("Quantitative Analysis Software executable {0} not found.", quantEXEPath));
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure in the system helper is not rethrown; it returns false with the
                // not-installed message instead.
                TraceMe.TraceException(Level, s_info, ex.ToString());
                bSuccess = false;
                errorMessage = Resource.IDS_ERR_QUANT_NOT_INSTALLED ;
            }
            finally
            {
                voySysHelper = null;

                TraceMe.Exit(Level, s_info);
            }

            return bSuccess;
        }
        #endregion
    }
}
