using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Security.Principal;
using System.Xml;
using System.Globalization;
using Agilent.MSAcquisition.ScriptManager.Properties;
using Agilent.MSAcquisition.ScriptUtility;
using IAgtScriptUtility = Agilent.MSAcquisition.ScriptUtility.ITallalorScriptUtility;
using CAgtScriptUtility = Agilent.MSAcquisition.ScriptUtility.CTallalorScriptUtility;
namespace Agilent.MSAcquisition.ScriptManager
{
    /// <summary>
    /// The class GUID is the COM identity that callers bind to, so it must not change once clients
    /// are registered.
    /// </summary>
    [Guid("822419C3-8946-4b3d-9BA3-1F9FBDCB7676")]
    [ComVisible(true)]
    public class CAgtScriptManager : IAgtScriptManager
    {
        #region Private member data declarations

        /// <summary>
        /// Comes from the system services object. It is used as a path prefix both with and without
        /// an added backslash.
        /// </summary>
        string m_PicardHome; //picard home of the currently logged in user.
        string ScriptProcFolder; //the folder to which the scriptmanager saves out files to the script
        string m_ScriptFile; //the name of the script file being run
        AGTPICSYSSERVICESLib.IUtility sysUtility; //utility object from which one may find out the currently configured system location.
        string strDriverID; //driver id 
        /// <summary>
        /// Holds -1 until a timeout is resolved. ExecuteScript always sets it in milliseconds
        /// before starting the process.
        /// </summary>
        int m_Timeout = -1; //timeout period
        /// <summary>
        /// Overwritten only when a script configuration file is found and read. Otherwise it keeps
        /// its value from an earlier call on this instance.
        /// </summary>
        bool m_ErrorOnTimeout = true;

        //ScriptUtility object
        IAgtScriptUtility scriptUtility;
        #endregion

        #region Interface Declarations

