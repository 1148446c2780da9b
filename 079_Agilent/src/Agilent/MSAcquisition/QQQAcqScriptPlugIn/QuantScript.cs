using System;
using System.Linq;
using System.Text;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using AgtVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using System.IO;
using System.Xml;
using System.Diagnostics;
using Microsoft.Win32;
using System.Runtime.InteropServices;

namespace Agilent.MSAcquisition.QQQAcqScriptPlugIn
{
    /// <summary>
    /// Class that runs quant scripts.
    /// </summary>
    public class QuantScript
    {
        private string scriptFullName = "OptimizerQuant.script";
        private string scriptPath;
        private string dataPath;
        private AgtVoySystemHelper m_SystemHelper;
        /// <summary>
        /// Predefined handle value for HKEY_LOCAL_MACHINE, needed because the P/Invoke path takes a
        /// raw hive handle rather than a RegistryKey.
        /// </summary>
        static readonly UIntPtr MyHKEY_LOCAL_MACHINE = new UIntPtr(0x80000002);
        /// <summary>
        /// Forces the 64-bit registry view so a 32-bit process can read keys that redirection would
        /// otherwise hide.
        /// </summary>
        static int KEY_WOW64_64KEY = 0x0100;
        static int KEY_QUERY_VALUE = 0x0001;
        static int ERROR_SUCCESS = 0;

        [DllImport("Advapi32.dll")]
        static extern UInt32 RegOpenKeyEx(UIntPtr hKey, string lpSubKey, UInt32 ulOptions, int samDesired, out int phkResult);

        [DllImport("Advapi32.dll")]
        static extern UInt32 RegCloseKey(int hKey);

        [DllImport("advapi32.dll")]
        public static extern Int32 RegQueryValueEx(int hKey, string lpValueName,
            int lpReserved, ref uint lpType, System.Text.StringBuilder lpData, ref uint lpcbData);

        /// <summary>
        /// State is filled in by RunQuantScript, so one instance holds the paths of the last run
        /// only.
        /// </summary>
        public QuantScript() { }

        /// <summary>
        /// Runs an Method Optimizer quant script
        /// </summary>
        /// <param name="sysHelper">An instance of AgtVoySystemHelper.</param>
        /// <param name="resultDir">The resulting sampleset folder</param>
        public void RunQuantScript(AgtVoySystemHelper sysHelper, string resultDir)
        {
            // RunOptQuantScript reads dataPath and scriptPath from fields, so both must be set
            // before it is called.
            dataPath = resultDir;
            m_SystemHelper = sysHelper;
            TraceMe.Entry(TraceMe.TRACETAG_MAINLINE, "QuantScript::RunQuantScript");

            // make sure all directories exist
            if (!System.IO.Directory.Exists(dataPath))
            {
                string strException = string.Format("Data folder {0} does not exist", dataPath);
                TraceMe.TraceException(TraceMe.TRACETAG_MAINLINE, "RunQuantScript", strException);
                // Errors are traced, not thrown, so the acquisition run that calls this is never
                // interrupted by a quant failure.
                return;     // Nothing we can do
            }

            // The script is looked up under the customer home as
            // Scripts\Acq\OptimizerQuant.script.
            scriptPath = System.IO.Path.Combine(m_SystemHelper.GetCustomerHome(), @"Scripts\Acq");
            scriptPath = System.IO.Path.Combine(scriptPath, scriptFullName);

            if (!System.IO.File.Exists(scriptPath))
            {
                string strException = string.Format("Script file {0} does not exist", scriptPath);
                TraceMe.TraceException(TraceMe.TRACETAG_MAINLINE, "RunQuantScript", strException);
                return;     // Nothing we can do
            }

            try
            {
                RunOptQuantScript(dataPath);
            }
            catch (Exception ex)
            {

                // Exceptions from RunOptQuantScript, including a non-success status, end here and
                // only reach the trace.
                TraceMe.TraceException(TraceMe.TRACETAG_MAINLINE, "RunQuantScript", ex.Message);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TRACETAG_MAINLINE, "QuantScript::RunQuantScript");
            }

        }

        /// <summary>
        /// Blocks on console input, so it must not be called from the acquisition process without a
        /// console.
        /// </summary>
        private static void PromptForExit()
        {
            // Give a chance to read the output
            Console.WriteLine("Press <Enter> to continue");
            Console.ReadLine();
        }

