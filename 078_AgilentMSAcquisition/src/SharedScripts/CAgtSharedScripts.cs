/*
 * Runs a fixed set of named instrument scripts for the script host through the IAgtScript
 * interface. RunScript matches the script name and checks the parameter array's count and contents
 * for that script. It then calls one private handler, and bad arguments or unknown names become
 * ArgumentException. Most handlers build a control-action XML string from a SortedList with the
 * shared parser and hand it to the acquisition engine's DoDirectCommand; the others start an
 * external program and wait for it to exit. The engine, parser, instrument configuration and both
 * home directories are set once in the constructor and only read afterwards.
 */
namespace Agilent.MSAcquisition.SharedScripts
{
    using System;
    using System.Collections;
    using System.IO;
    using System.Diagnostics;

    using AgtPicLogbookLib;
	using AgtVoyWklsEngLib;
	using AgtVoyAcgEngLib;
    using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;

    using DeviceImageConfigXMLParser = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.DeviceCommandXMLParser;
    using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The following shared scripts are defined
    /// 1) SCP_LoadIdleMethod
    /// 2) SCP_PumpsAllOff
    /// 3) SCP_TraceOnOff
    /// 4) SCP_ClearTrace
    /// 5) SCP_ProcessQuantReport
    /// 6) SCP_TELBEZOReset
    /// 7) SCP_InstrumentStandby
    /// 8) SCP_SendModule
    /// 9) SCP_ALS_Automation_Interface
    /// </summary>
    [Guid("747A7134-8520-4c65-8E6A-15F3C2BE1A7A")]
    [ComVisible(true)]
    public class CAgtSharedScripts : AGTPICAPPPLUGINIFCLib.IAgtScript
    {
        #region Private Attributes
        AgtVoyWklsEng m_WklsEng = null;
		/// <summary>
		/// Acquisition engine obtained from the launcher; every device command and the method load
		/// go through it.
		/// </summary>
		IAgtVoyAcqEng picEngine = null;
		/// <summary>
		/// Turns a SortedList of action names and values into the control-action XML string that
		/// DoDirectCommand is given.
		/// </summary>
		DeviceImageConfigXMLParser MyControlXMLBuilder;
		/// <summary>
		/// Instrument configuration read to enumerate the configured modules and their types when
		/// looking for pumps and the HiP sampler.
		/// </summary>
		IFensaVanRW m_InstrConfigRW = null;

        /// <summary>
        /// Prefix for relative method names, which go under Methods\, and for the Scripts\Quant
        /// batch file location.
        /// </summary>
        string m_CustomerHome = String.Empty;
        /// <summary>
        /// Prefix for the Bin\tracecfg.exe path used by SCP_TraceOnOff.
        /// </summary>
        string m_PicardHome = String.Empty;

        #endregion

        #region Constructor
        /// <summary>
        /// Takes the acquisition engine from the engine launcher, the homes from the system services
        /// and the configured modules from the default instrument configuration.
        /// </summary>
        public CAgtSharedScripts()
        {
            object engine = null;
            // The launcher fills the ref object with the engine named AcqEng. The explicit cast
            // throws InvalidCastException if the object does not implement IAgtVoyAcqEng. A null
            // result leaves picEngine null, which SCP_LoadIdleMethod checks for.
            new AgtVoyEngLauncherLib.AgtVoyEngLauncherClass().GetEngine("AcqEng", ref engine);
            picEngine = (IAgtVoyAcqEng)engine;
            MyControlXMLBuilder = new DeviceImageConfigXMLParser();
            AGTPICSYSSERVICESLib.UtilityClass utility = new AGTPICSYSSERVICESLib.UtilityClass();
            m_CustomerHome = utility.GetPicardCustomerHome();
            m_PicardHome = utility.GetPicardHome();
            // Read once here and reused by SCP_PumpsAllOff and GetHIPSampler.
            m_InstrConfigRW = new FensaVanRW(ConfigHelper.GetDefaultInstrConfigXml());
        }
        #endregion

        #region Public Methods

        #region IAgtScript Interface Methods

