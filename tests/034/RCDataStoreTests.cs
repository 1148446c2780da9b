using System;
using System.IO;
using Agilent.Communication;
using Agilent.DataStore;
using Agilent.MassSpectrometry.LCMSAcquisition.TormeZa;
using Agilent.RapidControl.DataInterfaces;
using Tests.P101;
using Xunit;

namespace Tests.P034
{
    /// <summary>A driver's data and options, as the driver framework hands them to the store.</summary>
    [Serializable]
    public sealed class Data : IRCDriverData
    {
        public string DriverData { get; set; }
    }

    public sealed class DriverOptions : IRCDriverDataOptions
    {
        public int Scope { get { return 0; } }

        public EDriverDataMode Mode { get { return EDriverDataMode.DDM_READWRITE; } }
    }

    /// <summary>
    /// The store's caller, in an application domain whose configuration holds the endpoint RCDataStore. What a call
    /// throws is returned as its type (with its inner exception's): a fault does not cross back into the test's domain
    /// under Mono.
    /// </summary>
    public sealed class StoreCaller : MarshalByRefObject
    {
        readonly RCDataStore store = new RCDataStore();

        /// <summary>The driver data read under the key (and its lock cookie), or the type of the error.</summary>
        public string RequestDriverData(string key, out int cookie)
        {
            IRCDriverData data = new Data();
            cookie = 0;
            try { store.RequestDriverData(key, new DriverOptions(), ref data, ref cookie); }
            catch (Exception e) { return Error(e); }
            return data.DriverData;
        }

        public void StoreDriverData(string key, string text, int cookie) { store.StoreDriverData(key, new DriverOptions(), new Data { DriverData = text }, cookie); }

        public string UnlockDriverData(string key, int cookie)
        {
            try { store.UnlockDriverData(key, new DriverOptions(), cookie); return null; }
            catch (Exception e) { return Error(e); }
        }

        public string StoreLockAndRead(string id)
        {
            store.StoreData(DataStoreScope.Global, id, "<a>1</a>");
            int cookie = store.AcquireLock(DataStoreScope.Global, id);
            store.StoreData(DataStoreScope.Global, id, "<a>2</a>", cookie);
            store.ReleaseLock(DataStoreScope.Global, id, cookie);
            return store.GetStoreName() + " " + store.GetData(DataStoreScope.Global, id);
        }

        public string StoreData(string id)
        {
            try { store.StoreData(DataStoreScope.Global, id, "x"); return null; }
            catch (Exception e) { return Error(e); }
        }

        static string Error(Exception e) { return e.GetType().Name + (e.InnerException == null ? "" : " <- " + e.InnerException.GetType().Name); }
    }

    public class RCDataStoreTests
    {
        /// <summary>Runs a test against the store served from the configuration (part 101's manager, in its own domain).</summary>
        static void WithStore(Action<StoreConfig, StoreCaller> test)
        {
            var config = new StoreConfig(providers: true);
            AppDomain server = config.Domain("store"), client = config.Domain("driver");
            var manager = (DynamicWCFServiceManager)server.CreateInstanceAndUnwrap(typeof(DynamicWCFServiceManager).Assembly.FullName, typeof(DynamicWCFServiceManager).FullName);
            try
            {
                manager.StartServices();
                test(config, (StoreCaller)client.CreateInstanceFromAndUnwrap(typeof(StoreCaller).Assembly.Location, typeof(StoreCaller).FullName));
            }
            finally
            {
                // Stopped, not unregistered: under Mono a domain that has served WCF is not unloaded (its listeners
                // crash the process after such an unload).
                manager.StopServices();
                AppDomain.Unload(client);
                AppDomain.Unload(server);
            }
        }

        [Fact]
        public void ADriversDataIsLockedStoredAndUnlockedByKey()
        {
            WithStore((config, driver) =>
            {
                int cookie, again, third;
                Assert.Null(driver.RequestDriverData("Pump1", out cookie));
                Assert.NotEqual(0, cookie);
                // Locked for the first request: a second read-write request is refused.
                Assert.Equal("RCDataStoreException <- FaultException`1", driver.RequestDriverData("Pump1", out again));
                driver.StoreDriverData("Pump1", "<pump/>", cookie);
                Assert.Null(driver.UnlockDriverData("Pump1", cookie));
                Assert.Equal("<pump/>", driver.RequestDriverData("Pump1", out third));
                Assert.Null(driver.UnlockDriverData("Pump1", third));
                Assert.Equal("RCDataStoreException <- FaultException`1", driver.UnlockDriverData("Pump1", third));
                // Every item goes to the method scope, whatever scope the caller names.
                Assert.True(File.Exists(config.ScopeFile(DataStoreScope.Method)));
            });
        }

        [Fact]
        public void DataItemsAreStoredLockedAndReadByIdInTheMethodScope()
        {
            WithStore((config, caller) =>
            {
                Assert.Equal("RCDataStore <a>2</a>", caller.StoreLockAndRead("Columns"));
                Assert.Equal("<a>2</a>", config.Client().GetData(DataStoreScope.Method, "Columns"));
                Assert.False(File.Exists(config.ScopeFile(DataStoreScope.Global)));
            });
        }

        [Fact]
        public void WithNoStoreServedACallFailsAsTheStoresError()
        {
            var config = new StoreConfig();
            AppDomain client = config.Domain("driver");
            try
            {
                var caller = (StoreCaller)client.CreateInstanceFromAndUnwrap(typeof(StoreCaller).Assembly.Location, typeof(StoreCaller).FullName);
                // Mono's net.tcp channel connects as it is made, so the refused connection is already met where the store
                // is obtained.
                Assert.Equal("RCDataStoreException <- SocketException", caller.StoreData("Item"));
            }
            finally
            {
                AppDomain.Unload(client);
            }
        }
    }
}
