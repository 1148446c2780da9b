/*
 * Runs the pre-run or post-run script named in a method's script settings through a script
 * manager, and records each run in the system logbook. ExecutePreScript and ExecutePostScript copy
 * the project, procedure and input parameter into instance fields and set bPreScript. They then
 * turn the sample XML into a two-column name/value array and call ExecuteScript. ExecuteScript
 * reads bPreScript to choose the log text, writes the logbook entry, and only then starts the
 * script. Because the flag and the script fields are per-instance state, pre and post calls on one
 * instance must not overlap. Every method traces entry, exit and any exception, then rethrows.
 */
#region Using

using System;
using Agilent.MSAcquisition.ScriptManager;
using Agilent.MSAcquisition.SampleInfoRW;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using BrameVan.Properties;
using AgtVoyException = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyException;
using AgtVoyUserMessage = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyUserMessage;
using IAgtSampleInfoXMLStringMgr = Agilent.MSAcquisition.SampleInfoRW.ITallalorSampleInfoXMLStringMgr;
using AgtSampleInfo = Agilent.MSAcquisition.SampleInfoRW.TallalorSampleInfo;

#endregion

namespace Agilent.MassSpectrometry.LCMSAcquisition.BrameVan
{
    public class AgtVoyScriptExecutor
    {
        /// <summary>
        /// Set by the two public entry points and read only by ExecuteScript, to choose between the
        /// pre-run and post-run log message.
        /// </summary>
        private bool bPreScript = false;
        /// <summary>
        /// These hold the project, procedure and parameters of the last script requested; each
        /// public call overwrites all three before use.
        /// </summary>
        private string scriptPath;
        private string selectedScript;
        private string scriptParams;
        
        /// <summary>
        /// There is one script manager per executor, and the constructor gives it its driver ID
        /// before any script can run.
        /// </summary>
        private readonly IAgtScriptManager m_scriptMgr = new CAgtScriptManager();
     
        public AgtVoyScriptExecutor()
        {
            // Globals.DeviceID is "IMGR", so every script started by this executor is issued under
            // that driver ID.
            m_scriptMgr.SetScriptDriverID(Globals.DeviceID);

        }
        public void ExecutePreScript(IDravoVia methodInfo, string sSampleInfo, string userName)
        {
            const string methodName = "AgtVoyScriptExecutor.ExecutePreScript";
            TraceMe.Entry(TraceingEnable.ENABLE_TIME_ENTRY, methodName);
            try
            {
                // Must be set before ExecuteScript runs, because ExecuteScript reads it to format
                // the pre-run log line.
                bPreScript = true;
                scriptPath = methodInfo.PreRunScriptInfo.ProjectName;
                selectedScript = methodInfo.PreRunScriptInfo.ProcedureName;
                scriptParams = methodInfo.PreRunScriptInfo.InParameter;

                // If the sample XML yields no names or no values, this throws before anything is
                // logged or run.
                string[,] arrySampleInfo = GetSampleInfoInNameValueForm(sSampleInfo);

                ExecuteScript(scriptPath, selectedScript, scriptParams, arrySampleInfo, userName);

            }
            catch (Exception e)
            {

                TraceMe.TraceException(TraceingEnable.ENABLE_TIME_ENTRY, methodName, e);
                // The bare throw keeps the original stack trace for the caller.
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceingEnable.ENABLE_TIME_ENTRY, methodName);
            }
        }

