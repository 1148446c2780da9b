/// <summary>
/// This class will contain the string names for all the worklist fields common to LC and GC
/// </summary>
public sealed class SharedWorklistStrings
{
    /// <summary>
    /// Each constant holds the exact field name text, which often differs from the C# name:
    /// AcqMethod is "Method", DAMethod is "Override DA Method", Description is "Comment" and
    /// DilutionFactor is "Dilution"; match on the value, not the identifier.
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
    /// The value contains the micro sign µ, so the source file must be saved in an encoding that
    /// keeps it, or this string will no longer equal the field name it stands for.
    /// </summary>
    public const string InjectionVolume = "Inj Vol (µl)";
    public const string EquilibrationTime = "Equilib Time (min)";
    public const string DilutionFactor = "Dilution";
    public const string WeightPerVolume = "Wt/Vol";
    public const string Description = "Comment";
    public const string Barcode = "Barcode";
    public const string Reserved1 = "Reserved1";
    public const string Reserved2 = "Reserved2";
    public const string Reserved3 = "Reserved3";
    public const string Reserved4 = "Reserved4";
    public const string Reserved5 = "Reserved5";
    public const string Reserved6 = "Reserved6";
    public const string CalibLevelName = "Level Name";
    public const string UserName = "User Name";
    /// <summary>
    /// The trailing period is part of the value "Info.".
    /// </summary>
    public const string SampleInformation = "Info.";
	 public const string SampleGroup = "Sample Group";   //SampleGroup work list New Compound Column(s)
    public const string SampleAmount = "Sample Amount";
    public const string ExpectedBarcode = "Expected Barcode";
    public const string ISTDDilution = "ISTD Dilution";

    public const string SamplingDateTime = "Sampling Date Time";
    public const string TotalSampleAmount = "Total Sample Amount";
    public const string UserDefined = "User Defined";
    /// <summary>
    /// These three values are single words equal to their constant names, unlike the spaced field
    /// names above.
    /// </summary>
    public const string AcqTime = "AcqTime";
    public const string SampleLockedRunMode = "SampleLockedRunMode";
    public const string RunCompletedFlag = "RunCompletedFlag";

    // Key Words for Sample Types.
    public const string strSample = "Sample";
    public const string strCalibration = "Calibration";
    public const string strQC = "QC";
    public const string strBlank = "Blank";
    /// <summary>
    /// Compound sample-type keywords such as DoubleBlank, MatrixDup and MatrixBlank are written
    /// without spaces.
    /// </summary>
    public const string strDoubleBlank = "DoubleBlank";
    public const string strMatrix = "Matrix";
    public const string strMatrixDup = "MatrixDup";
    public const string strMatrixBlank = "MatrixBlank";
    public const string strConCal = "ConCal";
    public const string strTuneCheck = "TuneCheck";
    public const string strResponseCheck = "ResponseCheck";

    // Batch Parameter names.
    public const string OperatorName = "OperatorName";
    /// <summary>
    /// Batch parameter names are single words matching their constants, except the last one.
    /// </summary>
    public const string RunType = "RunType";
    public const string ReadyTimeOut = "ReadyTimeOut";
    public const string AutoIncr = "AutoIncr";
    public const string OverWriteDataFile = "OverWriteDataFile";
    public const string InstrumentName = "InstrumentName";
    /// <summary>
    /// The constant name says Report but the value says Export, so text stored under this parameter
    /// uses "CombinedExportOutputFile".
    /// </summary>
    public const string CombinedReportOutputFile = "CombinedExportOutputFile";
    
    // Method Names
    public const string RunAcqOnlyMethod = "Acquisition Only";
    public const string RunDAOnlyMethod  = "DA Only";
    public const string RunAcqAndDAMethod = "Both Acquisition and DA";
    public const string MethodNoOverride = "Method No Override";

    // RunType Values
    public const string RuntypeStandardRun =  "Standard Run";
    /// <summary>
    /// These are the values for the RunType batch parameter, whose own name string is "RunType";
    /// each value contains spaces and ends in "Run".
    /// </summary>
    public const string RuntypeManualRun   =  "Manual Run";
    public const string RuntypeExternalRun =  "External Run";
    public const string RuntypeLCOnlyRun =  "LC Only Run";
}