        /// <summary>
        /// Runs the optimizer quant script.
        /// </summary>
        /// <param name="resultDir">The sampleset folder.</param>
        private void RunOptQuantScript(string resultDir)
        {
            String quantEXEPath;
            String tmpErrorMessage;
            String outputString = System.String.Empty;
            TraceMe.Entry(TraceMe.TRACETAG_MAINLINE, "QuantScript::RunOptQuantScript");

            // Failure message may be empty, since GetQuantEXEPath sets it only when an exception
            // occurs.
            if (!GetQuantEXEPath(out quantEXEPath, out tmpErrorMessage))
            {
                throw new System.ApplicationException(tmpErrorMessage);
            }

            // The Path to result Folder (containing .d)
            outputString = System.IO.Path.Combine(resultDir, @"system\Worklist.wkl");
            // QuantConsole writes its status file here; it is deleted before the run so a stale
            // file is never read as this run's result.
            String statusPathFolder = System.IO.Path.Combine(dataPath, Globals.DIR_AUTOMATIONSTATUS);
            String analyzeStatusPathFile = System.IO.Path.Combine(statusPathFolder,
                System.IO.Path.GetFileNameWithoutExtension(dataPath) + Globals.EXT_QUANT_ANALYZE_STATUS);

            // Excel file to store the quanation results
            String outputExcelFile = (System.IO.Path.GetFileNameWithoutExtension(dataPath) + ".xlsx");

            // construct quant exe parameters
            String quantEXEParameter = String.Format("{0}\"{1}\"", Globals.QUANT_PARAM_SCRIPT, scriptPath);
            string WorklistscriptPath = outputString;

            // Read from system\Worklist.wkl in the result folder; a missing or unparsable worklist
            // yields -1 or a partial count rather than an error.
            string calPosition = GetFirstCalibrationPosinWorklist(WorklistscriptPath).ToString();
            quantEXEParameter += String.Format(Globals.QUANT_PARAM_DATAPATHNAME, dataPath);
            quantEXEParameter += String.Format(Globals.QUANT_PARAM_OUTPUTEXCELFILE, outputExcelFile);
            quantEXEParameter += String.Format(Globals.QUANT_PARAM_CALIBRATION, calPosition);
          
            // Remove an old analyze status file
            if (System.IO.File.Exists(analyzeStatusPathFile))
            {
                // DeleteDirectory also accepts a file: it clears attributes and deletes it without
                // recursing.
                DeleteDirectory(new System.IO.FileInfo(analyzeStatusPathFile));
            }

            // Remove old files from directory
            String strQuantResultDir = System.IO.Path.Combine(dataPath, Globals.DIR_QUANTRESULTS);
            String analysisResultFile = System.IO.Path.Combine(strQuantResultDir,
                System.IO.Path.GetFileNameWithoutExtension(dataPath) + Globals.EXT_QUANT_ANALYSIS_RESULT);

            String generatedQuantMethodFile = System.IO.Path.Combine(strQuantResultDir,
                "generated.quantmethod.xml");

            String excelFile = System.IO.Path.Combine(strQuantResultDir,
                outputExcelFile);

            // Any one leftover result file causes the whole QuantResults folder to be removed,
            // including files not named here.
            if(System.IO.File.Exists(analysisResultFile) ||
                System.IO.File.Exists(generatedQuantMethodFile) ||
                System.IO.File.Exists(excelFile))
            {
                    DeleteDirectory(new System.IO.DirectoryInfo(strQuantResultDir));
            }

            // Checked after the folder deletion, so it only matters when the folder survived
            // because none of the three files existed.
            String auditFile = System.IO.Path.Combine(strQuantResultDir,
                System.IO.Path.GetFileNameWithoutExtension(dataPath) + Globals.EXT_QUANT_AUDIT_FILE);

            if (System.IO.File.Exists(auditFile))
            {
                DeleteDirectory(new System.IO.FileInfo(auditFile));
            }

            // Create the process invoking QuantConsole.exe
            System.Diagnostics.Process procACQMethodOpt = new System.Diagnostics.Process();
            procACQMethodOpt.StartInfo.FileName = quantEXEPath;
            procACQMethodOpt.StartInfo.Arguments = quantEXEParameter;

            // Hide Window
            procACQMethodOpt.StartInfo.UseShellExecute = false;
            procACQMethodOpt.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            procACQMethodOpt.StartInfo.CreateNoWindow = true;
            procACQMethodOpt.StartInfo.RedirectStandardOutput = true;
            procACQMethodOpt.StartInfo.RedirectStandardError = true;

            TraceMe.TraceInfo(TraceMe.TRACETAG_MAINLINE, "RunOptQuantScript", quantEXEParameter);

            StringBuilder errBuilder = new StringBuilder();
            procACQMethodOpt.ErrorDataReceived += (sender, e) => { if (e.Data != null) { errBuilder.AppendLine(e.Data); } };

            // Start the process.  Run in the background.
            procACQMethodOpt.Start();
            // Get messages from the QuantConsole

            // stderr is collected in the background while stdout is read to end, so neither
            // pipe can fill up and stall QuantConsole.
            procACQMethodOpt.BeginErrorReadLine();
            string outputMsg = procACQMethodOpt.StandardOutput.ReadToEnd();


            // Wait until process terminates
            procACQMethodOpt.WaitForExit();
            string errMsg = errBuilder.ToString();

            // write info message to Instrument Trace
            TraceMe.TraceInfo(TraceMe.TRACETAG_MAINLINE, "RunOptQuantScript", outputMsg);

            if (!string.IsNullOrEmpty(errMsg))
            {
                // write error message to Instrument Trace
                TraceMe.TraceError(TraceMe.TRACETAG_MAINLINE, "RunOptQuantScript", errMsg);
            }

            // The status file takes precedence over the exit code; a missing Status node is
            // treated as success.
            if (System.IO.File.Exists(analyzeStatusPathFile))
            {
                // Get the result from the QuantConsole's analyze status file.
                XmlDocument analyzeStatusDoc = new XmlDocument();
                // No resolver, so the XML cannot pull in external entities or DTDs.
                analyzeStatusDoc.XmlResolver = null;
                analyzeStatusDoc.Load(analyzeStatusPathFile);

                XmlNode oStatusNode = analyzeStatusDoc.SelectSingleNode(Globals.XPATH_AUTOMATIONSTATUS);
                if (oStatusNode != null)
                {
                    string statusInfo = oStatusNode.InnerText;
                    TraceMe.TraceInfo(TraceMe.TRACETAG_MAINLINE, "RunOptQuantScript", statusInfo);

                    // Not "Success": report the error message
                    if (!statusInfo.Equals(Globals.AUTOMATIONSTATUS_SUCCESS, StringComparison.OrdinalIgnoreCase))
                    {
                        // Status text is compared ignoring case, so "success" also passes.
                        tmpErrorMessage = String.Empty;
                        XmlNode oErrorMsgNode = analyzeStatusDoc.SelectSingleNode(Globals.XPATH_AUTOMATIONSTATUS_ERRMSG);
                        if (oErrorMsgNode != null)
                        {
                            tmpErrorMessage = oErrorMsgNode.InnerText;
                        }
                        TraceMe.TraceException(TraceMe.TRACETAG_MAINLINE, "RunOptQuantScript", tmpErrorMessage);

                        throw new System.ApplicationException(tmpErrorMessage);
                    }
                }

            }
            else if (procACQMethodOpt.ExitCode != 0)
            {
                // use the exit code from console app if we cannot read from its' analyze status xml file 
                // (in case of deep failure and the Windows Error Report popup dialog box just appears)
                throw new System.ApplicationException("Quant terminated with error, code=" + procACQMethodOpt.ExitCode);
            }
            // Not reached when an exception is thrown; the caller's finally still traces its own
            // exit.
            TraceMe.Exit(TraceMe.TRACETAG_MAINLINE, "QuantScript::RunOptQuantScript");
        }

