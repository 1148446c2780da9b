// The plot control's coclass interface, which the type library's import holds and the first commit's files lack.
namespace REALTIMEPLOTLib
{
    using System.Runtime.InteropServices;

    [ComImport, Guid("2EFFC0D4-C21A-11D1-BE61-0080AD109687"), CoClass(typeof(RealtimePlotClass))]
    public interface RealtimePlot : IChemRealtimePlot, IChemRealtimePlotEvents_Event
    {
    }
}
