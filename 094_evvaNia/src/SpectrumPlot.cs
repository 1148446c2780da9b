// The spectrum plot's coclass interface, which the type library's import holds and the first commit's files lack.
namespace evvaNia
{
    using System.Runtime.InteropServices;

    [ComImport, Guid("72F04D82-7E68-47FD-93E3-7851672F5427"), CoClass(typeof(SpectrumPlotClass))]
    public interface SpectrumPlot : _SpectrumPlot, __SpectrumPlot_Event
    {
    }
}
