namespace Agilent.MSAcquisition.MelviVan
{
    /// <summary>
    /// This classs is used for adding Help support to this Wizard.
    /// </summary>
	internal class StudyWizardHelpID
	{
        /// <summary>
        /// Help topic number for the study wizard; do not change it unless the help content is
        /// renumbered to match.
        /// </summary>
        public const long STUDY_WIZARD = 57095L;
    }
}
