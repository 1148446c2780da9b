// Stand-in for the device-control framework's request to unlock a driver's kept data (outside code).
using Agilent.RapidControl.DataInterfaces;

namespace Agilent.RapidControl.DriverStorageInterfaces
{
    public delegate void UnlockDriverDataEventHandler(string ID, IRCDriverDataOptions options, int cookie);
}
