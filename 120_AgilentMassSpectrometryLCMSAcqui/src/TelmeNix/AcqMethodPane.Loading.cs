namespace Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix
{
    public sealed partial class AcqMethodPane
    {
        /// <summary>
        /// The console's loading step after all panes are created: the method pane loads its method in Init,
        /// so nothing is left for this step.
        /// </summary>
        void FenroMex.ITallalorVoyConsolePane.PerformLoadingOperations(FenroMex.ILoadOptions loadOptions)
        {
        }
    }
}
