using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;

namespace Agilent.MassSpectrometry.LCMSAcquisition.MidaZo
{
    /// <summary>
    ///  Contain the value pair  Name and Value
    /// </summary>
    internal class DataFileParamInfo : DataFileInfo, IDataFileParamInfo
    {
        /// <summary>
        /// Value
        /// </summary>
        public string Value { get; set; }
    }
}
