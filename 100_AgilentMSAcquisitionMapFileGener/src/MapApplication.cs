/*
 * Lists the programs a generated map file can target.
 */
namespace Agilent.MSAcquisition.MapFileGenerator
{
    public enum MapApplication
    {
        Worklist,

        DDS,

        OptimizerAutomation
    }
}
