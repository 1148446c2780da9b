using System;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.DalvoZo
{
    /// <summary>
    /// One name/value item of a group; the plate and actual info items derive from it.
    /// </summary>
    [Guid("DDC9C988-D4E5-4530-80C2-04D6A6A07C19")]
    [ComVisible(true)]
    public class TallalorVoyInfoItemBase : ITallalorVoyNameValueItem
    {
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string Value { get; set; }
        public string ValueType { get; set; }
    }
}
