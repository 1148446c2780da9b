/*
 * Static helpers that locate and read the XML configuration belonging to acquisition scripts.
 * GetScriptConfigPath builds a locale-specific config/<lang>/<name>.xml path from a script path.
 * The shared and MS variants strip the extension from such a config path and use the remainder as
 * a folder holding shared.xml or ms.xml. The readers load a file only if it exists and return
 * supported extensions, procedure names, tooltips, or whether a name is listed as shared. A
 * missing file yields a default (a wildcard, null or false) rather than an error. Failures are
 * traced and rethrown, some wrapped in an Exception carrying a resource message.
 */
#region

using System;
using System.Xml;
using System.Globalization;
using System.IO;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.RalvoRo.Properties;
#endregion

namespace Agilent.MassSpectrometry.LCMSAcquisition.RalvoRo
{
    /// <summary>
    /// RalvoRos utility class
    /// </summary>
    internal class TallalorVoyScriptUtility
    {
        #region "Core interface Methods"
        /// <summary>
        /// Gets the supported extention from script config xml
        /// </summary>
        /// <param name="scriptConfigFile">Script config file</param>
        /// <param name="extentions">Supported script extetnion list</param>
        public static void GetSupportedExtentions(string scriptConfigFile, out string [] extentions)
        {
            // The out parameter is assigned up front, so it has a value on every path, including
            // the wildcard and exception paths.
            XmlDocument scriptDoc = null;
            extentions = null;
            try
            {
                TraceMe.Entry(1, "TallalorVoyScriptUtility::GetSupportedExtentions()");
                scriptDoc = new XmlDocument();

                // A missing config is not an error: the else branch returns a one-element array
                // holding the wildcard.
                if (File.Exists(scriptConfigFile))
                {
                    scriptDoc.Load(scriptConfigFile);
                    // If the document has no SupportedExtensions element, extNode is null and the
                    // following line throws. The catch then wraps that exception under
                    // IDS_GET_SUP_EXTN_FAILED.
                    XmlNode extNode = scriptDoc.SelectSingleNode(Globals.SUPPORTED_EXTNS_NODE);
                    char [] chars = {Globals.EXTNS_SEPARATOR};
                    // Split keeps surrounding spaces and empty items. For example, the text "pu,
                    // mac," gives {"pu", " mac", ""}.
                    extentions = extNode.InnerText.Split(chars);
                }
                else
                {
                    extentions = new string[1];
                    extentions[0] = Globals.STAR;
                }
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(1, "", "Exception:-" + exp.Message);
                // The caught exception becomes InnerException, so its detail survives behind the
                // resource message.
                throw new Exception(Resources.IDS_GET_SUP_EXTN_FAILED, exp);
            }
            finally
            {
                scriptDoc = null;
                TraceMe.Exit(1, "TallalorVoyScriptUtility::GetSupportedExtentions()");
            }
        }

        /// <summary>
        /// Validate script file path (to check if the filepath exist)
        /// </summary>
        /// <param name="scriptHome">Script localtion base path.  e.g. R:\Methods\</param>
        /// <param name="scriptFile">Script file name or relative path.  e.g. Mobile_Phase.Pu or Mobile_Phase or ..\Solution_one\Mobile_Phase\Pu</param>
        /// <returns>true:When file exists, false:When otherwise</returns>
        public static bool ValidateScriptFilepath(string scriptHome, string scriptFile)
        {
            try
            {
                TraceMe.Entry(1, "TallalorVoyScriptUtility::ValidateScriptFilepath()");
                bool bExists = true;
                // The name is tried first as given, which covers an absolute path or one relative
                // to the process's current directory, and then under scriptHome. For example, home
                // "R:\Methods\" and file "Mobile_Phase.Pu" checks "Mobile_Phase.Pu" and then
                // "R:\Methods\Mobile_Phase.Pu".
                if (!File.Exists(scriptFile))
                {
                    string scriptPath = Path.Combine(scriptHome, scriptFile);
                    if(!File.Exists(scriptPath))
                    {
                        bExists = false;
                    }
                }
                return bExists;
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(1, "", "Exception:-" + exp.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "TallalorVoyScriptUtility::ValidateScriptFilepath()");
            }
        }

        #endregion

