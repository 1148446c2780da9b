namespace Agilent.MassSpectrometry.LCMSAcquisition.PriraTor
{
    /// <summary>
    /// Holds the key that names this pane's module in the native trace output.
    /// </summary>
    static class Globals
    {
        //Trace key to set module name.
        public const string TRACEKEY = "ChromatogramPane";

    }
}