        /// <summary>
        /// This function executes the Script and passes the script arguments specified
        /// in the System info tool. It is able to determine the script timeout value
        /// from the scripts config file and waits untill the script completes execution.
        /// </summary>
        /// <param name="ScriptFilePath">The full path of the script file to execute</param>
        /// <param name="SelectedScript">The name of the script to run in case of user defined script files</param>
        /// <param name="Parameters">The arguments to pass to the script</param>
        /// <param name="ArrSampleInfo">The array of sample information to pass to the script</param>
        void IAgtScriptManager.ExecuteScript(string ScriptFilePath, string SelectedScript, string Parameters, string[,] ArrSampleInfo)
        {
            try
            {
                // Only a null path is rejected here. An empty path fails later, at the
                // file-existence check.
                if (ScriptFilePath == null)
                {
                    //throw appropriate exception
                    throw new ArgumentException(Resources.IDS_ERR_INVALIDARG);
                }

                #region Execute Script

                try
                {
                    // The processing folder must exist before the script and sample information
                    // are written into it.
                    Init();
                    SaveScriptInformation(SelectedScript, Parameters);
                    SaveSampleInformation(ArrSampleInfo);

                    // A name with no backslash is treated as relative to the customer home.
                    // "Acq\x.exe" counts as absolute and is not rebased.
                    bool bIsAbsolutePath = IsAbsolutePath(ScriptFilePath);
                    if (!bIsAbsolutePath)
                    {
                        // Resolves relative script names under the Scripts\Acq folder of the
                        // customer home.
                        ScriptFilePath = m_PicardHome + @"Scripts\Acq\\" + ScriptFilePath;
                    }
                    // This FileNotFoundException is caught by the SystemException handler below
                    // and rethrown with the script-not-found message.
                    if (false == File.Exists(ScriptFilePath))
                    {
                        //Throwing File not found exception if the file is not present. 
                        //This caller will take appropriate action.
                        throw new System.IO.FileNotFoundException
                                (Resources.IDS_ERR_INVALIDARG);
                    }
                    //Set ScriptFile
                    SetScriptFileFolder(ScriptFilePath);

                    //Get Timeout period from Config file
                    double dTimeout = GetScriptTimeout(ScriptFilePath, SelectedScript);
                    // -1 is the "unresolved" sentinel used by every timeout lookup.
                    if (dTimeout == -1)
                    {
                        throw new Exception(Resources.IDS_ERR_TIMEOUTLOADFAILED);
                    }
                    //convert seconds to milliseconds
                    m_Timeout = Convert.ToInt32(dTimeout * 1000);
                    // The script is started only after its timeout is known, so that WaitForExit
                    // gets a bounded value.
                    ExecuteScript(ScriptFilePath);

                }
                catch (TimeoutException tex)
                {
                    //Throw the exception to the caller. It will take appropriate action based on the 
                    //ErrorOnTimeout flag
                    throw;

                }
                    //Support for FileNotFound exception
                
                catch (System.SystemException ex)
                {
                    Clean();
                    // Matched by type name, so only FileNotFoundException maps to the
                    // script-not-found message. Every other system error becomes a generic
                    // failure.
                    if (ex.GetType().Name.Equals("FileNotFoundException"))
                    {
                        throw new System.IO.FileNotFoundException
                                (Resources.IDS_ERR_SCRIPTFILENOTFOUND);
                    }
                    else
                    {
                        throw new Exception(Resources.IDS_ERR_SCRIPTEXECUTEFAILED);
                    }

                }
                catch (Exception e)
                {
                    Clean();
                    throw new Exception(Resources.IDS_ERR_SCRIPTEXECUTEFAILED);
                }
                #endregion

                #region Read Results from Script. Will throw an exception 
                // if the script reports an error
                string ExceptionStr = null;
                // Results are read only after the process has exited, because the script writes
                // them into the processing folder.
                bool boolVal = CheckForSuccess(ref ExceptionStr);
                if (false == boolVal)
                {
                    Clean();
                    // Raised as an ArgumentException so that the outer handler passes the script's
                    // own error text to the caller unchanged.
                    throw new ArgumentException(ExceptionStr);
                }
                #endregion

                Clean();

            }
            catch (ArgumentException aex)
            {
                // Sits before the generic handler so the script's message is not replaced.
                throw aex;
                //This exception will have the error message from the script 
                //which will be an arguement issue. This should be passed back to the caller.
            }
            catch (TimeoutException ex)
            {
                //This block does not have any System.Exception, hence we are 
                //not cleaning up after a timeout has occurred.

                int errVal;
                // m_ErrorOnTimeout was set from the configuration during GetScriptTimeout, so the
                // same script's setting decides error or warning.
                if (m_ErrorOnTimeout)
                {
                    // The hex text is parsed as unsigned and then reinterpreted as a signed
                    // HRESULT. 0x800403F8 becomes a negative int with the failure bit set.
                    errVal = (int)Convert.ToUInt32(Globals.E_SCRIPT_ERROR, 16);

                    //Throw the com exception, with the hresult value to indicate that it is an error
                    throw new COMException(ex.Message, errVal);
                }
                else
                {
                    errVal = (int)Convert.ToUInt32(Globals.E_SCRIPT_WARNING, 16);
                    //Throw the com exception, with the hresult value to indicate that it is a warning

                    throw new COMException(ex.Message, errVal);
                }
            }
            catch (System.IO.FileNotFoundException fex)
            {
                //This exception will have the error message resulting from script file missing. 
                //Pass back the error to the caller.
                throw fex;
            }
            catch (Exception e)
            {
                // Any other failure reaches the COM caller as one generic message, and the
                // original cause is dropped.
                throw new Exception(Resources.IDS_ERR_SCRIPTEXECUTEFAILED);
            }
        }



        /// <summary>
        /// Sets the script driver ID. 
        /// </summary>
        /// <param name="DriverID">The driver ID</param>
        void IAgtScriptManager.SetScriptDriverID(string DriverID)
        {
            try
            {
                // Only null is rejected. An empty ID is accepted and gives temp folder names that
                // start with "_".
                if (DriverID == null)
                {
                    throw new ArgumentException(Resources.IDS_ERR_INVALIDARG); //throw appropriate exception
                }
                strDriverID = DriverID;
            }
            catch (ArgumentException aex)
            {
                throw aex;
            }
            catch (Exception e)
            {
                throw new Exception(Resources.IDS_ERR_SETDRIVERIDFAILED);
            }
        }

        #endregion

        #region Constructors & Finalizer

