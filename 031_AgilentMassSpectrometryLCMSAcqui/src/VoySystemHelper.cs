namespace Agilent.MassSpectrometry.LCMSAcquisition.ObdeVex
{
    /// <summary>
    /// The trace level of the acquisition kit that the file-dialog plug-ins trace their calls at.
    /// </summary>
    internal static class VoySystemHelper
    {
        internal enum KIT_ACQ
        {
            KIT = 1
        }
    }
}
