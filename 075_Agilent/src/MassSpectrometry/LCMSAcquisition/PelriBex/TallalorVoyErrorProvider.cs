using Infragistics.Win.Misc;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoySystemNames;

namespace Agilent.MassSpectrometry.LCMSAcquisition.PelriBex
{  
    /// <summary>
    /// Kind of notice shown on a control by the error provider.
    /// </summary>
    public enum NotificationType
    {
        Change,
        Error,
        Warning
    }    
    /// <summary>
    /// Whether errors are shown by colour or by icon.
    /// </summary>
    public enum ErrorSchemeType
    {        
        UpdateScheme,
        IconScheme
    }       
}
