using Agilent.MassSpectrometry.LCMSAcquisition;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using Agilent.RapidControl.DataInterfaces;



namespace Agilent.MassSpectrometry.LCMSAcquisition.LanvoLin
{
    /// <summary>
    /// This static class defines various colors as string ARGB representation (4 components of 2 hexadecimal hex-digits each). Alpha channel is fixed at 100%.
    /// </summary>
    static class ColorConstants
    {
        /// <summary>
        /// Each value is "#AARRGGBB"; the leading FF is the fully opaque alpha, and the six digits
        /// after it are red, green and blue.
        /// </summary>
        public const string Grey = "#FFABB1C3";
        public const string MediumGrey = "#FF7D8297";
        public const string Red = "#FFFF0000";
        public const string Yellow = "#FFFFFF00";
        public const string Purple = "#FFCE07E8";
        public const string Blue = "#FF0000FF";
        public const string Green = "#FF00FF00";
        public const string DarkGrey = "#FF495268";
    }
    
}
