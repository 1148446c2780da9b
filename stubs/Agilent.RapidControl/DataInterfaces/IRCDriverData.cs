// Stand-in for the device-control framework's driver data (outside code): the text a driver keeps in the data store.
namespace Agilent.RapidControl.DataInterfaces
{
    public interface IRCDriverData
    {
        string DriverData { get; set; }
    }
}
