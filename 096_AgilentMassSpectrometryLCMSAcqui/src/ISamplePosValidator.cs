using System;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.SamplePositionValidator
{
    /// <summary>
    /// Validates a sample (vial) position with the sampler of the instrument configuration (the form the optimizer and
    /// the worklist grid use).
    /// </summary>
    [ComVisible(true)]
    public interface ISamplePosValidator
    {
        /// <summary>Reads the sampler of the instrument configuration; online, the sampler is also told the device status.</summary>
        void Initialize(bool online);

        bool IsSamplerConfigured { get; }

        bool ValidateSamplePosition(string position, out string formatedPosition);
    }
}
