using System;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.DrabeNia
{
    /// <summary>
    /// A group both exposes and accepts containers; the COM Guid fixes the member layout.
    /// </summary>
    [ComVisible(true)]
    [Guid("47EB0A79-2075-4660-AC5B-910BD4F91A9D")]
    public interface IAgtVoySampleContainerGroup : IAgtSampleContainerBase
    {
        /// <summary>
        /// Any limits on duplicate or null containers are left to the implementation.
        /// </summary>
        void AddSampleContainer(IAgtVoySampleContainer sampleContainer);

        /// <summary>
        /// Contain all sample container
        /// </summary>
        IAgtVoySampleContainer[] SampleContainers
        {
            get;
        }

        /// <summary>
        /// Container Group Number.
        /// </summary>
        IAgtVoyField ContainerGroupNumber
        {
            get;
        }

        /// <summary>
        /// Container Group Type.
        /// </summary>
        IAgtVoyField ContainerGroupType
        {
            get;
        }

        /// <summary>
        /// Container Group Name.
        /// </summary>
        IAgtVoyField ContainerGroupName
        {
            get;
        }        
    }
}
