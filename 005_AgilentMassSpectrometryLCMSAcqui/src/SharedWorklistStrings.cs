/*
 * Holds string constants in one sealed class: worklist column captions, sample-type names, keys
 * for run settings, method execution types and run types. Because they are const fields, each
 * value is compiled into the code that uses it, so callers in other assemblies pick up a change
 * only when they are rebuilt.
 */
using System;

public sealed class SharedWorklistStrings
{
    /// <summary>
    /// These are column captions. Several values differ from the field name, for example AcqMethod
    /// is "Method" and Description is "Comment", so search by the value when matching text.
    /// </summary>
    public const string SampleID = "Sample ID";
    public const string SampleName = "Sample Name";
    public const string RackCode = "Rack Code";
    public const string RackPosition = "Rack Position";
    public const string PlateCode = "Plate Code";
    public const string PlatePosition = "Plate Position";
    public const string SamplePosition = "Sample Position";
    public const string AcqMethod = "Method";
    public const string DAMethod = "Override DA Method";
    public const string DataFileName = "Data File";
    public const string SampleType = "Sample Type";
    public const string MethodExecutionType = "Method Type";
    public const string BalanceType = "Balance Override";
    /// <summary>
    /// This caption contains the micro sign "µ". A caption typed with a plain "u" will not match
    /// it.
    /// </summary>
    public const string InjectionVolume = "Inj Vol (µl)";
    public const string EquilibrationTime = "Equilib Time (min)";
    public const string DilutionFactor = "Dilution";
    public const string WeightPerVolume = "Wt/Vol";
    public const string Description = "Comment";
    public const string Barcode = "Barcode";
    /// <summary>
    /// There are six placeholder captions, Reserved1 to Reserved6, and each one's value is the same
    /// as its name.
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
    public const string SampleAmount = "Sample Amount";
    public const string ExpectedBarcode = "Expected Barcode";
    public const string ISTDDilution = "ISTD Dilution";
    public const string SamplingDateTime = "Sampling Date Time";
    public const string TotalSampleAmount = "Total Sample Amount";
    public const string UserDefined = "User Defined";
    /// <summary>
    /// Unlike the captions above, these three keys have no spaces.
    /// </summary>
    public const string AcqTime = "AcqTime";
    public const string SampleLockedRunMode = "SampleLockedRunMode";
    public const string RunCompletedFlag = "RunCompletedFlag";

    // Sample types
    public const string strSample = "Sample";
    /// <summary>
    /// Sample type values are single words with no spaces, such as "DoubleBlank" and "MatrixDup".
    /// </summary>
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

    /// <summary>
    /// These are keys for run-level settings, written as single words.
    /// </summary>
    public const string OperatorName = "OperatorName";
    public const string RunType = "RunType";
    public const string ReadyTimeOut = "ReadyTimeOut";
    public const string AutoIncr = "AutoIncr";
    public const string OverWriteDataFile = "OverWriteDataFile";
    public const string InstrumentName = "InstrumentName";
    /// <summary>
    /// The field name says Report but the value says Export. Any text compared against it must use
    /// "CombinedExportOutputFile".
    /// </summary>
    public const string CombinedReportOutputFile = "CombinedExportOutputFile";

    // Method execution types
    public const string RunAcqOnlyMethod = "Acquisition Only";
    /// <summary>
    /// Globals repeats these texts as ACQ_ONLY, DA_ONLY and BOTH_ACQ_DA. If one copy is changed and
    /// the other is not, the two no longer match.
    /// </summary>
    public const string RunDAOnlyMethod = "DA Only";
    public const string RunAcqAndDAMethod = "Both Acquisition and DA";
    public const string MethodNoOverride = "Method No Override";

    // Run types
    public const string RuntypeStandardRun = "Standard Run";
    /// <summary>
    /// These are run type names, each ending in "Run".
    /// </summary>
    public const string RuntypeManualRun = "Manual Run";
    public const string RuntypeExternalRun = "External Run";
    public const string RuntypeLCOnlyRun = "LC Only Run";
}
