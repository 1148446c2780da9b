/*
 * Delegate signatures for job progress messages and for plot clicks at x, y.
 */
namespace Agilent.MassSpectrometry.QQQ.UI
{
    public delegate void JobEvent(string message, int jobPercentage);

    public delegate void OnPlotAreaClicked(object sender, double x, double y);
}