        /// <summary>
        /// Gets the path of quant.exe from registry
        /// </summary>
        /// <param name="quantEXEPath">return path of quant.exe in this out parameter</param>
        /// <param name="errorMessage">string containing error message</param>
        /// <returns>true if quant.exe is found in Windows registry, otherwise returns false</returns>
        private static bool GetQuantEXEPath(out string quantEXEPath, out string errorMessage)
        {
            Boolean result = true;
            quantEXEPath = String.Empty;
            errorMessage = String.Empty;

            TraceMe.Entry(TraceMe.TRACETAG_MAINLINE, "QuantScript::GetQuantEXEPath");

            RegistryKey regKey = null;
            string regPath = Globals.AGTPIC_AGILENT_MASSHUNTER_QUANT;

            try
            {
                string quantEXEHomeDir = String.Empty;

                regKey = Registry.LocalMachine;
                // Order is the native view, then Wow6432Node, then the 64-bit view through
                // P/Invoke; the first hit wins.
                RegistryKey subKey = regKey.OpenSubKey(regPath);
                if (subKey == null)
                {
                    subKey = regKey.OpenSubKey(@"SOFTWARE\Wow6432Node\Agilent\MassHunter\Workstation\Quant");
                }

                // Try to get the keypath from 64-bit registry
                if (subKey == null)
                {
                    // Try if we are on 64bit machine
                    quantEXEHomeDir = GetRegKey64(MyHKEY_LOCAL_MACHINE, regPath, KEY_WOW64_64KEY, Globals.AGTPIC_HOME);
                }

                // Only reaches this point with both empty if all three lookups found nothing.
                if (subKey == null && String.IsNullOrEmpty(quantEXEHomeDir))
                {
                    result = false;
                    TraceMe.TraceException(TraceMe.TRACETAG_MAINLINE, "QuantScript::GetQuantEXEPath", "Please make sure that Quant software is installed. " + errorMessage);
                    return result;
                }

                object objQuantHome = default(object);
                if (subKey != null)
                {
                    objQuantHome = subKey.GetValue(Globals.AGTPIC_HOME);
                    if (objQuantHome == null)
                    {
                        result = false;
                        TraceMe.TraceException(TraceMe.TRACETAG_MAINLINE, "QuantScript::GetQuantEXEPath", errorMessage);
                        return result;
                    }
                    quantEXEHomeDir = objQuantHome.ToString();
                }
                if (!String.IsNullOrEmpty(quantEXEHomeDir))
                {
                    quantEXEPath = System.IO.Path.Combine(quantEXEHomeDir, Globals.STR_ARCHER_BIN);
                    quantEXEPath = System.IO.Path.Combine(quantEXEPath, Globals.STR_QUANT_EXE);
                }
                // Also fails when the Home value is an empty string, since quantEXEPath then stays
                // empty.
                if (!File.Exists(quantEXEPath))
                {
                    result = false;
                    TraceMe.TraceException(TraceMe.TRACETAG_MAINLINE, "QuantScript::GetQuantEXEPath", errorMessage);
                    return result;
                }
            }
            catch (System.Exception)
            {
                result = false;
                errorMessage = "Quant is not installed";
                TraceMe.TraceException(TraceMe.TRACETAG_MAINLINE, "QuantScript::GetQuantEXEPath", errorMessage);

            }
            finally
            {
                TraceMe.Exit(TraceMe.TRACETAG_MAINLINE, "QuantScript::GetQuantEXEPath");
            }
            return result;
        }

