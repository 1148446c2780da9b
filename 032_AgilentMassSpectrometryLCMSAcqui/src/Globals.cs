/*
 * Holds the shared string constants for method migration. These cover the file names the migrator
 * uses, the keys naming method settings and device capabilities, and the data access paths for
 * single entries, table headers and table cells. IsValidPath is the one method. It accepts only an
 * absolute drive-letter path whose segments are valid file names, and rebuilds the path in a
 * normalized form. It then confirms that the folder exists or can be created.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.IO;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
namespace Agilent.MassSpectrometry.LCMSAcquisition.CybeVo
{
    /// <summary>
    /// This class contains the variables that are reused in the code
    /// </summary>
    class Globals
    {
        /// <summary>
        /// The same module name that the other classes pass to TraceMe.TR_SET_MODULE as a literal.
        /// </summary>
        public const String TRACEKEY = "MethodMigrator";
        public const String MethodMigrationDir = "MethodMigration";
        public const string MethodInfoXML = "info.xml";
        public const string MethodLog = "method.log";
        /// <summary>
        /// Passed as the type argument of every icda.Get call in DADResourceManager.
        /// </summary>
        public const string VARIANT = "VARIANT";
        /// <summary>
        /// The assembly name given to Assembly.Load in SetMethodSettings. Mapping Datatype names
        /// are resolved inside it, so renaming it breaks every typed conversion.
        /// </summary>
        public const string RapidControlIF = "RapidControlIF";
        /// <summary>
        /// A search pattern with a wildcard, unlike the two extensions below, which carry only a
        /// leading dot.
        /// </summary>
        public const string TEXTFILE_EXTENSION = "*.txt";
        public const string STGFILE_EXTENSION = ".stg";
        public const string METHODFILE_EXTENSION = ".m";
        /// <summary>
        /// One settings file name per module kind, followed by the shared, exclusion-list and
        /// overall settings file names.
        /// </summary>
        public const string PUMPXML = "pump.xml";
        public const string SAMPLERXML = "sampler.xml";
        public const string COLUMNCOMPXML = "columncomp.xml";
        public const string DADXML = "dad.xml";
        public const string VWDXML = "vwd.xml";
        public const string VALVEXML = "valve.xml";
        public const string CHIPCUBEXML = "chipcube.xml";
        public const string COMMONSETTINGSXML = "commonsettings.xml";
        public const string EXCLUDETYPEIDSXML = "excludelist.xml";
        public const string SETTINGSXML = "MethodMigrationSettings.xml";

        #region TraceMethodKeys
        /// <summary>
        /// Method item keys. TimeTable is compared exactly and skipped by the DAD migration.
        /// </summary>
        public const String StopTimeMode = "StopTime_Mode";
        public const String PostTimeMode = "PostTime_Mode";
        public const String StopTime = "StopTime_Time";
        public const String PostTime = "PostTime_Time";
        public const string TimeTable = "TimeTable";
        public const string ModuleType = "ModuleType";
        /// <summary>
        /// Full paths in reg[...].obj[...].ndr[...] form address one entry directly. Paths ending
        /// in tabhdr[NumberOfRows] name a table's row count.
        /// </summary>
        public const string ComponentModel = "reg[configuration].obj[1].ndr[ComponentModel]";
        /// <summary>
        /// The first contact's key has no number suffix, while the others end in 2 to 4, so the
        /// four keys do not form a uniform prefix-plus-index series.
        /// </summary>
        public const String ExternalContacts_Contact1 = "ExternalContacts_Contact";
        public const String ExternalContacts_Contact2 = "ExternalContacts_Contact2";
        public const String ExternalContacts_Contact3 = "ExternalContacts_Contact3";
        public const String ExternalContacts_Contact4 = "ExternalContacts_Contact4";

        // Common
        public const String MODELSPECIFIC = "MODELSPECIFIC";
        public const String FPtimeTableNumofRows = "reg[setpoint].obj[1].ndr[FPTimetable].tabhdr[NumberOfRows]";
        public const String SolvCalibrationTableNumofRows = "reg[configuration].obj[1].ndr[SolvCalibration].tabhdr[NumberOfRows]";
        /// <summary>
        /// This is only a prefix ending at an open bracket. A full cell path needs the cell
        /// coordinates and a closing bracket appended.
        /// </summary>
        public const String FPTimeTableRowID = "reg[setpoint].obj[1].ndr[FPTimetable].tabcell[";
        public const String Flow = "Flow";
        public const String PrimaryFlowRate = "PrimaryFlowRate";
        #endregion
        #region TraceConfigKeys
        /// <summary>
        /// Keys starting with Capabilities_ come from the config resources. Keys without that
        /// prefix are separate entries, even when they share a topic.
        /// </summary>
        public const string ExternalContactsBoardSupported = "Capabilities_IsExternalContactsBoardSupported";
        public const string ExternalContactsBoardInstalled = "IsExternalContactsBoardInstalled";
        public const string ExternalContactsUsage = "ExternalContacts_Usage";
        public const string SampleFlushOutFactorSupported = "Capabilities_IsSampleFlushOutFactorSupported";
        public const string DrawPositionDetectionSupported = "Capabilities_IsDrawPositionDetectionSupported";
        public const string NumberOfCompressibilitySettingsSupported = "Capabilities_NumberOfCompressibilitySettingsSupported";
        public const string NumberOfPumpChannelsSupported = "Capabilities_NumberOfPumpChannelsSupported";
        public const string IsPrimaryChannelSupported = "Capabilities_IsPrimaryChannelSupported";
        public const string IsFlowRampDownSettingSupported = "Capabilities_IsFlowRampDownSettingSupported";
        public const string IsStrokeSynchronizationSupported = "Capabilities_IsStrokeSynchronizationSupported";
        public const string NumberOfStrokeSettingsSupported = "Capabilities_NumberOfStrokeSettingsSupported";
        public const string SolventTypeDefinitionSupported = "Capabilities_SolventTypeDefinitionSupported";
        public const string IsSolventSelectionValveSupported = "Capabilities_IsSolventSelectionValveSupported";
        public const string IsSolventSelectionValveInstalled = "IsSolventSelectionValveInstalled";
        public const string AutomaticStrokeCalculation = "Stroke_AutomaticStrokeCalculation";
        public const String SSVPosition = "SolventSelectionValvePosition";
        public const String MaxFRampDown = "MaximumFlowRampDown";
        public const String Compress_Mode = "Compressibility_Mode";
        public const String Compress_Value = "Compressibility_Value";
        public const String Compress2_Mode = "Compressibility2_Mode";
        public const String Compress2_Value = "Compressibility2_Value";
        public const String StrokeAutoCal = "Stroke_AutomaticCalculation";
        public const String Stroke2AutoCal = "Stroke2_AutomaticCalculation";
        public const String StrokeVal = "Stroke_Value";
        public const String Stroke2Val = "Stroke2_Value";
        public const string StrokeMode = "StrokeMode";
        public const string OperationMode = "OperationMode";
        public const string ColumnFlowReadyConditionMode = "ColumnFlowReadyCondition_ColumnFlowReadyConditionMode";
        public const string ColumnFlowReadyConditionDeviation = "ColumnFlowReadyCondition_Deviation";
        public const string FastCompositionChange = "FastCompositionChange";

        public const string FlowSensorSolventCalibration = "FlowSensorSolventCalibration";
        /// <summary>
        /// As with the contact keys, the first channel's key carries no number while channels 2 to
        /// 4 do.
        /// </summary>
        public const string PumpChannel1Used = "PumpChannel_IsUsed";
        public const string PumpChannel2Used = "PumpChannel2_IsUsed";
        public const string PumpChannel3Used = "PumpChannel3_IsUsed";
        public const string PumpChannel4Used = "PumpChannel4_IsUsed";
        public const string PumpChannel_SolventSelectionValvePosition = "PumpChannel_SolventSelectionValvePosition";
        public const string PumpChannel2_SolventSelectionValvePosition = "PumpChannel2_SolventSelectionValvePosition";
        public const string PumpChannel3_SolventSelectionValvePosition = "PumpChannel3_SolventSelectionValvePosition";
        public const string PumpChannel4_SolventSelectionValvePosition = "PumpChannel4_SolventSelectionValvePosition";

        /// <summary>
        /// Each of these contains a {0} placeholder for String.Format. Formatting with 3, for
        /// example, gives a path ending in tabcell[3,Idx].
        /// </summary>
        public const string SolvCalibration_Idx = "reg[configuration].obj[1].ndr[SolvCalibration].tabcell[{0},Idx]";
        public const string SolvCalibration_Name = "reg[configuration].obj[1].ndr[SolvCalibration].tabcell[{0},Name]";
        public const string SolvCalibration_Desc = "reg[configuration].obj[1].ndr[SolvCalibration].tabcell[{0},Desc]";
        public const string SolvCalibration_B0pct = "reg[configuration].obj[1].ndr[SolvCalibration].tabcell[{0},B0pct]";
        public const string SolvCalibration_B10pct = "reg[configuration].obj[1].ndr[SolvCalibration].tabcell[{0},B10pct]";
        public const string SolvCalibration_B20pct = "reg[configuration].obj[1].ndr[SolvCalibration].tabcell[{0},B20pct]";
        public const string SolvCalibration_B30pct = "reg[configuration].obj[1].ndr[SolvCalibration].tabcell[{0},B30pct]";
        public const string SolvCalibration_B40pct = "reg[configuration].obj[1].ndr[SolvCalibration].tabcell[{0},B40pct]";
        public const string SolvCalibration_B50pct = "reg[configuration].obj[1].ndr[SolvCalibration].tabcell[{0},B50pct]";
        public const string SolvCalibration_B60pct = "reg[configuration].obj[1].ndr[SolvCalibration].tabcell[{0},B60pct]";
        public const string SolvCalibration_B70pct = "reg[configuration].obj[1].ndr[SolvCalibration].tabcell[{0},B70pct]";
        public const string SolvCalibration_B80pct = "reg[configuration].obj[1].ndr[SolvCalibration].tabcell[{0},B80pct]";
        public const string SolvCalibration_B90pct = "reg[configuration].obj[1].ndr[SolvCalibration].tabcell[{0},B90pct]";
        public const string SolvCalibration_B100pct = "reg[configuration].obj[1].ndr[SolvCalibration].tabcell[{0},B100pct]";

        /// <summary>
        /// Row-count header path and cell-path prefix for the same timetable.
        /// </summary>
        public const string ContactsTTNumofRows = "reg[setpoint].obj[1].ndr[ContactsTimetable].tabhdr[NumberOfRows]";
        public const string ContactsTimetableID = "reg[setpoint].obj[1].ndr[ContactsTimetable].tabcell[";

        // Pretreatment
        public const String PretreatmentNumOfRows = "reg[setpoint].obj[1].ndr[InjProgram].tabhdr[NumberOfRows]";
        /// <summary>
        /// The only header here that names a column count rather than a row count.
        /// </summary>
        public const String PretreatmentNumOfColumns = "reg[setpoint].obj[1].ndr[InjProgram].tabhdr[NumberOfCol]";
        public const String PretreatmentRowID = "reg[setpoint].obj[1].ndr[InjProgram].tabcell[";

        public const String USEINJPROG_KEY = "UseInjectorProgram";

        public const String ALSNeedleWashLocation = "reg[setpoint].obj[1].ndr[Washvial]";
        public const String SampleFlushOutFactor = "Auxiliary_SampleFlushOutFactor";
        public const String DrawPositionDetectionEnabled = "Auxiliary_DrawPositionDetectionEnabled";

        // HighThroughput
        public const String OverlappedInjection_Enabled = "HighThroughput_OverlappedInjection_Enabled";
        public const String OverlappedInjection_StartMode = "HighThroughput_OverlappedInjection_StartMode";
        public const String OverlappedInjection_WaitTime = "HighThroughput_OverlappedInjection_WaitTime";
        public const String InjMode = "Injection_Mode";
        public const String IsThermostatInstalled = "IsThermostatInstalled";
 

        // OverlappedInjection Mode
        public const String OverInjMode_SampleIsFlushedOut = "WhenSampleIsFlushedOut";
        public const String OverInjMode_AfterPeriodOfTime = "AfterPeriodOfTime";
        public const String OverInjMode_PrefetchVial = "PrefetchVial";
        public const String OverInjMode_OverlapInjectionCycle = "OverlapInjectionCycle";
        // Needle Wash
        public const String NeedleWash = "NeedleWash";
        public const String NeedleWash_Mode = "NeedleWash_Mode";
        public const String NeedleWash_Location = "NeedleWash_Location";
        public const String NeedleWash_Time = "NeedleWash_Time";
        public const String NeedleWash_Cycles = "NeedleWash_Cycles";

        public const String IsTemperatureCorrectionSupported = "Capabilities_IsTemperatureCorrectionSupported";
        public const String IsRemoteTemperatureControlSupported = "Capabilities_IsRemoteTemperatureControlSupported";
        public const String IsNotReadyLimitSupported = "Capabilities_IsNotReadyLimitSupported";
        public const String NumberOfTemperatureControlsSupported = "Capabilities_NumberOfTemperatureControlsSupported";
        public const String IsColumnSwitchingValveSupported = "Capabilities_ColumnSwitchingValve_IsSupported";
        public const String IsColumnSwitchingValveInstalled = "ColumnSwitchingValve_IsInstalled";        
        
        // Left Temperature Control
        public const String LeftTempControl_Mode = "TemperatureControl_Mode";
        public const String LeftTemperature = "TemperatureControl_Temperature";
        public const String LetTempNotReadyActive = "TemperatureControl_NotReadyLimit_Active";
        public const String LeftTempMaxDeviation = "TemperatureControl_NotReadyLimit_MaxDeviation";

        // Column Switching Valve                     
        public const String ColumnSwitchingValve_Position = "ColumnSwitchingValve_Position";

        // Right Temperature Control
        public const String RightTempControl_Mode = "TemperatureControl2_Mode";
        public const String RightTemperature = "TemperatureControl2_Temperature";
        public const String RightTempNotReadyActive = "TemperatureControl2_NotReadyLimit_Active";
        public const String RightTempMaxDeviation = "TemperatureControl2_NotReadyLimit_MaxDeviation";

        public const String TemptimeTableNumofRows = "reg[setpoint].obj[1].ndr[TemperatureTimetable].tabhdr[NumberOfRows]";
        public const String TwoTemperatures = "reg[setpoint].obj[1].ndr[TwoTemperatures]";
        public const String TempTimeTableRowID = "reg[setpoint].obj[1].ndr[TemperatureTimetable].tabcell[";

        //UV-VIS
        public const string SpectraAcquisition = "SpectraAcquisition";
        public const string SpectraAcquisition_Mode = "SpectraAcquisition_Mode";
        /// <summary>
        /// Compared exactly in the DAD switch. The value is kept only when the matching capability
        /// flag is set.
        /// </summary>
        public const string VisLampRequired = "VisLampRequired";
        public const string Slitwidth = "Slitwidth";
        /// <summary>
        /// The same strings that GetConfigDetails passes as literals. Changing one here does not
        /// change what that method reads.
        /// </summary>
        public const string NumberOfSignalsSupported = "Capabilities_NumberOfSignalsSupported";
        public const string IsSlitWidthSupported = "Capabilities_IsSlitWidthSupported";
        public const string IsVisLampSupported = "Capabilities_IsVisLampSupported";
        public const string IsSpectraAcquisitionSupported = "Capabilities_IsSpectraAcquisitionSupported";
        public const string NumberOfAnalogOutputsSupported = "Capabilities_NumberOfAnalogOutputsSupported";
        public const string AnalogOutput = "AnalogOutput";

        //VWD
        public const string IsPrepareModeSupported = "Capabilities_IsPrepareModeSupported";
        public const String VWDtimeTableNumofRows = "reg[setpoint].obj[1].ndr[SignalTimetable].tabhdr[NumberOfRows]";
        public const String VWDTimeTableRowID = "reg[setpoint].obj[1].ndr[SignalTimetable].tabcell[";
        public const String Polarity = "Polarity";

        //Chip Cube
        public const string ValvetimeTableNumofRows = "reg[setpoint].obj[1].ndr[SetpointTimetable].tabhdr[NumberOfRows]";
        public const string ValveTimeTableRowID = "reg[setpoint].obj[1].ndr[SetpointTimetable].tabcell[";

        //VALVE

        public const string MaxNoOfPositions = "NumberOfPositions";
        public const string PositionSwitchMode = "Position_SwitchMode";
        public const string PositionNumber = "Position_Number";
        /// <summary>
        /// Row-count header of the outer valve position table, in the same path form as the other
        /// table headers.
        /// </summary>
        public const string OuterValvePosTableNumofRows = "reg[setpoint].obj[1].ndr[OuterValvePosTable].tabhdr[NumberOfRows]";

        #endregion

        #region UI-Button-Captions
        public const String StartMigrationCommand = "StartMigration";
        public const string CancelMigrationCommand = "CancelMigration";
        public const string CopyMigrationLogCommand = "CopyMigrationLog";
        public const string PrintMigrationLogCommand = "PrintMigrationLog";
        public const string SaveMigrationLogCommand = "SaveMigrationLog";
        #endregion

        #region VWD_Enums
        public const String MethodsMigrated = "Methods Migrated";
        public const String MethodsBackup = "Methods Backup";
        #endregion

        // This function verifies the file path passed as the parameter and determines
        // if the file path and the corresponding directory exists
        public static bool IsValidPath(string filePath, out string trimmedPath)
        {
            String methodName = "Globals.IsValidPath";
            String[] splitChars;
            // Only separators and spaces are trimmed, and only at the ends, so "C:\Data\" loses
            // its trailing backslash before splitting.
            char[] trimChars = new char[] { '/', '\\',' ' };
            // Splitting on the volume separator as well makes the drive letter its own segment. In
            // "C:\Data", the colon and backslash give the segments "C", "" and "Data".
            char[] splitCharacters = new char[] {Path.DirectorySeparatorChar,
                                                 '/',
                                                 Path.VolumeSeparatorChar };
            int index;

            // Stays empty on every rejection made before the drive letter is accepted.
            trimmedPath = String.Empty;

            TraceMe.Entry(
                    (int)enTcMasks.TC_LOAD,
                    methodName);

            try
            {
                //If it is null, return false
                if ((String.IsNullOrEmpty(filePath)))
                {
                    return false;
                }

                //Check if the path is rooted
                try
                {
                    // Rooted forms without a drive, such as "\Data", pass here and are rejected by
                    // the drive-letter check below.
                    if (Path.IsPathRooted(filePath) == false)
                    {
                       
                        return false;
                    }
                }
                catch (ArgumentException)
                {
                    // Path.IsPathRooted can throw ArgumentException for characters illegal in
                    // paths. That case is reported as an invalid path rather than propagated.
                    return false;
                }

                // remove any leading or trailing chars
                filePath = filePath.Trim(trimChars);

                splitChars = filePath.Split(splitCharacters);


                // The first segment must be a single letter, so UNC paths fail. "\\server\share"
                // is trimmed to "server\share", whose first segment is six letters long.
                if ((splitChars[0].Length != 1) || Char.IsLetter(splitChars[0][0]) == false)
                {

                    return false;
                }

                // Rebuilt as letter, colon and separator, for example "C:\", which Path.Combine
                // below treats as the root.
                trimmedPath = splitChars[0] + Path.VolumeSeparatorChar + Path.DirectorySeparatorChar;

                // Empty segments from doubled separators add nothing. For "C:\Data\\Logs", the
                // segments after "C" are "", "Data", "" and "Logs", giving "C:\Data\Logs".
                for (index = 1; index < splitChars.GetLength(0); index++)
                {
                    //Check for invalid filename characters 
                    if (splitChars[index].IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                    {
                       
                        return false;
                    }

                    trimmedPath = Path.Combine(trimmedPath, splitChars[index]);
                }

                if ((filePath.ToUpper().Trim() == "CON") ||
                   (filePath.ToUpper().Trim() == "AUX") ||
                   (filePath.ToUpper().Trim() == "COM1") ||
                   (filePath.ToUpper().Trim() == "COM2") ||
                   (filePath.ToUpper().Trim() == "COM3") ||
                   (filePath.ToUpper().Trim() == "COM4") ||
                   (filePath.ToUpper().Trim() == "LPT1") ||
                   (filePath.ToUpper().Trim() == "LPT2") ||
                   (filePath.ToUpper().Trim() == "LPT3") ||
                   (filePath.ToUpper().Trim() == "PRN") ||
                   (filePath.ToUpper().Trim() == "NUL"))
                {
                   
                    return false;
                }

                //Check if the Drive exsits
                Directory.GetDirectoryRoot(trimmedPath);

                // A missing folder counts as valid only if it can be created. The probe folder is
                // removed again right away.
                if (Directory.Exists(trimmedPath) == false)
                {
                    try
                    {
                        Directory.CreateDirectory(trimmedPath);
                        Directory.Delete(trimmedPath);
                        return true;
                    }
                    catch (UnauthorizedAccessException ex)
                    {
                        // Permission or I/O failures during the probe give false. Other exceptions
                        // go to the outer catch and are rethrown.
                        TraceMe.TraceException( (int)enTcMasks.TC_LOAD, methodName, ex.ToString());
                        return false;
                    }
                    catch (IOException ex)
                    {
                        TraceMe.TraceException( (int)enTcMasks.TC_LOAD, methodName, ex.ToString());
                        return false;
                    }
                }
                else
                {
                    return true;
                }

            }
            catch (Exception ex)
            {
                TraceMe.TraceException(
            (int)enTcMasks.TC_LOAD,
            methodName,
            ex.ToString());

                // Rethrown after tracing, so callers must handle exceptions as well as a false
                // result.
                throw;
            }
            finally
            {
                // Runs on every return, including the early false returns, so each Entry trace is
                // paired with an Exit.
                TraceMe.Exit(
                    (int)enTcMasks.TC_LOAD,
                    methodName);
            }

        }
    }
}
