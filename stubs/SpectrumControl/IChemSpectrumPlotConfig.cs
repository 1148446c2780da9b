// Stand-in for the spectrum plot control's type library (COM): the plot's display settings.
namespace SpectrumControl
{
    public interface IChemSpectrumPlotConfig
    {
        int DecimalPrecision { get; set; }
    }
}
