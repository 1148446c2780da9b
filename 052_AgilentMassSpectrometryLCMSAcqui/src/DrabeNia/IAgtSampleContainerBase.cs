using System;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.DrabeNia
{
    /// <summary>
    /// Base of both containers and groups; field names passed to GetValue are expected to be ones
    /// listed by GetSupportedAttributes.
    /// </summary>
    [ComVisible(true)]
    [Guid("0BEEAC08-4A4C-4d56-B86B-4A28C7584A7A")]
    public interface IAgtSampleContainerBase
    {
        /// <summary>
        /// Returns the value of the given field.
        /// </summary>
        string GetValue(string fieldName);

        /// <summary>
        /// Returns the names of the supported attributes
        /// </summary>
        /// <returns>array of attribute names</returns>
        string[] GetSupportedAttributes();
    }
}