        /// <summary>
        /// Function will set recursive file Attribute to normal which will then be deleted
        /// </summary>
        /// <param name="fileSystemObject">File or folder</param>
        private static void DeleteDirectory(System.IO.FileSystemInfo fileSystemObject)
        {
            // The recursion will eventually be done on a FILE,
            // at which point the following statement sets the
            // FILE to a Normal status. This has to be done since
            // a file cannot be deleted if it has one of these statuses.
            //
            // ReadOnly, Hidden, System, etc.
            fileSystemObject.Attributes = System.IO.FileAttributes.Normal;

            // Create a DirectoryInfo object equal to the incoming object
            System.IO.DirectoryInfo directory = fileSystemObject as System.IO.DirectoryInfo;
            if (directory != null)
            {
                // Call FileSystemInfo objects of the DirectoryInfo
                // object. This method will return back a
                // combined collection of files and directories.
                foreach (System.IO.FileSystemInfo childFileSystemObject in directory.GetFileSystemInfos())
                {
                    // Since at this point we don't know if we have a
                    // Directory or a File, we simply recall this
                    // function until we eventually end up with a FILE.
                    // At th FILE point, we will change the Attribute
                    // and delete the file...we hope.
                    DeleteDirectory(childFileSystemObject);
                }
            }
            // After deleting all the child information,
            // delete the file or directory.
            fileSystemObject.Delete();
        }
        //Function to get the position in the worklist Of the first Calibration in a worklist
        private int GetFirstCalibrationPosinWorklist(string sWKFileName)
        {
            // -1 means the worklist file does not exist; the caller passes it to QuantConsole
            // unchanged.
            int iRtnCode = -1;
            int iCalibsamplePos = -1;
            bool bReturn = false;
            if (!System.IO.File.Exists(sWKFileName))
            {
                return iRtnCode;
            }

            TraceMe.Entry(TraceMe.TRACETAG_MAINLINE, "QuantScript::GetFirstCalibrationPosinWorklist");
            try
            {
                XmlDocument mWedMgrWKLFile = new XmlDocument();
                mWedMgrWKLFile.XmlResolver = null;
                mWedMgrWKLFile.Load(sWKFileName);
                // Throws a NullReferenceException, caught below, when JobDataList is missing; the
                // count reached so far is returned.
                XmlNode oWKLJobDataListNode = mWedMgrWKLFile.SelectSingleNode("WorklistManager/WorklistInfo/JobDataList");
                XmlNodeList oJobDataNodeList = oWKLJobDataListNode.SelectNodes("JobData");
                foreach (XmlNode oJobDataNode in oJobDataNodeList)
                {
                    if (bReturn)
                    {
                        break;
                    }
                    foreach (XmlNode oJobDataChildNode in oJobDataNode)
                    {                    
                        if (bReturn)
                        {
                            break;
                        }
                        if (String.Compare(oJobDataChildNode.Name, "SampleInfo", true) == 0)
                        {
                            foreach (XmlNode childNode1 in oJobDataChildNode)
                            {
                                if (bReturn)
                                {
                                    break;
                                }
                                if (String.Compare(childNode1.Name, "SampleType", true) == 0)
                                {
                                    if (String.Compare(childNode1.InnerText, "Calibration", true) == 0)
                                    {
                                        bReturn = true;
                                        break;
                                    }
                                }
                            }

                            // Counts every SampleInfo scanned, including the calibration one,
                            // starting from -1, so the first calibration job gives 0, the third
                            // gives 2; with no calibration it is the last index.
                            iCalibsamplePos = iCalibsamplePos + 1;
                        }
                    }
                }

                TraceMe.TraceInfo(TraceMe.TRACETAG_MAINLINE,
                                 "GetFirstCalibrationPosinWorklist",
                                 "position = " + iCalibsamplePos.ToString());
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TRACETAG_MAINLINE, "GetFirstCalibrationPosinWorklist", ex.Message);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TRACETAG_MAINLINE, "QuantScript::GetFirstCalibrationPosinWorklist");
            }
            return iRtnCode = iCalibsamplePos;
        }

        /// <summary>
        /// Reads a value from the 64-bit registry view
        /// </summary>
        /// <param name="inHive">RegistryHive</param>
        /// <param name="inKeyName">Name of the Key</param>
        /// <param name="keyType">Format Key type</param>
        /// <param name="inPropertyName">Registry Keyname</param>
        /// <returns>String Containing the value</returns>
        public static string GetRegKey64(UIntPtr inHive, String inKeyName, int keyType, String inPropertyName)
        {
            string returnValue = string.Empty;
            int hkey = 0;

            try
            {
                // Query-only access combined with the view flag, e.g. 0x0001 | 0x0100 for the
                // 64-bit view.
                uint lResult = RegOpenKeyEx(inHive, inKeyName, 0, KEY_QUERY_VALUE | keyType, out hkey);
                if (ERROR_SUCCESS != lResult)
                {
                    return returnValue;
                }
                uint lpType = 0;
                // Size is in bytes, but the StringBuilder holds 1024 characters, so the buffer is
                // larger than the size reported to the API.
                uint lpcbData = 1024;
                StringBuilder sb = new StringBuilder(1024);
                Int32 ret = RegQueryValueEx(
                    hkey,
                    inPropertyName, 0,
                    ref lpType,
                    sb,
                    ref lpcbData);
                if (ret == ERROR_SUCCESS)
                {
                    returnValue = sb.ToString();
                    return returnValue;
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // A handle of 0 means the key was never opened; the comparison uses ERROR_SUCCESS
                // only because both are 0.
                if (ERROR_SUCCESS != hkey)
                {
                    RegCloseKey(hkey);
                }
            }
            return returnValue;
        }
    }
}
