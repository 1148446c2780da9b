// The plot control's event interface, which the type library's import holds and the first commit's files lack. Its
// members stay undeclared: the files here implement it with add_/remove_ methods (IChemRealtimePlotEvents_EventProvider)
// or not at all (RealtimePlotClass), which only an imported assembly, not C#, binds to events.
namespace REALTIMEPLOTLib
{
    using System.Runtime.InteropServices;

    [ComVisible(false), ComEventInterface(typeof(IChemRealtimePlotEvents), typeof(IChemRealtimePlotEvents_EventProvider))]
    public interface IChemRealtimePlotEvents_Event
    {
    }
}