        #region "Private Methods"
        /// <summary>
        /// Gets the xml config path.
        /// </summary>
        /// <param name="custHome">Customer location path.</param>
        /// <param name="scriptPath">Script file name path.</param>
        /// <param name="scriptFile">Script file name.</param>
        /// <returns></returns>
        public static string GetScriptConfigPath(string custHome, string scriptPath, string scriptFile)
        {
            try
            {
                TraceMe.Entry(1, "TallalorVoyScriptUtility::GetScriptConfigPath()");
                string localeDir = GetLocaleDir();
                string path = null;
                string name = scriptFile;
                // Only the last dot is cut, so "Mobile.Phase.Pu" gives "Mobile.Phase". A name with
                // no dot is used whole.
                int pos = scriptFile.LastIndexOf(Globals.DOT);
                if (-1 != pos)
                {
                    name = scriptFile.Substring(0, pos);
                }

                int lastPos = scriptPath.LastIndexOf(Globals.BACKSLASH);
                if (-1 != lastPos)
                {
                    // The config folder sits beside the script. For example, scriptPath
                    // "R:\Methods\Mobile_Phase.Pu" with locale ENU gives
                    // "R:\Methods\config\ENU\Mobile_Phase.xml".
                    path = scriptPath.Substring(0, lastPos + 1) + 
                                "config\\" + localeDir + Path.DirectorySeparatorChar + name + Globals.XMLEXT;
                }
                else
                {
                    // Used when scriptPath has no backslash. Plain concatenation is used, so
                    // custHome must already end with a separator: "C:\Cust\" gives
                    // "C:\Cust\Scripts\Acq\config\ENU\Mobile_Phase.xml".
                    path = custHome + 
                                "Scripts\\Acq\\config\\" + localeDir + Path.DirectorySeparatorChar + name + Globals.XMLEXT;
                }

                return path;
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(1, "", "Exception:-" + exp.Message);
                throw new Exception(Resources.IDS_GET_CONFIGPATH_FAILED, exp);
            }
            finally
            {
                TraceMe.Exit(1, "TallalorVoyScriptUtility::GetScriptConfigPath()");
            }
        }

        /// <summary>
        /// Gets the locale dir.
        /// </summary>
        /// <returns></returns>
        private static string GetLocaleDir()
        {
            try
            {
                TraceMe.Entry(1, "TallalorVoyScriptUtility::GetLocaleDir()");
                // The UI culture is used rather than the formatting culture, so the config folder
                // follows the user's display language.
                return System.Globalization.CultureInfo.CurrentUICulture.ThreeLetterWindowsLanguageName;
            }
            catch(Exception exp)
            {
                TraceMe.TracePrint(1, "", "Exception:-"+exp.Message);
                throw new Exception(Resources.IDS_GET_LOCALENAME_FAILED, exp);
            }
            finally
            {
                TraceMe.Exit(1, "TallalorVoyScriptUtility::GetLocaleDir()");
            }
        }

        /// <summary>
        /// Gets the shared scripts config path.
        /// </summary>
        /// <param name="configPath">The config path.</param>
        /// <returns></returns>
        public static string GetSharedScriptsConfigPath(string configPath)
        {
            try
            {
                TraceMe.Entry(1, "TallalorVoyScriptUtility::GetSharedScriptsConfigPath()");
                string path = configPath;
                // Everything from the last dot onward is dropped and the rest is treated as a
                // folder. For example, "R:\Methods\config\ENU\Mobile_Phase.xml" gives
                // "R:\Methods\config\ENU\Mobile_Phase\shared.xml".
                int pos = configPath.LastIndexOf(Globals.DOT);
                if (-1 != pos)
                {
                    path = configPath.Substring(0, pos);
                }

                return Path.Combine(path, Globals.SHAREDCONFIGFILE);
            }
            catch(Exception exp)
            {
                TraceMe.TracePrint(1, "", "Exception:-"+exp.Message);
                throw new Exception(Resources.IDS_GET_SHARED_CONFIGPATH_FAILED, exp);
            }
            finally
            {
                TraceMe.Exit(1, "TallalorVoyScriptUtility::GetSharedScriptsConfigPath()");
            }
        }

        /// <summary>
        /// Gets the MS scripts config path.
        /// </summary>
        /// <param name="configPath">The config path.</param>
        /// <returns></returns>
        public static string GetMSScriptsConfigPath(string configPath)
        {
            try
            {
                TraceMe.Entry(1, "TallalorVoyScriptUtility::GetMSScriptsConfigPath()");
                string path = configPath;
                // This is the same derivation as the shared path, ending in ms.xml instead, so
                // both files share one folder.
                int pos = configPath.LastIndexOf(Globals.DOT);
                if (-1 != pos)
                {
                    path = configPath.Substring(0, pos);
                }

                return Path.Combine(path, Globals.MSCONFIGFILE);
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(1, "", "Exception:-" + exp.Message);
                throw new Exception(Resources.IDS_GET_MS_CONFIGPATH_FAILED, exp);
            }
            finally
            {
                TraceMe.Exit(1, "TallalorVoyScriptUtility::GetMSScriptsConfigPath()");
            }
        }