        /// <summary>
        /// Dispatches on the exact script name, since a switch on a string compares
        /// case-sensitively. Each case ends either in break after its handler or in a throw,
        /// because C# allows no fall-through between cases.
        /// </summary>
        void AGTPICAPPPLUGINIFCLib.IAgtScript.RunScript(string SelectedScript, ref Array Parameters, ref Array ArrSampleInfo)
        {
            try
            {
                // A Parameters array of another element type gives null here, just as a null array
                // does. Scripts that take no parameters accept it, and scripts that need one
                // reject it.
                string[] arrParams = Parameters as string[];

                switch (SelectedScript)
                {
                    // Only a null array passes, so even an empty string array is rejected for this
                    // script.
                    case "SCP_InstrumentStandby":
                        if (arrParams == null)
                        {
                            SCP_InstrumentStandby();
                            break;
                        }
                        else
                        {
                            throw new ArgumentException(Properties.Resources.IDS_ERR_INVALIDARGS);
                        }
                    // Needs exactly one parameter, the method name or path. A zero-length array
                    // and a multi-element array both get the multiple-selection message.
                    case "SCP_LoadIdleMethod":
                        {
                            if (arrParams != null)
                            {
                                if (arrParams.Length == 1)
                                {
                                    SCP_LoadIdleMethod(arrParams[0]);
                                    break;
                                }
                                else
                                {
                                    throw new ArgumentException(Properties.Resources.IDS_ERR_MULTMETHODSEL);
                                }
                            }
                            else
                            {
                                throw new ArgumentException(Properties.Resources.IDS_ERR_NOMEHODSEL);
                            }
                        }
                    case "SCP_PumpsAllOff":
                        {
                            if (arrParams == null)
                            {
                                SCP_PumpsAllOff();
                                break;
                            }
                            else
                            {
                                throw new ArgumentException(Properties.Resources.IDS_ERR_INVALIDARGS);
                            }
                        }
                    // The single parameter must be ON or OFF in any letter case. It is passed on
                    // unchanged, so "on" reaches tracecfg.exe as -state:on.
                    case "SCP_TraceOnOff":
                        {
                            if (arrParams != null)
                            {
                                if (arrParams.Length == 1)
                                {
                                    if (string.Equals(arrParams[0], "OFF", StringComparison.OrdinalIgnoreCase)
                                        || string.Equals(arrParams[0], "ON", StringComparison.OrdinalIgnoreCase))
                                    {
                                        SCP_TraceOnOff(arrParams[0]);
                                        break;
                                    }
                                    else
                                    {
                                        throw new ArgumentException(Properties.Resources.INVALID_TRACE_PARAM);
                                    }
                                }
                                else
                                {
                                    throw new ArgumentException(Properties.Resources.IDS_ERR_INVALIDARGS);
                                }
                            }
                            else
                            {
                                throw new ArgumentException(Properties.Resources.IDS_ERR_NOTRACESTATUS);
                            }
                        }
                    // Needs exactly one parameter, the trace file path. An empty string still
                    // passes this check and is rejected inside SCP_ClearTrace.
                    case "SCP_ClearTrace":
                        if (arrParams != null)
                        {
                            if (arrParams.Length == 1)
                            {
                                SCP_ClearTrace(arrParams[0]);
                                break;
                            }
                            else
                            {
                                throw new ArgumentException(Properties.Resources.IDS_ERR_INVALIDARGS);
                            }
                        }
                        else
                        {
                            throw new ArgumentException(Properties.Resources.IDS_ERR_NOTRACEFILESEL);
                        }
                    // Parameters are not checked here: they may be null and are appended to the
                    // batch command line. ArrSampleInfo must be a two-dimensional string array,
                    // otherwise it arrives as null and GetDataFileName rejects it.
                    case "SCP_ProcessQuantReport":
                        SCP_ProcessQuantReport(arrParams, ArrSampleInfo as string[,]);
                        break;
                    case "SCP_TELBEZOReset":
                        if (arrParams == null)
                        {
                            SCP_TELBEZOReset();
                            break;
                        }
                        else
                        {
                            throw new ArgumentException(Properties.Resources.IDS_ERR_INVALIDARGS);
                        }
                    // Needs a device ID and a command, both non-empty; any elements after the
                    // second are ignored.
                    case "SCP_SendModule":
                        if (arrParams != null && arrParams.Length >= 2 && !string.IsNullOrEmpty(arrParams[0]) && !string.IsNullOrEmpty(arrParams[1]))
                        {
                            SCP_SendModule(arrParams[0], arrParams[1]);
                        }
                        else
                        {
                            throw new ArgumentException(Properties.Resources.INVALIDARGS_SENDMODULE);
                        }
                        break;
                    // Only the first element, the IN or OUT option, is used; further elements are
                    // ignored.
                    case "SCP_ALS_Automation_Interface":
                        if (arrParams == null || arrParams.Length == 0 || string.IsNullOrEmpty(arrParams[0]))
                        {
                            throw new ArgumentException(Properties.Resources.IDS_ERR_INVALIDARGS);
                        }
                        else
                        {
                            SCP_ALS_Automation_Interface(arrParams[0]);
                            break;
                        }
                    // Unknown names end here, including correct names written in a different
                    // letter case.
                    default:
                        throw new ArgumentException(Properties.Resources.IDS_ERR_INVALIDARGS);
                }
            }
            catch (ArgumentException)
            {
                //Rethrow to handle at the Engine level
                throw;
            }
            catch (Exception)
            {
                // Both catch blocks rethrow the original exception unchanged, so the handler's
                // exception type and message reach the caller as thrown.
                throw;
            }
        }
        #endregion

