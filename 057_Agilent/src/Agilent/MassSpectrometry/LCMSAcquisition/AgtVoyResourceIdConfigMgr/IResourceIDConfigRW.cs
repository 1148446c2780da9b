using System;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyResourceIdConfigMgr
{
  /// <summary>
  /// This interface defines functions and properties for initializing and providing Resource Id config information  
  /// </summary>
  interface IResourceIDConfigRW
  {
    /// <summary>
    /// Must be called before any lookup; the lookups read the loaded dataset and fail if it was
    /// never loaded.
    /// </summary>
    void LoadResourceIDConfigXml();
    String[] ResourceIDConfigXmlFile { get; }

    ResourceIdConfigXmlParameter GetParameterDetails(string deviceName, string resourceID);
    ResourceIdConfigXmlParameter GetParameterDetailsByResourceName(string deviceName, string resourceID, string resourceName);
    ResourceIdConfigXmlParameter[] GetParameters(string deviceName);
    string[] GetDeviceNames(string resourceName);
    /// <summary>
    /// Returns null when nothing is loaded and an empty array when no row matches the device.
    /// </summary>
    string[] GetResourseIDs(string deviceName);
  }
}
