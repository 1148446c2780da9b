/*
 * Holds fixed numeric help identifiers, as long constants, for a quantitation method and its
 * browse dialogs.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.SolveRia
{
    /// <summary>
    /// With no access modifier the class is internal, so only code in this assembly can read these
    /// constants.
    /// </summary>
    class WorklistQuantHelpID
    {
		public const long  HlpMethodDAQuant                         = (long)53001;
        public const long  HlpMethodDAQuantMethodBrowseDialog       = (long)53821;
		public const long  HlpMethodDAQuantReportTemplateBrowseDialog      = (long)53821;
    }
}
