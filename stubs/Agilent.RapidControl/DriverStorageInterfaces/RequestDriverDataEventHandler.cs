// Stand-in for the device-control framework's request for a driver's kept data (outside code).
using Agilent.RapidControl.DataInterfaces;

namespace Agilent.RapidControl.DriverStorageInterfaces
{
    public delegate void RequestDriverDataEventHandler(string ID, IRCDriverDataOptions options, ref IRCDriverData data, ref int cookie);
}
