using System;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.SamplePositionValidator
{
    /// <summary>
    /// The sampler of the instrument configuration: validates sample positions and injection volumes and hands out
    /// the sampler's driver object (the form the sample pane uses).
    /// </summary>
    [ComVisible(true)]
    public interface ISamplerInfoManager
    {
        void Initialize(bool online);

        bool IsSamplerConfigured { get; }

        bool IsRCSampler { get; }

        object DriverObject { get; }

        bool IsDisposed { get; }

        bool ValidateSamplePosition(string position, out string errorString, out string formatedPosition);

        bool ValidateInjectionVolume(string vialVolume, string vial, out string error);
    }
}
