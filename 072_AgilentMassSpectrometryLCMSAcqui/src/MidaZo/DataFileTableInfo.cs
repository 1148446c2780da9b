using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;

namespace Agilent.MassSpectrometry.LCMSAcquisition.MidaZo
{
    /// <summary>
    /// Contain the name value pair for the matrix type
    /// </summary>
    internal class DataFileTableInfo : DataFileInfo, IDataFileTableInfo
    {
        /// <summary>
        ///property values to be sent along with the data file
        /// </summary>
        public IDataFileParamInfo[] Values { get; set; }
    }
}
