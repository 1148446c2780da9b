/*
 * Holds the text shared by worklist and run-status code: the column headings for worklist results,
 * the sample-type words, the worklist property names, and the labels for method and run types. The
 * class is declared outside any namespace, so any file can reach it as SharedWorklistStrings
 * without a using directive. Every value is a const compiled into its callers.
 */
using System;

/// <summary>
/// Namespace shared by both RunStatus and Worklist components in the GUI.
/// </summary>
public sealed class SharedWorklistStrings
{
    // Worklist Results column headings

    public const String SampleID =
        "Sample ID";

    public const String SampleName =
        "Sample Name";

    public const String RackCode =
        "Rack Code";

    public const String RackPosition =
        "Rack Position";

    public const String PlateCode =
        "Plate Code";

    public const String PlatePosition =
        "Plate Position";

    public const String SamplePosition =
        "Sample Position";

    /// <summary>
    /// Constant names and headings differ, for example AcqMethod reads "Method" and Description
    /// reads "Comment", so match columns by the value text.
    /// </summary>
    public const String AcqMethod =
        "Method";

    public const String DAMethod =
        "Override DA Method";

    public const String DataFileName =
        "Data File";

    public const String SampleType =
        "Sample Type";

    public const String MethodExecutionType =
        "Method Type";

    public const String BalanceType =
        "Balance Override";

    /// <summary>
    /// The heading contains the non-ASCII µ, so the source file must keep an encoding that
    /// preserves it or the heading text changes.
    /// </summary>
    public const String InjectionVolume =
        "Inj Vol (µl)";

    public const String EquilibrationTime =
        "Equilib Time (min)";

    public const String DilutionFactor =
        "Dilution";

    public const String WeightPerVolume =
        "Wt/Vol";

    public const String Description =
        "Comment";

    public const String Barcode =
        "Barcode";

    /// <summary>
    /// These are six placeholder headings whose text is just the member name, Reserved1 to
    /// Reserved6.
    /// </summary>
    public const String Reserved1 =
        "Reserved1";

    public const String Reserved2 =
        "Reserved2";

    public const String Reserved3 =
        "Reserved3";

    public const String Reserved4 =
        "Reserved4";

    public const String Reserved5 =
        "Reserved5";

    public const String Reserved6 =
        "Reserved6";

    /// <summary>
    /// Quant specific columns
    /// </summary>
    public const String CalibLevelName =
        "Level Name";

    public const String UserName =
        "User Name";

    /// <summary>
    /// Samples Worklist Columns
    /// </summary>
    public const String SampleInformation =
        "Info.";

    public const String SampleGroup =
        "Sample Group";

    public const String SampleAmount =
        "Sample Amount";

    public const String ExpectedBarcode =
        "Expected Barcode";

    public const String ISTDDilution =
        "ISTD Dilution";

    public const String SamplingDateTime =
        "Sampling Date Time";


    public const String TotalSampleAmount =
        "Total Sample Amount";

    public const String UserDefined =
        "User Defined";

    /// <summary>
    /// From here on the values drop spaces, as in "AcqTime" and "RunCompletedFlag", unlike the
    /// headings earlier.
    /// </summary>
    public const String AcqTime =
        "AcqTime";


    public const String SampleLockedRunMode =
        "SampleLockedRunMode";

    public const String RunCompletedFlag =
        "RunCompletedFlag";

    /// <summary>
    /// Sample-type words contain no spaces, for example "DoubleBlank" and "MatrixDup".
    /// </summary>
    public const String strSample =
        "Sample";

    public const String strCalibration =
        "Calibration";

    public const String strQC =
        "QC";

    public const String strBlank =
        "Blank";

    public const String strDoubleBlank =
        "DoubleBlank";

    public const String strMatrix =
        "Matrix";

    public const String strMatrixDup =
        "MatrixDup";

    public const String strMatrixBlank =
        "MatrixBlank";

    public const String strConCal =
        "ConCal";

    public const String strTuneCheck =
        "TuneCheck";

    public const String strResponseCheck =
        "ResponseCheck";

    /// <summary>
    /// Worklist Properties.
    /// </summary>
    public const String OperatorName =
        "OperatorName";

    /// <summary>
    /// Property names are single PascalCase words with no spaces, for example "ReadyTimeOut"
    /// against the heading "Equilib Time (min)".
    /// </summary>
    public const String RunType =
        "RunType";

    public const String ReadyTimeOut =
        "ReadyTimeOut";

    public const String AutoIncr =
        "AutoIncr";

    public const String OverWriteDataFile =
        "OverWriteDataFile";

    public const String InstrumentName =
        "InstrumentName";

    /// <summary>
    /// The member name says Report but the value says Export, and lookups use the value
    /// "CombinedExportOutputFile".
    /// </summary>
    public const String CombinedReportOutputFile =
        "CombinedExportOutputFile";

    // Worklist Methods overriding constants

    public const String RunAcqOnlyMethod =
        "Acquisition Only";

    public const String RunDAOnlyMethod =
        "DA Only";

    public const String RunAcqAndDAMethod =
        "Both Acquisition and DA";

    /// <summary>
    /// This is different text from NO_OVERRIDE, "No Override", in the sample pane constants.
    /// </summary>
    public const String MethodNoOverride =
        "Method No Override";

    // These need to be the same as in SetRunTypeCommand.cs

    public const String RuntypeStandardRun =
        "Standard Run";

    public const String RuntypeManualRun =
        "Manual Run";

    public const String RuntypeExternalRun =
        "External Run";

    public const String RuntypeLCOnlyRun =
        "LC Only Run"; 
}
