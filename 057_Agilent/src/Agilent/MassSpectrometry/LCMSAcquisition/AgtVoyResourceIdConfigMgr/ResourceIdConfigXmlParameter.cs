namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyResourceIdConfigMgr
{
  /// <summary>
  /// This class is used to get the configuration information for Device parameters given in the configuration file
  /// ResourceIDConfig.xml. An instance of this class will be returned from the ResourceIDConfigRW.GetParameterDetails,
  /// ResourceIDConfigRW.GetParameterDetailsByResourceName and ResourceIDConfigRW.GetParameters method of ResourceIDConfigRW class.
  /// </summary>
  public class ResourceIdConfigXmlParameter
  {
    #region Private fields
 private string m_DeviceName;
    private string m_ResourceID;
    private string m_DisplayName;
    private bool m_ActualsHidden;
    private bool m_ActualsAllowLimit;
    private string m_ResourceName;
    #endregion

    #region Public Properties
    /// <summary>
    /// This property sets/Gets Device Name.
    /// </summary>
    public string DeviceName
    {
      get { return m_DeviceName; }
      set { m_DeviceName = value; }
    }

    /// <summary>
    ///  This property sets/Gets resource ID.
    /// </summary>
    public string ResourceID
    {
      get { return m_ResourceID; }
      set { m_ResourceID = value; }
    }

    /// <summary>
    /// This property sets/Gets Display Name.
    /// </summary>
    public string DisplayName
    {
      // Never empty when filled by FillParameter; it falls back to the resource ID.
      get { return m_DisplayName; }
      set { m_DisplayName = value; }
    }

    /// <summary>
    /// This property sets/Gets Actuals Hidden flag
    /// </summary>
    public bool ActualsHidden
    {
      get { return m_ActualsHidden; }
      set { m_ActualsHidden = value; }
    }

    /// <summary>
    /// This property sets/Gets Actuals Limit Allowance flag
    /// </summary>
    public bool ActualsAllowLimit
    {
      get { return m_ActualsAllowLimit; }
      set { m_ActualsAllowLimit = value; }
    }

    /// <summary>
    /// Falls back to the status resource name when the config leaves it empty.
    /// </summary>
    public string ResourceName
    {
      get { return m_ResourceName; }
      set { m_ResourceName = value; }
    }

    #endregion

    #region Constructor
    /// <summary>
    /// Constructor
    /// </summary>
    public ResourceIdConfigXmlParameter()
    {
    }
    #endregion
  }
}
