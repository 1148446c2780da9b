using System.Collections.Generic;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix
{
  /// <summary>
  /// Defines Setpoints .
  /// </summary>
  public class InstrumentSetting
  {
    /// <summary>
    /// Represents all the settings realted to the device
    /// </summary>
    private List<Setting> m_deviceSettings = new List<Setting>();

    /// <summary>
    /// The returned list is the live internal list, so callers add or remove settings directly on
    /// it.
    /// </summary>
    public List<Setting> DeviceSettings
    {
      get { return m_deviceSettings; }
    }
  }

  /// <summary>
  /// Stores Setpoint information.
  /// </summary>
  public class Setting
  {
    /// <summary>
    /// Id of the device
    /// </summary>
    private string m_deviceId;
    /// <summary>
    /// Settings
    /// </summary>
    private string m_settings;
    /// <summary>
    /// what does this setting effect?
    /// </summary>
    private SettingType m_settingType;

    public string DeviceId
    {
      get { return m_deviceId; }
    }

    public string Settings
    {
      get { return m_settings; }
    }

    public SettingType SettingType
    {
      get { return m_settingType; }
    }

    /// <summary>
    /// Values are stored as given, with no null or empty checks, and cannot be changed afterwards.
    /// </summary>
    public Setting(string deviceId, string settings, SettingType settingType)
    {
      m_deviceId = deviceId;
      m_settings = settings;
      m_settingType = settingType;
    }
  }
}