        #endregion
        #region Private Methods
        /// <summary>
        /// SCP_TELBEZOReset
        /// </summary>
        private void SCP_TELBEZOReset()
        {
            try
            {
				// Sends the single ResetInjector action with an empty device ID, whereas the pump
				// and send-module commands name a device.
				SortedList xmlControlActionDictionary = new SortedList();
                xmlControlActionDictionary.Add("ResetInjector", "ResetInjector");
                string resetXmlControlAction = MyControlXMLBuilder.BuildControlActionString(xmlControlActionDictionary);

                picEngine.DoDirectCommand("", resetXmlControlAction);
            }
            catch (Exception)
            {
                // Any failure, including one from XML building, becomes a reset-failed Exception,
                // and the original exception is not kept as its inner exception.
                throw new Exception(Properties.Resources.IDS_ERR_FAILEDTORESET);
            }
        }
        /// <summary>
        /// SCP_InstrumentStandby
        /// </summary>
        private void SCP_InstrumentStandby()
        {
            try
            {
				// Follows the same pattern as SCP_TELBEZOReset: one Standby action with an empty
				// device ID, and any failure becomes a standby-failed Exception.
				SortedList xmlControlActionDictionary = new SortedList();
                xmlControlActionDictionary.Add("Standby", "Standby");
                string standbyXmlControlAction = MyControlXMLBuilder.BuildControlActionString(xmlControlActionDictionary);

                picEngine.DoDirectCommand("", standbyXmlControlAction);
            }
            catch (Exception)
            {
                throw new Exception(Properties.Resources.IDS_ERR_INSTRSTANDBYFAILED);
            }
        }
        /// <summary>
        /// SCP_LoadIdleMethod - Loads a method
        /// </summary>
        private void SCP_LoadIdleMethod(string MethodName)
        {
            string Method = null;//complete path to method

            try
            {
                bool bInstrConfigConflictFound = false;
                bool bProtocolSettingMissing = false;

                //acqEngine should be valid
                if (null == picEngine)
                {
                    // This exception is caught below and replaced, so a missing engine is reported
                    // as a method-load failure.
                    throw new Exception(Properties.Resources.IDS_ERR_INSTROBJGETFAILED);
                }

                //checks for absolute path
                bool bIsAbsolutePath = IsAbsolutePath(MethodName);
                // A name containing a backslash is used as given. Otherwise it is placed under
                // Methods by plain concatenation with no separator added after m_CustomerHome, so
                // "Idle.m" becomes m_CustomerHome + "Methods\Idle.m".
                if (!bIsAbsolutePath)
                {
                    Method = m_CustomerHome + "Methods\\" + MethodName;
                }
                else
                {
                    Method = MethodName;
                }

                // The engine reports through the two ref flags whether protocol settings were
                // missing or whether the method conflicts with the instrument configuration.
                picEngine.LoadMethod(Method, false, ref bProtocolSettingMissing, ref bInstrConfigConflictFound);
                // Either flag only writes an error entry to the logbook. The script still returns
                // normally, so the caller does not see this as a failure.
                if (bProtocolSettingMissing || bInstrConfigConflictFound)
                {
                    LogEnumObj eventObj = new LogEnumObj();
                    eventObj.eventUser = System.Environment.UserName;
                    eventObj.Msg = "Load Method failed due to missing method settings or method is inconsistent";
                    eventObj.logType = LogEnumObj.LogType.EVT_ERROR;
                    eventObj.helpID = 0;
                    eventObj.logCateg = LogEnumObj.LogCategory.CAT_EMPTY;
                    eventObj.logSource = LogEnumObj.LogSource.SRC_INSTRMGR;
                    LogMessageToLogBook.LogMessage(eventObj);
                }
            }
            catch (Exception)
            {
                // Every failure, including the null-engine check and a null method name, surfaces
                // as ArgumentException with the load-failed message.
                throw new ArgumentException(Properties.Resources.IDS_ERR_METHODLOADFAILED);
            }
        }
        /// <summary>
        /// SCP_PumpsAllOff
        /// </summary>
        private void SCP_PumpsAllOff()
        {
            string TracePrefix = "CAgtSharedScripts:::SCP_PumpsAllOff(...)";
            TraceMe.Entry(TraceLevel.Info, TracePrefix);

            try
            {
                // Without an instrument configuration there is nothing to enumerate, so a null
                // configuration is an error rather than a no-op.
                if (m_InstrConfigRW != null)
                {
					SortedList xmlControlActionDictionary = new SortedList();
                    // The action XML is built once before the loop, and the same string goes to
                    // every pump.
                    xmlControlActionDictionary.Add("Standby", "DUMMY");
                    string standbyXmlControlAction = MyControlXMLBuilder.BuildControlActionString(xmlControlActionDictionary);

                    // Only modules that are RC devices and whose module type reports isPump get
                    // the command. An exception on one pump leaves the loop, so later pumps
                    // receive nothing.
                    foreach (IVoyModule aModule in m_InstrConfigRW.GetConfiguredModule())
                    {
                        if (aModule.isRCDevice)
                        {
                            // The module type is cast to IVoyRCModuleType only after isRCDevice
                            // has been confirmed.
                            IVoyRCModuleType rcModule = (IVoyRCModuleType)(m_InstrConfigRW.GetModuleType(aModule.DevID));
                            if (rcModule.isPump)
                            {
                                picEngine.DoDirectCommand(aModule.DevID, standbyXmlControlAction);
                            }
                        }
                    }
                }
                else
                {
                    TraceMe.TracePrint(TraceLevel.Info, TracePrefix, "Failed: mInstrConfigRW is null.");
                    throw new System.NullReferenceException(Properties.Resources.IDS_OBJECT_NOT_INITIALIZED);
                }

            }
            catch (System.Exception ex)
            {
                // Traced and rethrown unchanged; the finally block still writes the exit trace.
                TraceMe.TraceException(TraceLevel.Info, TracePrefix, ex.ToString());
                throw; //don't handle at here. Caller will handle
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Info, TracePrefix);
            }
        }
        /// <summary>
        /// SCP_TraceOnOff
        /// </summary>
        /// <param name="state"> Trace - On / Off</param>
        private void SCP_TraceOnOff(string state)
        {
            try
            {
                // Plain concatenation, so m_PicardHome is used directly as the prefix of
                // Bin\tracecfg.exe.
                string strPath = m_PicardHome + "Bin\\tracecfg.exe";

                ProcessStartInfo startInfo = new ProcessStartInfo(strPath);
                startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                // For example, state OFF gives the argument -state:OFF.
                startInfo.Arguments = "-state:" + state;

                Process proc = new Process();
                proc.StartInfo = startInfo;
                proc.Start();
                // Blocks until tracecfg.exe exits. Its exit code is not read, so only a failure to
                // start it is reported.
                proc.WaitForExit();
            }
            catch (Exception)
            {
                // Start failures become ArgumentException with the trace on/off message.
                throw new ArgumentException(Properties.Resources.IDS_ERR_TRACEONOFFFAILED);
            }
        }

