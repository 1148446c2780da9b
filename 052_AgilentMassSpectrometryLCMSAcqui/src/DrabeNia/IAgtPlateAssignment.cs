using System;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.DrabeNia
{
    /// <summary>
    /// The returned XML describes plates in the shape of IPlateData, so changing that interface
    /// affects the XML consumers.
    /// </summary>
    [ComVisible(true)]
    [Guid("E12998B7-B45E-4319-AE8A-5C263646ADFF")]
    public interface IAgtPlateAssignment
    {
        /// <summary>
        /// This method returns a XML string which represents the plate assignment in
        /// IPlateData format. 
        /// </summary>
        string GetPlateInfoListXml();
    }
}
