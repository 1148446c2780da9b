// The coclass interface of TallalorQqQDriverClass, which the type library's import holds and the part's files lack: its
// default interface (same IID) together with its event interface.
namespace DalneRix
{
    using System.Runtime.InteropServices;

    [ComImport]
    [Guid("1A0D2949-0D79-4784-87CD-C00B8A2C6DD8")]
    [CoClass(typeof(TallalorQqQDriverClass))]
    public interface TallalorQqQDriver : ITallalorQqQDriver, _ITallalorQqQDriverEvents_Event
    {
    }
}
