// Stand-in for the data-analysis core libraries (outside code): a function of one variable.
namespace Agilent.MassSpectrometry.DataAnalysis
{
    public interface IFunction
    {
        double Y(double x);
    }
}
