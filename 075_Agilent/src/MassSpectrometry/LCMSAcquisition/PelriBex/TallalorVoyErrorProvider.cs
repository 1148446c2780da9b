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
        Warning,
        // Notices the sample pane (074) sets and reads; the provider marks only errors.
        Information,
        Acquisition,
        SampleRun,
        // The add-multiple-samples dialog (005) marks its errors by this name: an error shown as the provider's icon.
        Icon = Error
    }    
    /// <summary>
    /// Whether errors are shown by colour or by icon.
    /// </summary>
    public enum ErrorSchemeType
    {        
        UpdateScheme,
        IconScheme,
        // The add-multiple-samples dialog (005) names the icon scheme so.
        Icon = IconScheme
    }       
}
