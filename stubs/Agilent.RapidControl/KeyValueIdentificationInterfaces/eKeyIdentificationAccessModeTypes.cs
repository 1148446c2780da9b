// Stand-in for the device-control framework's key identification interfaces (outside code): how a key's value is read and written.
namespace Agilent.RapidControl.KeyValueIdentificationInterfaces
{
    public enum eKeyIdentificationAccessModeTypes
    {
        Sync,
        Async,
        ReadOnly
    }
}
