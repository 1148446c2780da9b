namespace Agilent.MassSpectrometry.LCMSAcquisition.FenroMex
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Options handed to ITallalorVoyConsolePane.PerformLoadingOperations. The console passes
    /// null and no pane reads a member, so the contract holds none.
    /// </summary>
    [ComVisible(true)]
    public interface ILoadOptions
    {
    }
}
