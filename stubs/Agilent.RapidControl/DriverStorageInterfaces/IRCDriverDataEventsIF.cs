// Stand-in for the device-control framework's driver data events (outside code): a driver asks its host to keep, hand back or unlock its data.
namespace Agilent.RapidControl.DriverStorageInterfaces
{
    public interface IRCDriverDataEventsIF
    {
        event RequestDriverDataEventHandler RequestDriverData;

        event StoreDriverDataEventHandler StoreDriverData;

        event UnlockDriverDataEventHandler UnlockDriverData;
    }
}
