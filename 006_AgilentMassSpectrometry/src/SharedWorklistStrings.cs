/*
 * Defines the text keys a worklist uses: column headers, property names, sample type names, method
 * type labels and run type labels. The class sits in the global namespace, so it is referenced
 * without any using directive. It holds only const strings and no state, and each value is
 * compiled into the code that reads it, so a change reaches callers only after they are rebuilt.
 */
using System;

public sealed class SharedWorklistStrings
{
	// Worklist version community shared strings
	public const string SampleID										= "Sample ID";
	/// <summary>
	/// Header values are readable text with spaces, and several differ from their constant names:
	/// AcqMethod holds "Method" and Description holds "Comment".
	/// </summary>
	public const string SampleName										= "Sample Name";
	public const string RackCode										= "Rack Code";
	public const string RackPosition									= "Rack Position";
	public const string PlateCode										= "Plate Code";
	public const string PlatePosition									= "Plate Position";
	public const string SamplePosition									= "Sample Position";
	public const string AcqMethod										= "Method";
	public const string DAMethod										= "Override DA Method";
	public const string DataFileName									= "Data File";
	public const string SampleType										= "Sample Type";
	public const string MethodExecutionType								= "Method Type";
	public const string BalanceType										= "Balance Override";
	/// <summary>
	/// The value contains the non-ASCII micro sign, so any text matched against it must carry that
	/// same character rather than a plain u.
	/// </summary>
	public const string InjectionVolume									= "Inj Vol (µl)";
	public const string EquilibrationTime								= "Equilib Time (min)";
	public const string DilutionFactor									= "Dilution";
	public const string WeightPerVolume									= "Wt/Vol";
	public const string Description										= "Comment";
	public const string Barcode											= "Barcode";	
	/// <summary>
	/// Six placeholder names, Reserved1 to Reserved6, each equal to its own constant name.
	/// </summary>
	public const string Reserved1										= "Reserved1";
	public const string Reserved2										= "Reserved2";
	public const string Reserved3										= "Reserved3";
	public const string Reserved4										= "Reserved4";
	public const string Reserved5										= "Reserved5";
	public const string Reserved6										= "Reserved6";

    //Calibration specific columns

    public const string CalibLevelName = "Level Name"; 

	// Samplestrings specific columns
	public const string	UserName										= "User Name";
	/// <summary>
	/// The trailing period is part of the value "Info.".
	/// </summary>
	public const string	SampleInformation								= "Info.";
	public const string SampleGroup										= "Sample Group";
	public const string SampleAmount									= "Sample Amount";
	public const string ExpectedBarcode									= "Expected Barcode";
	public const string ISTDDilution									= "ISTD Dilution";
	public const string SamplingDateTime								= "Sampling Date Time";
	public const string TotalSampleAmount								= "Total Sample Amount";
	public const string UserDefined										= "User Defined";

	// updated strings for CEF download
	public const string AcqTime											= "AcqTime";
	public const string SampleLockedRunMode								= "SampleLockedRunMode";
	public const string RunCompletedFlag								= "RunCompletedFlag";
	
	/// <summary>
	/// Eleven sample type names, from strSample to strResponseCheck. Unlike the headers above they
	/// have no spaces, so DoubleBlank and MatrixBlank are single words.
	/// </summary>
	public const string strSample										= "Sample";
	public const string strCalibration									= "Calibration";
	public const string strQC											= "QC";
	public const string strBlank										= "Blank";
	public const string strDoubleBlank									= "DoubleBlank";          
	public const string strMatrix										= "Matrix";
	public const string strMatrixDup									= "MatrixDup";
	public const string strMatrixBlank									= "MatrixBlank";
	public const string strConCal										= "ConCal";
	public const string strTuneCheck									= "TuneCheck";
	public const string strResponseCheck								= "ResponseCheck";

	// Common properties which would have been better as Sequence prpoerties now moved to worklist level
	public const string	OperatorName									= "OperatorName";
	/// <summary>
	/// These property names, like the ones starting at AcqTime, are single CamelCase words with no
	/// spaces, each matching its constant name.
	/// </summary>
	public const string RunType											= "RunType";
	public const string ReadyTimeOut									= "ReadyTimeOut";
	public const string AutoIncr										= "AutoIncr";
	public const string	OverWriteDataFile								= "OverWriteDataFile";
	public const string	InstrumentName									= "InstrumentName";

	//  report destination strings for combined export against a worklist run
	public const string CombinedReportOutputFile						= "CombinedExportOutputFile";
 
	// Method type enum strings
	public const string RunAcqOnlyMethod								= "Acquisition Only";
	/// <summary>
	/// Method type labels. MethodNoOverride is a fourth value listed beside the three run choices:
	/// acquisition only, DA only, and both.
	/// </summary>
	public const string RunDAOnlyMethod									= "DA Only";
	public const string RunAcqAndDAMethod								= "Both Acquisition and DA";
	public const string MethodNoOverride								= "Method No Override";

	// Run Types
	public const string RuntypeStandardRun								= "Standard Run";
	/// <summary>
	/// Four run type labels, each ending in "Run".
	/// </summary>
	public const string RuntypeManualRun								= "Manual Run";
	public const string RuntypeExternalRun								= "External Run";
	public const string RuntypeLCOnlyRun								= "LC Only Run";

	public SharedWorklistStrings()
	{
	}
}
