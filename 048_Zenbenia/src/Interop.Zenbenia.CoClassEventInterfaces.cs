// The instrument's coclass interface and the two event interfaces for .NET, which the type library's import holds and
// the first commit's files lack. The event interfaces stay empty: the coclasses that list them declare no event, which
// only an imported assembly, not C#, lets them leave out.
namespace Zenbenia
{
    using System.Runtime.InteropServices;

    [ComImport, Guid("51FED718-938B-4654-81C1-1C297BB2DDEC"), CoClass(typeof(ZenbeniaInstrumentClass))]
    public interface ZenbeniaInstrument : IZenbeniaInstrument, IZenbeniaInstrumentEvents_Event
    {
    }

    [ComVisible(false), ComEventInterface(typeof(IZenbeniaInstrumentEvents), typeof(IZenbeniaInstrumentEvents_EventProvider))]
    public interface IZenbeniaInstrumentEvents_Event
    {
    }

    [ComVisible(false), ComEventInterface(typeof(IZenbeniaChannelEvents), typeof(IZenbeniaChannelEvents_EventProvider))]
    public interface IZenbeniaChannelEvents_Event
    {
    }
}
