using System;
using System.Collections.Generic;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.SCICDeviceImageConfig;
using AGTQQQSHAREDTYPESLib;

namespace Agilent.MassSpectrometry.LCMSAcquisition.QQQDevImg
{
  /// <summary>
  /// The rest of the QQQ dashboard plug-in: the member values its constructor sets up.
  /// </summary>
  public partial class QQQDashboardPlugin
  {
    /// <summary>
    /// Reads the device's section of the device image configuration
    /// (&lt;AcqHome&gt;\Configuration\system\SCICDeviceImageConfig.xml), as its sibling device images do,
    /// and starts with an empty status cache, APPI not installed and the instrument and lamp states not known.
    /// </summary>
    private void InitMemberValues()
    {
      string methodName = "QQQDashboardPlugin.InitMemberValues";
      int l = 3;

      TraceMe.Entry(l, methodName);
      try
      {
        _cachedSystemStates = new Dictionary<string, string>();
        _isAPPIInstalled = false;
        _appiState = ControlState.NotAvailable;
        _instState = InstrumentState.NotAvailable;
        _systemHelper = new PelriBex.PelriBex();
        _configFilePath = System.IO.Path.Combine(_systemHelper.GetAcqHome(), @"Configuration\system\SCICDeviceImageConfig.xml");
        DeviceImageConfigXMLParser = new DeviceImageConfigXMLParser(_configFilePath, DeviceId);
      }
      catch (Exception ex)
      {
        TraceMe.TraceException(l, methodName, ex.ToString());
        throw;
      }
      finally
      {
        TraceMe.Exit(l, methodName);
      }
    }
  }
}
