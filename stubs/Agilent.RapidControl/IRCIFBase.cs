// Stand-in for the device-control framework's base of its component interfaces (outside code).
namespace Agilent.RapidControl
{
    public interface IRCIFBase
    {
    }
}
