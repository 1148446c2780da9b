 

/*
 * Callback that receives a sender and the x, y data coordinates of a plot click.
 */
namespace Agilent.MassSpectrometry.Workflow.Utility
{
    public delegate void OnPlotAreaClicked(object sender, double x, double y);
}