        /// <summary>
        /// Gets the script.
        /// </summary>
        /// <param name="configFile">The config file.</param>
        /// <param name="procedures">The procedures.</param>
        public static void GetScript(string configFile, out string[] procedures)
        {
            // Null stays the result when the file does not exist, which callers can tell apart
            // from an empty list.
            procedures = null;
            try
            {
                TraceMe.Entry(1, "TallalorVoyScriptUtility::GetScript()");
                if (File.Exists(configFile))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(configFile);
                    // Collects the Name child of every Script element anywhere in the document, in
                    // document order.
                    XmlNodeList scriptNameNodes = doc.SelectNodes(Globals.SCRIPTNAMENODE);
                    // The array is sized from the node count, so an existing file with no
                    // Script/Name entries gives an empty array rather than null.
                    procedures = new string[scriptNameNodes.Count];
                    int i = 0;
                    foreach(XmlNode scriptNode in scriptNameNodes)
                    {
                        procedures[i ++] = scriptNode.InnerText;
                    }
                }
            }
            catch(Exception exp)
            {
                TraceMe.TracePrint(1, "", "Exception:-" + exp.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "TallalorVoyScriptUtility::GetScript()");
            }
        }

        /// <summary>
        /// Gets the script file help and script file help.
        /// </summary>
        /// <param name="configFile">The config file.</param>
        /// <param name="scriptName">Name of the script.</param>
        /// <param name="fileHelp">The file help.</param>
        /// <param name="scriptFile">The script file.</param>
        public static void GetScriptFileHelpAndScriptHelp(string configFile, string scriptName, out string fileHelp, out string scriptFile)
        {
            // Both outputs stay null when the file is missing. scriptFile also stays null when no
            // Script entry matches.
            fileHelp = null;
            scriptFile = null;
            XmlDocument doc = new XmlDocument();
            try
            {
                TraceMe.Entry(1, "TallalorVoyScriptUtility::GetScriptFileHelpAndScriptHelp()");
                if (File.Exists(configFile))
                {
                    doc.Load(configFile);
                    // A file without a ModuleToolTip element leaves moduleNode null, and reading
                    // its text throws. That exception is then wrapped under IDS_GET_HELP_FAILED.
                    XmlNode moduleNode = doc.SelectSingleNode(Globals.MODULETOOLTIPNODE);
                    fileHelp = moduleNode.InnerText;
                    XmlNodeList scriptNameNodes = doc.SelectNodes(Globals.SCRIPTNODE);
                    foreach (XmlNode scriptNode in scriptNameNodes)
                    {
                        if (scriptNode[Globals.NAMENODELABEL] != null)
                        {
                            // The comparison is ordinal and case-sensitive, so "mobile" does not
                            // match "Mobile".
                            if (scriptNode[Globals.NAMENODELABEL].InnerText.Equals(scriptName))
                            {
                                if (scriptNode[Globals.TOOLTIPNODELABEL] != null)
                                {
                                    // A matching entry without a Tooltip child leaves scriptFile
                                    // null, but the search still ends.
                                    scriptFile = scriptNode[Globals.TOOLTIPNODELABEL].InnerText;
                                }

                                // Stops at the first match, so a later Script entry with the same
                                // name is ignored.
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(1, "", "Exception:-" + exp.Message);
                throw new Exception(Resources.IDS_GET_HELP_FAILED, exp);
            }
            finally
            {
                TraceMe.Exit(1, "TallalorVoyScriptUtility::GetScriptFileHelpAndScriptHelp()");
                doc = null;
            }
        }

        /// <summary>
        /// Determines whether [is shared script] [the specified shared config file].
        /// </summary>
        /// <param name="sharedConfigFile">The shared config file.</param>
        /// <param name="scriptName">Name of the script.</param>
        /// <returns>
        /// 	<c>true</c> if [is shared script] [the specified shared config file]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsSharedScript(string sharedConfigFile, string scriptName)
        {
            // False stays the answer when the shared file is missing or no listed name matches.
            bool bRet = false;
            XmlDocument doc = new XmlDocument();
            try
            {
                TraceMe.Entry(1, "TallalorVoyScriptUtility::IsSharedScript()");
                if (File.Exists(sharedConfigFile))
                {
                    doc.Load(sharedConfigFile);
                    XmlNodeList scriptList = doc.SelectNodes(Globals.SCRIPTNAMENODE);
                    if (scriptList != null)
                    {
                        foreach (XmlNode scriptNode in scriptList)
                        {
                            // Calls Equals on scriptName, so a null name throws once the list has
                            // any entries. The exception is then rethrown unwrapped.
                            if (scriptName.Equals(scriptNode.InnerText))
                            {
                                bRet = true;
                                // The first exact, case-sensitive match is enough; the remaining
                                // entries are not examined.
                                break;
                            }
                        }
                    }
                }
                return bRet;
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(1, "", "Exception:-" + exp.Message);
                throw;
            }
            finally
            {
                doc = null;
                TraceMe.Exit(1, "TallalorVoyScriptUtility::IsSharedScript()");
            }
        }
        #endregion
    }//EOC TallalorVoyScriptUtility
}// EON Agilent.MassSpectrometry.LCMSAcquisition.RalvoRo