        public void ExecutePostScript(IDravoVia methodInfo, string sSampleInfo, string userName)
        {
            const string methodName = "AgtVoyScriptExecutor.ExecutePostScript";
            TraceMe.Entry(TraceingEnable.ENABLE_TIME_ENTRY, methodName);
            try
            {
                // Cleared here so the log entry uses the post-run text even if this instance last
                // ran a pre-run script.
                bPreScript = false;
                scriptPath = methodInfo.PostRunScriptInfo.ProjectName;
                selectedScript = methodInfo.PostRunScriptInfo.ProcedureName;
                scriptParams = methodInfo.PostRunScriptInfo.InParameter;

                string[,] arrySampleInfo = GetSampleInfoInNameValueForm(sSampleInfo);

                ExecuteScript(scriptPath, selectedScript, scriptParams, arrySampleInfo, userName);
               
            }
            catch (Exception e)
            {

                TraceMe.TraceException(TraceingEnable.ENABLE_TIME_ENTRY, methodName, e);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceingEnable.ENABLE_TIME_ENTRY, methodName);
            }
           
        }
        /// <summary>
        /// The logbook entry is written before the script starts. A failing logbook write therefore
        /// stops the script from running, and the entry stays in the log even when the script
        /// itself fails afterwards.
        /// </summary>
        private void ExecuteScript(string sScrptFilePath, string selectedScript, string parameters, string[,] arrySampleInfo, string userName)
        {
            const string methodName = "AgtVoyScriptExecutor.ExecuteScript";
            TraceMe.Entry(TraceingEnable.ENABLE_INFO, methodName);
            try
            {
                LogEnumObj logItem = new LogEnumObj();
                logItem.eventUser = userName;
                  if (bPreScript)
                  {
                      // The braces are appended outside String.Format, so they reach the log text
                      // as literal characters and are not read as placeholders. The text is the
                      // formatted script-name resource, then "{", then the resource formatted with
                      // the parameters and path, then "}".
                      logItem.Msg = String.Format(Resources.IDS_PRE_SCRIPT_PATH, selectedScript) + "{" + String.Format(Resources.IDS_SCRIPT_PRINT_END, parameters, sScrptFilePath) + "}";
                  }
                  else
                  {
                      logItem.Msg = String.Format(Resources.IDS_POST_SCRIPT_PATH, selectedScript) + "{" + String.Format(Resources.IDS_SCRIPT_PRINT_END, parameters, sScrptFilePath) + "}";
                  }
                // Help ID 0 and type EVT_NORMAL, with the instrument manager as source, describe
                // the entry that gets written.
                logItem.helpID = 0;
                logItem.logCateg = LogEnumObj.LogCategory.CAT_EMPTY;
                logItem.logSource = LogEnumObj.LogSource.SRC_INSTRMGR;
                logItem.logType = LogEnumObj.LogType.EVT_NORMAL;
                // This replaces the CAT_EMPTY set above, so the entry is written with category
                // CAT_RUNSTARTED.
                logItem.logCateg = LogEnumObj.LogCategory.CAT_RUNSTARTED;
                LogMessageToLogBook.LogMessage(logItem);
               
                // arrySampleInfo is the [n,2] array from GetSampleInfoInNameValueForm; row i holds
                // the script name and the value of the i-th sample column.
                m_scriptMgr.ExecuteScript(sScrptFilePath, selectedScript, parameters, arrySampleInfo);
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceingEnable.ENABLE_INFO, methodName, e);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceingEnable.ENABLE_TIME_ENTRY, methodName);
            }
        }
        /// <summary>
        /// Parses the sample XML and returns one row per sample column: column 0 holds the
        /// script-side name from GetScriptSystemName and column 1 the value. Of the six arrays
        /// read, only names and values reach the result.
        /// </summary>
        private static string[,] GetSampleInfoInNameValueForm(string sampleInfo)
        {
            string[] arrayNames = null;
            string[] arrayDisplayNames = null;
            string[] arrayValues = null;
            string[] arrayUnits = null;
            string[] arraySizes = null;
            string[] arrayTypes = null;

            const string methodName = "AgtVoyScriptExecutor.GetSampleValueInNameValueForm";
            TraceMe.Entry(TraceingEnable.ENABLE_TIME_ENTRY, methodName);
            try
            {
                IAgtSampleInfoXMLStringMgr sampleInfoMgr = new AgtSampleInfo();
                sampleInfoMgr.CacheSampleInfoFromXMLString(sampleInfo);
                sampleInfoMgr.GetSampleInfo(out arrayNames, out arrayDisplayNames, out arrayValues, out arrayUnits, out arraySizes, out arrayTypes);
                
                // An XML with no names or no values becomes an error user message instead of an
                // empty array, so no script runs without sample data.
                if ( arrayNames == null || arrayNames.Length <= 0 || arrayValues == null || arrayValues.Length <= 0)
                {
                    throw new AgtVoyException(new AgtVoyUserMessage(UserMessageType.UmtError, Resources.Invalid_SampleInfo_From_SampleInfoRW));
                }

                // Sized from arrayNames. arrayValues is read at the same index, so a values array
                // shorter than the names array ends in IndexOutOfRangeException, which is traced
                // and rethrown below.
                string[,] arrayNameValuePair = new string[arrayNames.Length, 2];
                int counter = 0;
                foreach (string sNames in arrayNames)
                {
                    // Example: a column "Sample ID" with value "S1" becomes the row {"Identifier",
                    // "S1"}.
                    string scriptSystemName = GetScriptSystemName(sNames);
                    arrayNameValuePair[counter, 0] = scriptSystemName;
                    arrayNameValuePair[counter, 1] = arrayValues[counter];
                    counter++;
                }
                return arrayNameValuePair;
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceingEnable.ENABLE_TIME_ENTRY, methodName, e);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceingEnable.ENABLE_TIME_ENTRY, methodName);
            } 
        }
        /// <summary>
        /// Maps a sample column label to the name that scripts use, taken from Globals. The match
        /// is exact and case-sensitive; a label with no case here, such as "Custom", is returned
        /// unchanged.
        /// </summary>
        private static string GetScriptSystemName(string systemName)
        {
            const string methodName = "AgtVoyScriptExecutor.GetScriptSystemName";
            TraceMe.Entry(TraceingEnable.ENABLE_INFO, methodName);
            try
            {
                string scriptSystemName = systemName;

                switch (systemName)
                {
                    case "Sample ID":
                        scriptSystemName = Globals.SampleIdentifier;
                        break;
                   
                    case "Sample Name":
                        scriptSystemName = Globals.SampleName;
                        break;
                      
                    case "Rack Code":
                        scriptSystemName = Globals.SampleRackCode;
                        break;
                    case "Rack Position":
                        scriptSystemName = Globals.SampleRackPosition;
                        break;
                    case "Plate Code":
                        scriptSystemName = Globals.SamplePlateCode;
                        break;
                    case "Plate Position":
                        scriptSystemName = Globals.SamplePlatePosition;
                        break;
                    case "Sample Position":
                        scriptSystemName = Globals.SamplePosition;
                        break;
                    case "Method":
                        scriptSystemName = Globals.SampleAcqMethod;
                        break;
                    case "Override DA Method":
                        scriptSystemName = Globals.SampleDAMethod;
                        break;
                    case "Data File":
                        scriptSystemName = Globals.DataFileName;
                        break;
                    case "Sample Type":
                        scriptSystemName = Globals.SampleType;
                        break;
                    case "Method Type":
                        scriptSystemName = Globals.MethodExecutionType;
                        break;
                    case "Balance Override":
                        scriptSystemName = Globals.BalanceType;
                        break;
                    // The label must match exactly, including the µ character.
                    case "Inj Vol (µl)":
                        scriptSystemName = Globals.InjectionVolume;
                        break;
                    case "Equilib Time (min)":
                        scriptSystemName = Globals.EquilibrationTime;
                        break;
                    case "Dilution":
                        scriptSystemName = Globals.DilutionFactor;
                        break;
                    case "Wt/Vol":
                        scriptSystemName = Globals.WeightPerVolume;
                        break;
                    case "Comment":
                        scriptSystemName = Globals.Description;
                        break;
                    case "Barcode":
                        scriptSystemName = Globals.Barcode;
                        break;
                    case "Level Name":
                        scriptSystemName = Globals.CalibLevelName;
                        break;
                    case "Info.":
                        scriptSystemName = Globals.SampleInformation;
                        break;
                    case "Sample Group":
                        scriptSystemName = Globals.SampleGroup;
                        break;
                }
                return scriptSystemName;
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceingEnable.ENABLE_INFO, methodName, e);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceingEnable.ENABLE_INFO, methodName);
            } 
        }
    }
}
