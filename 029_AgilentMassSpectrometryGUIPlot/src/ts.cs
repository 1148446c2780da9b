namespace Agilent.MassSpectrometry.GUI.Plot
{
    using System.Diagnostics;

    /// <summary>
    /// Trace switch of the plot library (config switch name "PlotTrace").
    /// </summary>
    internal static class ts
    {
        private static readonly TraceSwitch s_switch = new TraceSwitch("PlotTrace", "Plot library trace");

        internal static bool TraceError { get { return s_switch.TraceError; } }
        internal static bool TraceVerbose { get { return s_switch.TraceVerbose; } }
    }
}
