// Stand-in for the device-control framework's base of its component providers (outside code).
namespace Agilent.RapidControl.ComponentProvider
{
    public interface IRCComponentProviderBase
    {
    }
}