        /// <summary>
        /// SCP_ClearTrace
        /// </summary>
        /// <param name="tracefilePath">Trace File Path</param>
        private void SCP_ClearTrace(string traceFilePath)
        {
            const string TracePrefix = "CAgtSharedScripts::SCP_ClearTrace";
            const int traceLevel = TraceLevel.Info;

            TraceMe.Entry(traceLevel, TracePrefix);

            try
            {
                // An empty path is rejected before any file access.
                if (string.IsNullOrEmpty(traceFilePath))
                {
                    TraceMe.TraceError(traceLevel, TracePrefix, string.Format("{0} file not found", traceFilePath));
                    throw new ArgumentException(Properties.Resources.Error_NoTraceFileProvided);
                }

                // A relative path resolves against the process's current directory.
                string tempPath = Path.GetFullPath(traceFilePath);
                System.IO.FileInfo file = new System.IO.FileInfo(tempPath);
                // The file must already exist, so the OpenOrCreate below opens the existing file
                // rather than creating a new one.
                if (!file.Exists)
                {
                    TraceMe.TraceException(traceLevel, TracePrefix, string.Format("{0} file is invalid", tempPath));
                    throw new ArgumentException(string.Format(Properties.Resources.Error_TraceFileAccess, tempPath));
                }

                TraceMe.TraceInfo(traceLevel, TracePrefix, string.Format("Trace file to be clearred is {0}", tempPath));

                // ReadWrite sharing does not deny other handles read or write access to the file.
                // SetLength(0) then truncates it to zero bytes.
                System.IO.FileStream fileStream = new System.IO.FileStream(tempPath, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite);
                fileStream.SetLength(0);
                fileStream.Close();
            }
            catch (ArgumentException ex)
            {
                // Validation errors, including ones from GetFullPath, pass up unchanged.
                TraceMe.TraceException(traceLevel, TracePrefix, ex.ToString());
                throw; //don't handle at here. Caller will handle
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(traceLevel, TracePrefix, ex.ToString());
                // Any other error, such as an access failure, is wrapped with the given path and
                // the original message, and the original is kept as the inner exception.
                throw new Exception(string.Format(Properties.Resources.Error_ClearTrace_Script, traceFilePath, ex.Message), ex);
            }
            finally
            {
                TraceMe.Exit(traceLevel, TracePrefix);
            }
        }

