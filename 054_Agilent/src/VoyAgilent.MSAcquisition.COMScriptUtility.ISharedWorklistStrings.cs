/*
 * Holds worklist column names and value strings as constants shared with the script utility.
 * CreateScriptNode compares incoming sample-info names against many of these values, ignoring
 * case, and picks a fixed XML element name for each match. Names with no match are turned into
 * element names by stripping characters. Editing a value here therefore changes which incoming
 * names match, not the element that gets written.
 */
using System;
/// <summary>
/// Shared worklist column names and values.
/// </summary>
public sealed class SharedWorklistStrings
{
        /// <summary>
        /// Constants for column names in communicating between AS and script utility's code
        /// </summary>
        public const string SampleID = "Sample ID";
        /// <summary>
        /// Mapped to the element "Name", while "Sample ID" above is mapped to "Identifier".
        /// </summary>
        public const string SampleName = "Sample Name";
        public const string RackCode = "Rack Code";
        public const string RackPosition = "Rack Position";
        public const string PlateCode = "Plate Code";
        public const string PlatePosition = "Plate Position";
        public const string SamplePosition = "Sample Position";

        /// <summary>
        /// The column matched here is the plain "Method", which is written as the element
        /// "AcqMethod".
        /// </summary>
        public const string AcqMethod = "Method";
        public const string DAMethod = "Override DA Method";
        public const string DataFileName = "Data File";

        public const string SampleType = "Sample Type";
        public const string MethodExecutionType = "Method Type";
        public const string BalanceType = "Balance Override";
        /// <summary>
        /// Without its mapping in CreateScriptNode, stripping the space, parentheses and "µ" would
        /// turn this into "InjVoll"; the mapping writes "InjectionVolume" instead.
        /// </summary>
        public const string InjectionVolume = "Inj Vol (µl)";
        public const string EquilibrationTime = "Equilib Time (min)";
        public const string DilutionFactor = "Dilution";
        public const string WeightPerVolume = "Wt/Vol";
        /// <summary>
        /// Matched as the "Comment" column but written as the element "Description".
        /// </summary>
        public const string Description = "Comment";
        public const string Barcode = "Barcode";
        /// <summary>
        /// The Reserved names have no mapping and already contain only allowed characters, so they
        /// pass through unchanged as element names.
        /// </summary>
        public const string Reserved1 = "Reserved1";
        public const string Reserved2 = "Reserved2";
        public const string Reserved3 = "Reserved3";
        public const string Reserved4 = "Reserved4";
        public const string Reserved5 = "Reserved5";
        public const string Reserved6 = "Reserved6";
        public const string CalibLevelName = "Level Name";

        public const string UserName = "User Name";
        public const string SampleInformation = "Info.";
        public const string SampleGroup = "Sample Group";
        /// <summary>
        /// Unmapped names such as this lose their spaces, so "Sample Amount" is written as
        /// "SampleAmount" and "Sampling Date Time" as "SamplingDateTime".
        /// </summary>
        public const string SampleAmount = "Sample Amount";
        public const string ExpectedBarcode = "Expected Barcode";
        public const string ISTDDilution = "ISTD Dilution";
        public const string SamplingDateTime = "Sampling Date Time";
        public const string TotalSampleAmount = "Total Sample Amount";
        public const string UserDefined = "User Defined";

        public const string AcqTime = "AcqTime";
        public const string SampleLockedRunMode = "SampleLockedRunMode";

        public const string RunCompletedFlag = "RunCompletedFlag";

        public const string strSample = "Sample";
        public const string strCalibration = "Calibration";

        public const string strQC = "QC";
        public const string strBlank = "Blank";
        public const string strDoubleBlank = "DoubleBlank";
        public const string strMatrix = "Matrix";
        public const string strMatrixDup = "MatrixDup";
        public const string strMatrixBlank = "MatrixBlank";
        public const string strConCal = "ConCal";
        public const string strTuneCheck = "TuneCheck";
        public const string strResponseCheck = "ResponseCheck";

        public const string OperatorName = "OperatorName";
        public const string RunType = "RunType";
        public const string ReadyTimeOut = "ReadyTimeOut";
        public const string AutoIncr = "AutoIncr";
        public const string OverWriteDataFile = "OverWriteDataFile";
        public const string InstrumentName = "InstrumentName";

        public const string CombinedReportOutputFile = "CombinedExportOutputFile";

        /// <summary>
        /// Method execution and run type values
        /// </summary>
        public const string RunAcqOnlyMethod = "Acquisition Only";
        public const string RunDAOnlyMethod = "DA Only";
        public const string RunAcqAndDAMethod = "Both Acquisition and DA";
        public const string MethodNoOverride = "Method No Override";
        public const string RuntypeStandardRun = "Standard Run";
        public const string RuntypeManualRun = "Manual Run";
        public const string RuntypeExternalRun = "External Run";
        public const string RuntypeLCOnlyRun = "LC Only Run";

}
