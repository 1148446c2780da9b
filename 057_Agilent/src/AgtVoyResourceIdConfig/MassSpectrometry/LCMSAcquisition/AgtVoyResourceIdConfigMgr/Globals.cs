/*
 * Holds the constants shared by the resource ID configuration reader: its trace module key, XML
 * column names, relative file paths and a default resource name.
 */
namespace AgtVoyResourceIdConfig.MassSpectrometry.LCMSAcquisition.AgtVoyResourceIdConfigMgr
{

  internal static class Globals
  {
    #region trace constants
    public const string TraceKey = "ResourceidConfig";
    #endregion

    #region Config Resource XMl
    public const string CONFIG_DEVICE_NAME = "DeviceName";
    public const string CONFIG_RESOURCE_ID = "ResourceID";
    public const string CONFIG_RESOURCE_NAME = "ResourceName";
    public const string CONFIG_DISPLAY_NAME = "DisplayName";
    public const string CONFIG_ACTUALS_HIDDEN = "ActualsHidden";
    public const string CONFIG_ACTUALS_ALLOWLIMIT = "ActualsAllowLimit";
    #endregion

    #region File Path
    /// <summary>
    /// Combined with the acquisition home and then the core path, this gives
    /// &lt;home&gt;\Configuration\System\Core\ResourceIDConfig.xml; a technique file lives at
    /// &lt;home&gt;\Configuration\System\&lt;technique&gt;\ResourceIDConfig.xml.
    /// </summary>
    public const string InstallHomeConfigSystemPath = "Configuration\\System\\";
    public const string ResourceConfigCoreFilePath = "Core\\ResourceIDConfig.xml";

    #endregion

    #region File Name
    public const string ResourceConfigFileName = "ResourceIDConfig.xml";
    #endregion

    #region Resource Name particular instr values
    /// <summary>
    /// FillParameter assigns this when a row has no resource name.
    /// </summary>
    public const string ResourceNameStatus = "status";
    #endregion

  }


}
