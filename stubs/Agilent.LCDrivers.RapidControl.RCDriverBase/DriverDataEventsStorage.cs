// Stand-in for the RC driver framework's driver data storage (outside code): the driver's IDriverStorageService, served
// by the host through the driver data events (request, store, unlock) the host subscribes to on the driver's objects.
using Agilent.DriverBase.DriverBaseBO;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.DriverStorageInterfaces;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    public class DriverDataEventsStorage : IDriverStorageService, IRCDriverDataEventsIF
    {
        private class Options : IRCDriverDataOptions
        {
            public int Scope { get; set; }
            public EDriverDataMode Mode { get; set; }
        }

        private class Data : IRCDriverData
        {
            public string DriverData { get; set; }
        }

        public event RequestDriverDataEventHandler RequestDriverData;
        public event StoreDriverDataEventHandler StoreDriverData;
        public event UnlockDriverDataEventHandler UnlockDriverData;

        private static IRCDriverDataOptions ToOptions(DriverDataMode mode, DriverDataScope scope)
        {
            return new Options
            {
                Scope = (int)scope,
                Mode = mode == DriverDataMode.Store ? EDriverDataMode.DDM_READWRITE : EDriverDataMode.DDM_READONLY
            };
        }

        /// <summary>Asks the host; without a host there is no data (null, version 0).</summary>
        public void Request(string key, DriverDataMode mode, DriverDataScope scope, out int versionNumber, out string data)
        {
            IRCDriverData driverData = new Data();
            int cookie = 0;
            if (RequestDriverData != null)
                RequestDriverData(key, ToOptions(mode, scope), ref driverData, ref cookie);
            versionNumber = cookie;
            data = driverData == null ? null : driverData.DriverData;
        }

        public void Store(string key, string data, int versionNumber, DriverDataMode mode, DriverDataScope scope)
        {
            if (StoreDriverData == null)
                throw new System.InvalidOperationException("No host stores the driver data " + key);
            StoreDriverData(key, ToOptions(mode, scope), new Data { DriverData = data }, versionNumber);
        }

        public void Unlock(string key, int versionNumber, DriverDataMode mode, DriverDataScope scope)
        {
            if (UnlockDriverData != null)
                UnlockDriverData(key, ToOptions(mode, scope), versionNumber);
        }
    }
}
