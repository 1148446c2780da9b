// Stand-in for the device-control framework's request to keep a driver's data (outside code).
using Agilent.RapidControl.DataInterfaces;

namespace Agilent.RapidControl.DriverStorageInterfaces
{
    public delegate void StoreDriverDataEventHandler(string ID, IRCDriverDataOptions options, IRCDriverData data, int cookie);
}
