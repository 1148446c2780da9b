namespace AgtVoyResourceIdConfig.MassSpectrometry.LCMSAcquisition.AgtVoyResourceIdConfigMgr
{
  /// <summary>
  /// Trace levels the part hands to TraceMe, whose calls take the level as a number.
  /// </summary>
  internal enum TraceLevels
  {
    Initialization = 1
  }
}
