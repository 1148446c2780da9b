// The configuration control's coclass interface, which the type library's import holds and the first commit's files lack.
namespace prisaVel
{
    using System.Runtime.InteropServices;

    [ComImport, Guid("D54998DE-8A9D-4B78-B58B-2C894FA3910F"), CoClass(typeof(ctlConfigClass))]
    public interface ctlConfig : _ctlConfig, __ctlConfig_Event
    {
    }
}
