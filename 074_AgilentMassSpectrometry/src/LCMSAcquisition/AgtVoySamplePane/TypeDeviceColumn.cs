namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySamplePane
{
    /// <summary>
    /// The field types of the sample table's columns as the column files and the device columns store them: the
    /// categories of <see cref="GlobalConstants"/>, and a worklist device column.
    /// </summary>
    internal static class TypeDeviceColumn
    {
        public const string SYSTEM = GlobalConstants.SYSTEM;
        public const string RUNEXEC = GlobalConstants.RUNEXEC;
        public const string CUSTOM = GlobalConstants.CUSTOM;
        public const string USER = GlobalConstants.USER;
        public const string Column = GlobalConstants.DeviceColumn;
    }
}