        /// <summary>
        /// SCP_ProcessQuantReport
        /// </summary>
        /// <param name="commandLineArgs">Arguments/Parameters passed to the script</param>
        /// <param name="sampleInfo">Sample Information passed from acquisition framework</param>
        private void SCP_ProcessQuantReport(string[] commandLineArgs, string[,] sampleInfo)
        {
            const string TracePrefix = "CAgtSharedScripts.SCP_ProcessQuantReport";
            const int traceLevel = TraceLevel.Info;

            TraceMe.Entry(traceLevel, TracePrefix);

            try
            {
                #region Get_Data_File_Path_From_SampleInfo

                // The data file path comes from the sample info table, not from the script
                // parameters.
                string dataFilePath = GetDataFileName(sampleInfo);
                if (string.IsNullOrEmpty(dataFilePath))
                {
                    TraceMe.TraceError(TraceLevel.Error, TracePrefix, "SCP_ProcessQuantReport script: Data file name not found in passed sample info.");
                    throw new ArgumentException(Properties.Resources.Error_ProcessQuantReport_DataFileNameAbsent_InSampleInfoArray, "commandLineArgs");
                }

                #endregion

                #region Parse_Data_File_Path_For_ResultDir_Filename

                string resultFileOnly, resultDirOnly;
                try
                {
                    // For example, D:\Data\run 1.d splits into directory D:\Data and file name run
                    // 1.d. An ArgumentException from an invalid path is rewrapped with that path.
                    resultFileOnly = Path.GetFileName(dataFilePath);
                    resultDirOnly = Path.GetDirectoryName(dataFilePath);
                }
                catch (ArgumentException aex)
                {
                    throw new ArgumentException(string.Format(Properties.Resources.Error_ProcessQuantReport_DataFilePathInvalid, dataFilePath), aex);
                }

                #endregion

                string batchFileDir = Path.Combine(m_CustomerHome, "Scripts");
                string batchFileSubDir = Path.Combine("Quant", Globals.ANALYZEREPORTBATCHFILE);
                // The batch file is expected at the customer home's
                // Scripts\Quant\AnalyzeSampleAndReport.bat, and Path.Combine inserts separators
                // where needed.
                string batchFilePath = Path.Combine(batchFileDir, batchFileSubDir);

                //checking if batch file exists or not.
                if (System.IO.File.Exists(batchFilePath) == false)
                {
                    TraceMe.TraceError(TraceLevel.Error, TracePrefix, "SCP_ProcessQuantReport script: Quant batch file '{0}' either does not exists or not accessible. Script execution failed.", batchFilePath);
                    // A missing batch file raises InvalidOperationException, which the catch below
                    // lets through unchanged.
                    throw new InvalidOperationException(string.Format(Properties.Resources.Error_ProcessQuantReport_BatchFileAbsent, batchFilePath));
                }

                // The command line is the directory, then the file name, then each non-empty
                // script parameter in order, each one passed through QuoteBatchArgument. For
                // example, D:\Data, run 1.d and parameter X give D:\Data "run 1.d" X.
                string arguments = QuoteBatchArgument(resultDirOnly) + " " + QuoteBatchArgument(resultFileOnly);
                if (commandLineArgs != null)
                {
                    foreach (string arg in commandLineArgs)
                    {
                        // Null and empty parameters are dropped rather than passed as empty
                        // arguments.
                        if (!string.IsNullOrEmpty(arg))
                        {
                            arguments = arguments + " " + QuoteBatchArgument(arg);
                        }
                    }
                }
                TraceMe.TraceInfo(TraceLevel.Info, TracePrefix, "SCP_ProcessQuantReport script: Generated command line arguments - '{0}'", arguments);

                //Start Analyze Sample And Report Script
                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                startInfo.FileName = batchFilePath;
                startInfo.Arguments = arguments;
                Process proc = new Process();
                proc.StartInfo = startInfo;
                proc.Start();
                // Waits for the batch file to finish; its exit code is not read.
                proc.WaitForExit();
            }
            catch (ArgumentException ex)
            {
                // ArgumentException is rethrown as is. This includes ArgumentNullException from
                // GetDataFileName and arguments rejected by QuoteBatchArgument.
                TraceMe.TraceException(TraceLevel.Error, TracePrefix, ex);
                throw; //don't handle at here. Caller will handle
            }
            catch (InvalidOperationException ex)
            {
                TraceMe.TraceException(TraceLevel.Error, TracePrefix, ex);
                throw;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Error, TracePrefix, ex);
                // Anything else, such as a failed process start, becomes InvalidOperationException
                // with the original kept as the inner exception.
                throw new InvalidOperationException(Properties.Resources.Error_ProcessQuantReport_ExecutionError, ex);
            }
            finally
            {
                TraceMe.Exit(traceLevel, TracePrefix);
            }
        }

        /// <summary>
        /// Quotes a batch file argument so that the command interpreter passes it on as one literal argument.
        /// </summary>
        private static string QuoteBatchArgument(string arg)
        {
            // Null and empty values pass through unchanged.
            if (string.IsNullOrEmpty(arg))
            {
                return arg;
            }
            if (arg.IndexOf('"') >= 0)
            {
                // An argument containing quotes is accepted only when it starts with one and its
                // next quote is the last character, so "a b" in quotes is returned as is. Text
                // such as a"b, "a"b" or a lone quote throws instead.
                if (arg.Length >= 2 && arg[0] == '"' && arg.IndexOf('"', 1) == arg.Length - 1)
                {
                    return arg;
                }
                throw new ArgumentException(Properties.Resources.IDS_ERR_INVALIDARGS);
            }
            // Whitespace or any of the listed command-interpreter special characters causes the
            // whole argument to be wrapped in quotes, so a&b becomes "a&b". Any other text is
            // returned as is.
            if (arg.IndexOfAny(new char[] { ' ', '\t', '&', '|', '<', '>', '^', '(', ')', ',', ';', '=' }) >= 0)
            {
                return "\"" + arg + "\"";
            }
            return arg;
        }

        /// <summary>
        /// IsAbsolutePath
        /// </summary>
        private bool IsAbsolutePath(string Path)
        {
            try
            {
                // Any name containing a backslash counts as absolute, so Sub\Idle.m is used as
                // given rather than being placed under Methods. A null name throws
                // NullReferenceException here, which SCP_LoadIdleMethod turns into its load-failed
                // ArgumentException.
                int i = Path.IndexOf('\\');
                if (-1 == i)
                {
                    return false;
                }
                return true;
            }
            catch (System.Exception excep)
            {
                throw excep;
            }
        }

        /// <summary>
        /// SCP_SendModule
        /// </summary>
        /// <param name="deviceID">Device ID</param>
        /// <param name="command">command</param>
        private void SCP_SendModule(string deviceID, string command)
        {
            string TracePrefix = "CAgtSharedScripts.SCP_SendModule";
            TraceMe.Entry(TraceLevel.Info, TracePrefix);
            try
            {
                SortedList xmlCommandDictionary = new SortedList();

                // Make xml if command is not null or empty.
                if (!string.IsNullOrEmpty(command))
                {
                    TraceMe.TraceInfo(TraceLevel.Info, TracePrefix, "DeviceID: '{0}' - received input command: '{1}' for execution.", deviceID, command);
                    ArrayList commandList = new ArrayList();
                    commandList.Add(command);
                    // The command is stored as a one-element ArrayList, unlike the plain string
                    // values of the Standby and ResetInjector actions.
                    xmlCommandDictionary.Add("SendModule", commandList); 
                }
                else
                {
                    TraceMe.TraceError(TraceLevel.Info, TracePrefix, "DeviceID: '{0}' - received null or empty input send module command for execution. Script execution will be aborted.", deviceID);
                    // RunScript already rejects empty commands; this check also covers the direct
                    // calls made by SCP_ALS_Automation_Interface.
                    throw new ArgumentException(Properties.Resources.Error_SendModuleNullOrEmptyCommand);
                }

                string xmlcommand = this.MyControlXMLBuilder.BuildControlActionString(xmlCommandDictionary);

                TraceMe.TraceInfo(TraceLevel.Info, TracePrefix, "DeviceID: '{0}' - firing acqEngine.DoDirectCommand for command xml: '{1}'.", deviceID, xmlcommand);

                // Sent to the named device only; the device ID is not checked against the
                // configuration here.
                picEngine.DoDirectCommand(deviceID, xmlcommand);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Info, TracePrefix, ex);
                throw; // No further handling. The outer method does handling.
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Info, TracePrefix);
            }
        }

        /// <summary>
        /// SCP_ALS_Automation_Interface
        /// </summary>
        /// <param name="option">in/out</param>
        private void SCP_ALS_Automation_Interface(string option)
        {
            const String TracePrefix = "CAgtSharedScripts.SCP_ALS_Automation_Interface";

            TraceMe.Entry(TraceLevel.Info, TracePrefix);
            try
            {
                // An empty ID means that no configured module has the HiP-ALS name.
                string deviceID = GetHIPSampler();
                if (!String.IsNullOrEmpty(deviceID))
                {
                    if (!String.IsNullOrEmpty(option))
                    {
                        TraceMe.TraceInfo(TraceLevel.Info, TracePrefix, "DeviceID: '{0}' - input option: {1}", deviceID, option);
                        // A case-insensitive match on IN or OUT selects one of two fixed commands,
                        // which are sent through SCP_SendModule.
                        if (String.Compare(option, Globals.SCRIPT_AIA_MovePlate_In, true) == 0)
                        {
                            TraceMe.TraceInfo(TraceLevel.Info, TracePrefix, "DeviceID: '{0}' - Firing command: {1}", deviceID, Globals.SCRIPT_AIA_MovePlate_In_Command);
                            SCP_SendModule(deviceID, Globals.SCRIPT_AIA_MovePlate_In_Command);
                        }
                        else if (String.Compare(option, Globals.SCRIPT_AIA_MovePlate_Out, true) == 0)
                        {
                            TraceMe.TraceInfo(TraceLevel.Info, TracePrefix, "DeviceID: '{0}' - Firing command: {1}", deviceID, Globals.SCRIPT_AIA_MovePlate_Out_Command);
                            SCP_SendModule(deviceID, Globals.SCRIPT_AIA_MovePlate_Out_Command);
                        }
                        else
                        {
                            TraceMe.TraceError(TraceLevel.Error, TracePrefix, "DeviceID: '{0}' - Invalid option '{1}' passed for script execution. Script execution will be aborted.", deviceID, option);
                            throw new ArgumentException("Invalid option '" + option + "'");
                        }
                    }
                    else
                    {
                        TraceMe.TraceError(TraceLevel.Error, TracePrefix, "DeviceID: '{0}' - Null or empty option passed to SCP_ALS_Automation_Interface script execution. Script execution will be aborted.", deviceID);
                        throw new ArgumentException(Properties.Resources.Error_ALS_Automation_NullOrEmptyOption);
                    }
                }
                else
                {
                    // With no HiP sampler configured, the script only traces an error and returns
                    // normally, so the caller sees success.
                    TraceMe.TraceError(TraceLevel.Error, TracePrefix, "Automation interface can be executed only on Hip-Sampler device. Ignoring the command.");
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Error, TracePrefix, ex);
                throw; // No further handling. The outer method does handling.
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Info, TracePrefix);
            }
        }

        /// <summary>
        /// GetHIPSampler
        /// </summary>
        /// <returns>device id of HiP sampler</returns>
        private string GetHIPSampler()
        {
            const String TracePrefix = "CAgtSharedScripts.GetHIPSampler";

            TraceMe.Entry(TraceLevel.Info, TracePrefix);
            
            string HIPSamplerID = string.Empty;
            
            try
            {              
                if (m_InstrConfigRW != null)
                {
                    // The loop does not stop at a match, so when several modules carry the HiP-ALS
                    // name, the last one's ID is returned. With no match the result stays empty.
                    foreach (IVoyModule voyModule in m_InstrConfigRW.GetConfiguredModule())
                    {
                        if (string.Equals(voyModule.DevName, Globals.HIPALS_DEVNAME, StringComparison.OrdinalIgnoreCase))
                        {
                            HIPSamplerID = voyModule.DevID;
                        }
                    }
                }
                else
                {
                    TraceMe.TraceError(TraceLevel.Info, TracePrefix, "Failed: m_InstrConfigRW is null.");
                    // A missing configuration raises InvalidOperationException here, where
                    // SCP_PumpsAllOff raises NullReferenceException.
                    throw new InvalidOperationException(Properties.Resources.IDS_OBJECT_NOT_INITIALIZED);
                }

                return HIPSamplerID;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Info, TracePrefix, ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Info, TracePrefix);
            }
        }

        /// <summary>
        /// GetDataFileName
        /// </summary>
        /// <param name="sampleInfo"></param>
        /// <returns>DataFileName</returns>
        private string GetDataFileName(string[,] sampleInfo)
        {
            const string TracePrefix = "CAgtSharedScripts.GetDataFileName";

            TraceMe.Entry(TraceLevel.Info, TracePrefix);

            try
            {
                if (sampleInfo == null)
                {
                    TraceMe.TraceError(TraceLevel.Error, TracePrefix, "Null sample info array passed.");
                    throw new ArgumentNullException("sampleInfo", "Sample information array passed to the script cannot be null.");
                }

                // The lower and upper bounds of the first dimension are used, so every row is
                // searched. Each row holds a name in column 0 and a value in column 1, and a table
                // with fewer than two columns makes the indexing throw.
                int ubound = sampleInfo.GetUpperBound(0);
                string dataFilePath = String.Empty;
                for (int i = sampleInfo.GetLowerBound(0); i <= ubound; i++)
                {
                    // Names are matched case-insensitively against DataFileName or Data File, and
                    // the first matching row wins.
                    if (string.Equals(sampleInfo[i, 0], "DataFileName", StringComparison.OrdinalIgnoreCase)
                        || string.Equals(sampleInfo[i, 0], "Data File", StringComparison.OrdinalIgnoreCase))
                    {
                        dataFilePath = sampleInfo[i, 1];
                        break;
                    }
                }

                // A missing name or an empty value only logs a warning. The empty string is
                // returned, and SCP_ProcessQuantReport turns it into an ArgumentException.
                if (string.IsNullOrEmpty(dataFilePath))
                {
                    TraceMe.TraceWarning(TraceLevel.Error, "CAgtSharedScripts.GetDataFileName", "Failed to obtain data file name from dataset of sampleInfoXml for RealtimePlot report(s).");
                }
                else
                {
                    TraceMe.TraceInfo(TraceLevel.Info, TracePrefix, "Data file passed in sample info array '{0}'", dataFilePath);
                }

                return dataFilePath;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Error, TracePrefix, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Info, TracePrefix);
            }
        }

        #endregion
    }
}