        /// <summary>
        /// Construnctor initialization.
        /// </summary>
        public CAgtScriptManager()
        {
            try
            {
                // Both utility objects and the customer home are fetched once per instance. A
                // failure here makes the instance unusable, and the error message is kept.
                scriptUtility = new CAgtScriptUtility();

                if (scriptUtility == null)
                    throw new Exception(Resources.IDS_ERR_SCRIPTUTILOBJFAILED);

                sysUtility = new AGTPICSYSSERVICESLib.Utility();
                if (sysUtility == null)
                    throw new Exception(Resources.IDS_ERR_SYSSERVICESOBJFAILED);
                // A null home is rejected because relative script paths and the default
                // configuration file are both built on it.
                m_PicardHome = sysUtility.GetPicardCustomerHome();
                if (m_PicardHome == null)
                    throw new Exception(Resources.IDS_ERR_GETPICCUSTHOMEFAILED);
                m_Timeout = -1; //Initialize the timeout period in milliseconds
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
        #endregion

        #region Method Handlers

        /// <summary>
        /// Creates a unique directory for this particular execution and sets member variables.
        /// </summary>
        void Init()
        {
            try
            {
                // Tick count plus driver ID makes the folder name unique per run, for example
                // "%TEMP%\D1_638..." with 100 ns resolution.
                DateTime dt = DateTime.Now;
                //Set unique processing folder for this script instance
                ScriptProcFolder = Path.GetTempPath() + strDriverID
                                                + "_" + Convert.ToUInt64(dt.Ticks).ToString();
                // Succeeds without error if the folder already exists.
                Directory.CreateDirectory(ScriptProcFolder);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Saves the script name and parameters.
        /// </summary>
        /// <param name="SelectedScript">The selected script</param>
        /// <param name="Parameters">The parameters for the script</param>
        void SaveScriptInformation(string SelectedScript, string Parameters)
        {
            try
            {
                //Do the default action for VBScript Mode with Parameters param
                string[,] arrScriptInfo = new string[2, 2];
                // The table is key/value rows: row 0 holds ScriptToRun and the script name, and
                // row 1 holds Parameters and the arguments.
                arrScriptInfo.SetValue(Globals.STR_SCRIPTTORUN, 0, 0);
                if (null != SelectedScript)
                {
                    // Null values are written as empty strings, so the script always finds both
                    // keys.
                    arrScriptInfo.SetValue(SelectedScript, 0, 1);
                }
                else
                {
                    arrScriptInfo.SetValue(@"", 0, 1);
                }
                arrScriptInfo.SetValue(Globals.STR_PARAMETERS, 1, 0);
                if (null != Parameters)
                {
                    arrScriptInfo.SetValue(Parameters, 1, 1);
                }
                else
                {
                    arrScriptInfo.SetValue(@"", 1, 1);
                }
                scriptUtility.SaveScriptInformation(ScriptProcFolder, ref arrScriptInfo);
            }
            catch (Exception e)
            {
                throw e; //Exception will then be handled by calling function
            }
        }


        /// <summary>
        /// Saves the sample information.
        /// </summary>
        /// <param name="ArrSampleInfo">The array of sample information</param>
        void SaveSampleInformation(string[,] ArrSampleInfo)
        {
            try
            {
                // Failures here are ignored, so the script still runs even if no sample data was
                // written.
                scriptUtility.SaveSampleInformation(ScriptProcFolder,
                                                    ref ArrSampleInfo);
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Determines if the specified path is an absolute path.
        /// </summary>
        /// <param name="Path">The path to the script file</param>
        /// <returns></returns>
        bool IsAbsolutePath(string Path)
        {
            try
            {
                int Indx = -1;

                //Find the index of the backslash character '\'
                Indx = Path.IndexOf(Globals.STR_BCK_SLASH);

                //Index is not found. This is not aboslute path.
                if (Indx == -1)
                {
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                throw e; //Exception will then be handled by calling function
            }
        }

        /// <summary>
        /// Executes the script with the specified file path. This function also waits
        /// for the timeout to expire, first.
        /// </summary>
        /// <param name="ScriptFilePath">The full path of the script file to execute</param>
        void ExecuteScript(string ScriptFilePath)
        {
            try
            {
                bool HasExited = true;

                //Create a ProcessStartInfo to supply to the process
                ProcessStartInfo procStartInfo =
                                        new ProcessStartInfo(ScriptFilePath);

                //Configure the process to run it, without viewable windows.
                procStartInfo.WindowStyle = ProcessWindowStyle.Hidden;

                //Add execution info to the start info object
                procStartInfo.Arguments = "\"" + ScriptProcFolder + "\"";

                //Create a process object to hold the process
                Process _proc = new Process();

                //Store the process properties in the Process object
                _proc.StartInfo = procStartInfo;

                //Start the process
                bool isStarted = _proc.Start();

                // -1 would wait forever, but a resolved timeout is always set before this call. A
                // timeout of 0 returns at once and kills any script still running.
                bool boolVal = _proc.WaitForExit(m_Timeout);

                // HasExited is checked directly, not the wait result, to decide whether the script
                // timed out.
                HasExited = _proc.HasExited;
                // Determine whether it timed out.
                if (!HasExited)
                {
                    // The process is killed before the exception is thrown, so no timed-out script
                    // is left running.
                    _proc.Kill();
                    throw new TimeoutException(Resources.IDS_ERR_SCRIPTEXETIMEDOUT);
                }
            }
            catch (TimeoutException)
            {
                // Rethrown unchanged so that the outer handler can apply the error-or-warning
                // choice.
                throw;
            }
            catch (Exception e)
            {
                //script did not start or had a catostrophic issue we cant recover from
                throw new SystemException(Resources.IDS_ERR_SCRIPTFAIL);
            }
        }

        /// <summary>
        /// Reads the return string from the script. This function checks if the script execution is 
        /// successful by reading the specific error file. If the script execution was unsuccessful, 
        /// the error text returned is sent back to the caller.
        /// </summary>
        /// <param name="errText">Text from the errorinfo file populated by the script</param>
        /// <returns></returns>
        bool CheckForSuccess(ref string errText)
        {
            try
            {
                string resString = null;

                // errText is filled by the script utility and becomes the caller's message when
                // the result is an error.
                scriptUtility.ReadResults(ScriptProcFolder, ref resString, ref errText);

                // Only the exact, case-sensitive text "Error" means failure. A null or any other
                // result counts as success.
                if (resString == Globals.ERROR)
                {
                    return false;
                }


                //if no return value set then return success
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Deletes all temporary files resulting from script execution.
        /// </summary>

        void Clean()
        {
            try
            {
                // Deletes recursively and ignores every failure, so a locked file just leaves the
                // folder behind.
                if (true == Directory.Exists(ScriptProcFolder))
                {
                    Directory.Delete(ScriptProcFolder, true);
                }
            }
            catch (Exception e)
            {
                //do nothing
            }
        }

        /// <summary>
        /// Sets the Scriptfile member variable from the full path of the script file.
        /// </summary>
        /// <param name="ScriptFilePath">The full path of the script file</param>
        void SetScriptFileFolder(string ScriptFilePath)
        {
            try
            {
                // Takes the last backslash segment. "C:\S\Acq\run.me.exe" gives "run.me.exe".
                string[] strScriptFile = ScriptFilePath.Split(new char[] { Globals.STR_BCK_SLASH[0] });
                m_ScriptFile = strScriptFile[strScriptFile.Length - 1];
                int indx = -1;
                indx = m_ScriptFile.IndexOf('.');
                if (indx != -1)
                {
                    // Cuts at the first dot, so "run.me.exe" becomes "run". The configuration
                    // lookups depend on this stem.
                    m_ScriptFile = m_ScriptFile.Remove(indx, m_ScriptFile.Length - indx);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Gets the configuration file from script file.
        /// </summary>
        /// <param name="ScriptFile">The script file.</param>
        /// <returns></returns>
        string GetConfigurationFileFromScriptFile(string ScriptFile)
        {
            try
            {
                // Builds <script folder>\config\<lang>\<stem>.xml, for example
                // "...\Acq\config\ENU\run.xml".
                string confFile = null; //the default configuration file being 
                //used by the currently installed UI language.
                CultureInfo selected = CultureInfo.InstalledUICulture; // get the currently 
                // installed UI Language culture
                string lang = selected.ThreeLetterWindowsLanguageName; //get the 3 letter 
                //language code of the installed UI language. Will be used for 
                //getting the right configuration folder
                DirectoryInfo directoryInfo = Directory.GetParent(ScriptFile);
                //Get the folder name in which the script resides.
                confFile = directoryInfo.FullName + Globals.STR_BCK_SLASH + 
                            Globals.CONFIGFOLDER + Globals.STR_BCK_SLASH + lang + Globals.STR_BCK_SLASH 
                            + m_ScriptFile + Globals.XMLEXT;
                return confFile;
            }
            catch (Exception e)
            {
                //throw exception to caller
                throw new Exception(Resources.IDS_ERR_CONFIGFILELOADFAILED);
            }
        }

        /// <summary>
        /// Gets the script timeout (in seconds) as defined in the config spreadsheet by the user
        /// </summary>
        /// <param name="ScriptFilePath">The full path of the script file</param>
        /// <returns></returns>

        double GetScriptTimeout(string ScriptFilePath, string Script)
        {
            try
            {
                bool bIsError = true; //indicates the on-error mode in which to set the timeout 
                //expire result. For example, if this is an MS script, and user sets 
                //the error config value as error, then a timeout will result in an exception
                //but if the error config value is warning, then we will not have an exception.

                double dTimeout = -1;//default unconfigued.
                // Lookup order: the script's own XML, then the per-script folder's shared.xml or
                // ms.xml, then the system default. Each XML tries the script entry before the
                // ScriptConfigInfo timeout.
                CultureInfo selected = CultureInfo.InstalledUICulture;//get the currently 
                // installed UI Language culture
                string lang = selected.ThreeLetterWindowsLanguageName;//get the 3 letter 
                //language code of the installed UI language. Will be used for 
                //getting the right configuration folder
                string confFile = GetConfigurationFileFromScriptFile(ScriptFilePath);

                if (File.Exists(confFile))
                {
                    GetTimeoutSettings(confFile, Script, out dTimeout, out bIsError);//Get the 
                    //timeout value if it exists in the script's configuration file for the
                    //currently installed UI language.

                    if (dTimeout == -1)
                    {
                        dTimeout = GetScriptFileTimeout(confFile);
                        //Get the timeout value as per the script's config file (corresponding to the script file)
                    }
                    // Taken from the file even when the timeout itself came from ScriptConfigInfo.
                    m_ErrorOnTimeout = bIsError;
                }
                else
                {
                    //Scripts without their own configuration file are configured in a folder named
                    //after the script file, holding either shared.xml or ms.xml.
                    DirectoryInfo directoryInfo = Directory.GetParent(ScriptFilePath);
                    // Without its own file, the script stem names a folder: <script
                    // folder>\config\<lang>\<stem>\.
                    confFile = directoryInfo.FullName + Globals.STR_BCK_SLASH + Globals.CONFIGFOLDER
                                + Globals.STR_BCK_SLASH + lang + Globals.STR_BCK_SLASH + m_ScriptFile;
                    if (Directory.Exists(confFile))
                    {
                        // shared.xml is chosen only if it lists the selected script by name.
                        // Otherwise ms.xml is used.
                        bool bIsShared = IsSharedScript(ScriptFilePath, Script);
                        if (bIsShared)
                        {
                            confFile += Globals.STR_BCK_SLASH + Globals.SHAREDXMLFILE;
                        }
                        else
                        {
                            confFile += Globals.STR_BCK_SLASH + Globals.MSXMLFILE;
                        }
                        if (File.Exists(confFile))
                        {
                            GetTimeoutSettings(confFile, Script, out dTimeout, out bIsError);
                            if (dTimeout == -1)
                            {
                                dTimeout = GetScriptFileTimeout(confFile);
                            }
                            m_ErrorOnTimeout = bIsError;
                        }
                    }
                }
            
                //At this point if the timeout did not get resolved then use the system settings. 
                if (dTimeout == -1)
                {
                    // Also reached when no configuration file exists. That path keeps the previous
                    // error-on-timeout setting.
                    dTimeout = GetDefaultTimeout();
                }
                return dTimeout;
            }
            catch (Exception e)
            {
                //throw exception to caller
                throw new Exception(Resources.IDS_ERR_TIMEOUTLOADFAILED);
            }
        }

        /// <summary>
        /// Gets the timeout value from the system configuration file.
        /// </summary>
        /// <returns></returns>
        double GetDefaultTimeout()
        {
            try
            {
                double dTimeout = -1;
                // The system default lives at
                // <home>\configuration\system\default\script_config.xml.
                string defaultConfFile = m_PicardHome + Globals.STR_BCK_SLASH + 
                                        @"configuration\system\default\script_config" + Globals.XMLEXT;
                XmlDocument xdoc = new XmlDocument();
                // A null resolver stops the load from fetching external DTDs or entities.
                xdoc.XmlResolver = null;
                xdoc.Load(defaultConfFile);
                //Searching /Timeout
                XmlNode sNode = xdoc.SelectSingleNode(Globals.STR_FRWD_SLASH + Globals.STR_FRWD_SLASH 
                                                        + Globals.TIMEOUT);
                if(sNode != null && sNode.InnerText != "")
                {
                    // Parsed with the current culture, so the decimal separator must match the
                    // machine's culture.
                    dTimeout = Double.Parse(sNode.InnerText);
                }

                return dTimeout;
            }
            catch (Exception e)
            {
                //throw new exception to caller
                throw new Exception(Resources.IDS_ERR_TIMEOUTLOADFAILED);
            }
        }

        /// <summary>
        /// Gets the script configured timeout value from the configuration files.
        /// </summary>
        /// <param name="ConfigFilePath">The configuration file path.</param>
        /// <param name="Script">The Calling script.</param>
        /// <param name="Timeout">The timeout</param>
        /// <param name="ErrorOnTimeOut">Whether timeout should result in error or warning</param>
        /// <returns></returns>
        bool GetTimeoutSettings(string ConfigFilePath, string Script, 
                                    out double Timeout, out bool ErrorOnTimeOut)
        {
            try
            {
                Timeout = -1;
                bool bFlag = false;
                bool bEoto = false;
                // Error is assumed until a matching entry or the ScriptConfigInfo section says
                // otherwise.
                ErrorOnTimeOut = true; //Default is error

                XmlDocument xdoc = new XmlDocument();
                xdoc.XmlResolver = null;
                XmlNodeList nlst = null;
                //If file does not exist, throw exception
                xdoc.Load(ConfigFilePath);
                nlst = xdoc.SelectNodes(Globals.STR_FRWD_SLASH + Globals.STR_FRWD_SLASH 
                                            + Globals.NODE_SCRIPT);
                if (nlst.Count > 0)
                {
                    foreach (XmlNode xn in nlst)
                    {

                            //Get the child nodes
                        XmlNodeList xlstc = xn.ChildNodes;
                        if (xlstc.Count > 0)
                        {
                            foreach (XmlNode xCn in xlstc)
                            {
                                //If the child node value equals the script
                                if (xCn.InnerText == Script)
                                {
                                    //Get the corresponding "ErrorOnTimeout" value
                                    foreach (XmlNode pCn in xlstc)
                                    {
                                        // A non-boolean value throws and is reported as a timeout
                                        // load failure.
                                        if ((pCn.Name == Globals.STR_ERRORONTIMEOUT) && (pCn.InnerText != ""))
                                        {
                                            ErrorOnTimeOut = Convert.ToBoolean(pCn.InnerText);
                                            bEoto = true;
                                        }
                                        if ((pCn.Name == Globals.TIMEOUT) && (pCn.InnerText != ""))
                                        {
                                            Timeout = Double.Parse(pCn.InnerText);
                                            // The search stops at the first matching entry that
                                            // has a timeout. A match without one lets later
                                            // entries be checked.
                                            bFlag = true;
                                        }
                                    }
                                }
                                //if flag is set
                                if (bFlag == true)
                                {
                                    break;
                                }
                            }
                        }
                        if (bFlag == true)
                        {
                            break;
                        }
                    }
                }
                //Nested because ErrorOnTimeout maybe set at the script file path level.
                if (!bEoto)
                {
                    ErrorOnTimeOut = GetScriptFileErrorOnTimeout(ConfigFilePath);
                }
                if (false == bFlag)
                {
                    // False means no script-level timeout was found, and Timeout stays -1.
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                //Throw exception to caller
                throw new Exception(Resources.IDS_ERR_TIMEOUTLOADFAILED);
            }
        }

        /// <summary>
        /// Gets the script file timeout from the ScriptConfigInfo section of the configuration file.
        /// </summary>
        /// <param name="ConfigurationFile">The configuration file.</param>
        /// <returns></returns>
        double GetScriptFileTimeout(string ConfigurationFile)
        {
            try
            {
                double dTimeout = -1;
                //Since GetTimeoutSettings returns false if no script specific timeout was found,
                //we need to use XML based query to search for
                //<ScriptConfigInfo>/<Timeout> (definition for custom script files)
                XmlDocument xdoc = new XmlDocument();
                xdoc.XmlResolver = null;
                xdoc.Load(ConfigurationFile);
                //Searching /ScriptConfigInfo/Timeout
                XmlNode sNode = xdoc.SelectSingleNode(Globals.STR_FRWD_SLASH + Globals.STR_FRWD_SLASH 
                                                        + Globals.NODE_SCRIPT_FILE_TIMEOUT);
                if (sNode != null && sNode.InnerText != "")
                {
                    dTimeout = Double.Parse(sNode.InnerText);
                }
                return dTimeout;
            }
            catch (Exception e)
            {
                //Throw a new exception to the caller
                throw new Exception(Resources.IDS_ERR_TIMEOUTLOADFAILED);
            }
        }

        /// <summary>
        /// Gets the script file error on timeout.
        /// </summary>
        /// <param name="ConfigurationFile">The configuration file.</param>
        /// <returns></returns>
        bool GetScriptFileErrorOnTimeout(string ConfigurationFile)
        {
            // Error is the default when the node is missing or empty.
            bool dTimeout = true;
            try
            {
                XmlDocument xdoc = new XmlDocument();
                xdoc.XmlResolver = null;
                xdoc.Load(ConfigurationFile);
                //Searching /ScriptConfigInfo/ErrorOnTimeOut
                XmlNode sNode = xdoc.SelectSingleNode(Globals.STR_FRWD_SLASH + Globals.STR_FRWD_SLASH 
                                                        + Globals.NODE_SCRIPT_FILE_ERRORONTIMEOUT);
                if (sNode != null && sNode.InnerText != "")
                {
                    dTimeout = Convert.ToBoolean(sNode.InnerText);
                }
                return dTimeout;
            }
            catch (Exception e)
            {
                //throw a new exception to the caller
                throw new Exception(Resources.IDS_ERR_TIMEOUTLOADFAILED);
            }
        }



        /// <summary>
        /// determines whether the script was called from the shared scripts config file. Note that we cannot assume that the Shared script name
        /// always ends in Sync.
        /// </summary>
        /// <param name="ScriptFilePath">The script file path.</param>
        /// <param name="Script">The script.</param>
        /// <returns></returns>
        bool IsSharedScript(string ScriptFilePath, string Script)
        {
            try
            {
                CultureInfo selected = CultureInfo.InstalledUICulture;//get the currently 
                // installed UI Language culture
                string lang = selected.ThreeLetterWindowsLanguageName;//get the 3 letter 
                //language code of the installed UI language. Will be used for 
                //getting the right configuration folder
                DirectoryInfo directoryInfo = Directory.GetParent(ScriptFilePath);
                //Get the folder name in which the script resides.
                string sharedConfFile = directoryInfo.FullName + Globals.STR_BCK_SLASH 
                                        + Globals.CONFIGFOLDER + Globals.STR_BCK_SLASH +  lang + Globals.STR_BCK_SLASH + 
                                        m_ScriptFile + @"\shared.xml";
                XmlDocument xdoc = new XmlDocument();
                xdoc.XmlResolver = null;
                if (File.Exists(sharedConfFile))
                {
                    xdoc.Load(sharedConfFile);
                    XmlNodeList xscriptlist = xdoc.SelectNodes(Globals.STR_FRWD_SLASH + Globals.STR_FRWD_SLASH +
                                                                Globals.NODE_SCRIPT_NAME);

                    foreach (XmlNode xnode in xscriptlist)
                    {
                        // The comparison is exact and case-sensitive with the selected script
                        // name. A null Script never matches.
                        if (xnode.InnerText == Script)
                        {
                            return true;
                        }
                    }
                }
                return false;

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        #endregion
    }

    /// <summary>
    /// Timeout exception for any script execution timeout.
    /// </summary>
    public class TimeoutException : Exception
    {
        /// <summary>
        /// This type shadows System.TimeoutException inside this namespace. The catch clauses in
        /// this file refer to this type.
        /// </summary>
        public TimeoutException()
            : base()
        { }

        public TimeoutException(string Message)
            : base(Message)
        { }

        public TimeoutException(string Message, Exception innerException)
            : base(Message, innerException)
        { }
    }

}
