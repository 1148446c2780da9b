// Stand-in for the device-control framework's resources (outside code): the outcome of reading or writing one property.
namespace Agilent.RapidControl.ResourceInterfaces
{
    public interface IRCResourceResult
    {
        bool Succeeded { get; }
        string ResultString { get; }
        EResourceResult ResourceResult { get; }
    }
}
