// Stand-in for the spectrum plot control's type library (COM): the plot's own interface; only its Disconnect is named.
namespace SpectrumControl
{
    public interface IChemSpectrumPlot
    {
        void Disconnect();
    }
}
