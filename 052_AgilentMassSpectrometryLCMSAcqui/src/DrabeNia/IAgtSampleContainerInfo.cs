using System;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.DrabeNia
{
    /// <summary>
    /// Define SampleContainer Info
    /// </summary>
    [ComVisible(true)]
    [Guid("C0EEF3C3-32EB-4d74-8EC3-EAA1E0CB91C8")]
    public interface IAgtSampleContainerInfo
    {
        /// <summary>
        /// This method returns the current container group. Current container group is the group which is currently marked for running.
        /// </summary>
        /// <returns>Array of IAgtVoySampleContainerGroup</returns>
        IAgtVoySampleContainerGroup[] GetCurrentContainerGroup();

        /// <summary>
        /// This method returns all container group configured for the instrument.
        /// </summary>
        /// <returns>Array of IAgtVoySampleContainerGroup</returns>
        IAgtVoySampleContainerGroup[] GetAllContainerGroups();
    }
}
