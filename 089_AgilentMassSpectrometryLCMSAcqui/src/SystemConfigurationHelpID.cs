namespace Agilent.MassSpectrometry.LCMSAcquisition.SystemConfiguration
{
    /// <summary>
    /// Identifier for all the help topic IDs as defined in
    /// lcmsAcq\ACQ.chm help file
    /// </summary>
    class SystemConfigurationHelpID
    {
        /// <summary>
        /// Topic id for this dialog, passed as text to Help.ShowHelp with HelpNavigator.TopicId.
        /// </summary>
        public const long SYSTEM_CONFIGURATION = 57130;
    }
}
