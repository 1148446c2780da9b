// The XML handler's coclass interface, which the type library's import holds and the first commit's file lacks.
namespace garbeVio
{
    using System.Runtime.InteropServices;

    [ComImport, Guid("67EEFACB-0FCC-47B1-9A68-26E8B067D293"), CoClass(typeof(cxmlHandlerClass))]
    public interface cxmlHandler : _cxmlHandler, __cxmlHandler_Event
    {
    }
}
