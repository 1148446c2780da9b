namespace Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix.RdlReports
{
    /// <summary>Instance numbers of a configured module: the first module of a type is number 1.</summary>
    internal enum Device_Number_e
    {
        FirstModuleInstance = 1
    }
}
