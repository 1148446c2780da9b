// Stand-in for the device-control framework's key identification interfaces (outside code): a key that names its access mode.
namespace Agilent.RapidControl.KeyValueIdentificationInterfaces
{
    public interface IRCKeyIdentificationAccessMode : IRCKeyIdentification
    {
        eKeyIdentificationAccessModeTypes AccessMode { get; }
    }
}
