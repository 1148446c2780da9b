// The spectrum plot's event interface, which the type library's import holds and the first commit's files lack. Its
// members stay undeclared: the files here implement it with add_/remove_ methods (__SpectrumPlot_EventProvider) or not
// at all (SpectrumPlotClass), which only an imported assembly, not C#, binds to events.
namespace evvaNia
{
    using System.Runtime.InteropServices;

    [ComVisible(false), ComEventInterface(typeof(__SpectrumPlot), typeof(__SpectrumPlot_EventProvider))]
    public interface __SpectrumPlot_Event
    {
    }
}
