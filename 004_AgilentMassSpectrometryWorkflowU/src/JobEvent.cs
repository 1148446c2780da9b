 

/*
 * Callback that reports a progress message together with a job percentage.
 */
namespace Agilent.MassSpectrometry.Workflow.Utility
{
    public delegate void  JobEvent(string message, int jobPercentage);
}
