using AGTPICWORKLISTLib;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.MidaZo
{
  /// <summary>
  /// The fixed Guid is the interface identity seen by COM clients; changing it, or the order or
  /// signatures of the members, breaks clients built against the old layout.
  /// </summary>
  [ComVisible(true), Guid("A1F1111C-5970-431c-ABC3-FD88F5458E5B")]
  public interface IVoyWorklistEngMgr
  {
    void UpdateInjectionCounter();
    void Init(object acqEngine);
    void RecordValvePositions();
    void SaveDataFileInfo(string dataFilePath, string captureTime);
    double GetActualInjectionVolume();
    void SaveReportXml(string dataFilePath);
    /// <summary>
    /// The array and structs cross the COM boundary and are marshalled as COM types.
    /// </summary>
    string GetSampleInfoXml(SWkl_AttributeInfo[] sampleInfoArr, SWkl_SampleAttributeInfo sampleAttrInfo);
    void ExecutePostAnalysisScript(SWkl_WorklistExecutionInfo executionInfo, 
      SWkl_NewJobData info, SWkl_AttributeInfo[] sampleInfoArr);
    void ExecutePostAnalysisScriptOnAsyncDA(IAgtPicWklDataManager wdm, SWkl_SampleAttributeInfo[] sampleAttrInfoArr);
  }

  internal static class Globals
  {
    public const string ColumnSetupConfigKey = "ColumnSetupConfig";
    public const string IncrementAlways = "Always";
    public const string StrSampleVolume = "Sample_Volume";
    /// <summary>
    /// Text for the TELBEZO injector's injection volume parameter, whose value GetActualInjectionVolume
    /// reports.
    /// </summary>
    public const string TelbezoInjectionVolume = "Inj. Vol.";
    public const string TelbezoDeviceId = "CTCPAL";

		internal const string ReportConfigFileName					= "AgtMassHunterAcquisitionReportConfig.xml";
		/// <summary>
		/// Indexer-style keys whose bracketed parts name the component property to read.
		/// </summary>
		internal const string LocStringComponentModel				= @"configuration.ndr[ComponentModel]";
		internal const string LocStringComponentOrdinal				= @"configuration.ndr[ComponentOrdinal]";

    public const string TCC_DeviceName = "TCC";
    //ValvePosition
    public const string Key_CurrentValvePosition = "ColumnSwitchingValve_Position";
    public const string Key_Position = "position";
    public const string Key_Status = "status";
    public const string ResourceName_ColumnTag = "columntags";
    public const string ResourceSource_DataStore = "DataStore";
    /// <summary>
    /// Held as a string, not a number, so it is compared as text.
    /// </summary>
    public const string CE_AUTO_CONFIG_ID = "9";
  }

  //Field Type Constants for samplePropertiesByPosition.xsd variable position schema mapping
  internal static class WklsFieldTypes
  {
    ///<summary>column member of SWkl_AttributeInfo is system</summary>
    public const string System = "SYSTEM";
    ///<summary> column member of SWkl_AttributeInfo is CompoundParameter</summary>
    public const string CompoundParam = "COMPOUNDPARAM";
    ///<summary> column member of SWkl_AttributeInfo is MSParameter</summary>
    public const string MSParam = "MSPARAM";
    ///<summary> column member of SWkl_AttributeInfo is MassParameter</summary>
    public const string MassParam = "MASSPARAM";
    ///<summary> column member of SWkl_AttributeInfo is ProteinParameter</summary>
    public const string ProteinParam = "PROTEINPARAM";
    ///<summary> column member of SWkl_AttributeInfo is user</summary>
    public const string User = "USER";
    /// <summary>
    /// These two have no per-constant summary; DeviceColumn is mixed case, unlike the other
    /// upper-case field type values.
    /// </summary>
    public const string Custom = "CUSTOM";
    public const string DeviceColumn = "DeviceColumn";   
  }
}
