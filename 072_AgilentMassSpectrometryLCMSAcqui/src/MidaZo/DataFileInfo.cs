using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;

namespace Agilent.MassSpectrometry.LCMSAcquisition.MidaZo
{
    /// <summary>
    /// Contain the addition info required for the data file 
    /// </summary>
    internal abstract class DataFileInfo : IDataFileInfo
    {
        /// <summary>
        /// ResourceId
        /// </summary>
        public string ResourceId { get; set; }
        /// <summary>
        /// ResourceName
        /// </summary>
        public string ResourceName { get; set; }
        /// <summary>
        /// DisplayName
        /// </summary>
        public string DisplayName { get; set; }
        /// <summary>
        /// CaptureTime
        /// </summary>
        public string CaptureTime { get; set; }   
        /// <summary>
        /// DeviceId
        /// </summary>
        public string DeviceId { get; set; }
        /// <summary>
        /// DeviceDisplayName
        /// </summary>
        public string DeviceDisplayName { get; set; }
        /// <summary>
        /// Unit
        /// </summary>
        public string Unit { get; set; }
    }
}
