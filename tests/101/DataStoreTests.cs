/*
 * Exercises the data store stack end to end. A provider data set built in memory is registered
 * with the dynamic WCF service manager, which rejects the same name in other letter case. It is
 * then unregistered, registered again and started, so that a client from the store configuration
 * can store and read an item before the services stop. Other tests drive the XML store directly:
 * per-scope items, lock cookies, faults, persistence across instances, and a damaged store file
 * that must keep its items. The last test resolves a path with two placeholders inside a separate
 * application domain built by StoreConfig.
 */
using System;
using System.IO;
using System.ServiceModel;
using Agilent.Communication;
using Agilent.DataStore;
using Agilent.DataStore.Xml;
using Xunit;

namespace Tests.P101
{
    public class DataStoreTests
    {
        [Fact]
        public void AProviderIsRegisteredUnregisteredAndItsStoreServedFromStartToStop()
        {
            // One instance supplies the location and configuration file written into the rows, the
            // client and the scope file, so all of them refer to the same place.
            var config = new StoreConfig();
            // The provider's own data set: one XML store whose location goes through the path resolver of the
            // configuration that its service domain reads. Binary, as the configuration section makes it, to cross into
            // that domain.
            var ds = new DSStoreProviders { RemotingFormat = System.Data.SerializationFormat.Binary };
            // The same provider name is used in the provider row, the store row and each
            // DataStoreServiceProvider registered below.
            DSStoreProviders.DataStoreProviderInfoRow provider = ds.DataStoreProviderInfo.NewDataStoreProviderInfoRow();
            provider.DataStoreProviderName = "TestStores";
            provider.DefaultStoreLocation = config.Location;
            provider.DefaultPathResolverName = "Paths";
            ds.DataStoreProviderInfo.AddDataStoreProviderInfoRow(provider);
            DSStoreProviders.DataStoreInfoRow store = ds.DataStoreInfo.NewDataStoreInfoRow();
            store.DataStoreName = "RCDataStore";
            store.DataStoreProviderName = "TestStores";
            store.AssemblyName = "Agilent.DataStore";
            // Taking the class name from typeof keeps the row in step if the class is renamed or
            // moved to another namespace.
            store.ClassName = typeof(XmlDataStoreService).FullName;
            store.DataStoreScope = "Global|Method";
            store.ConfigFilePath = config.File;
            ds.DataStoreInfo.AddDataStoreInfoRow(store);

            var manager = new DynamicWCFServiceManager();
            // Counters record how often each event fires; exactly one of each is expected for the
            // first register and unregister cycle.
            int added = 0, removed = 0;
            manager.ServicesAdded += (s, e) => added++;
            manager.ServicesRemoved += (s, e) => removed++;
            try
            {
                manager.RegisterServiceProvider(new DataStoreServiceProvider("TestStores", ds));
                Assert.Equal(1, added);
                // A registered service that has not been started reports Created.
                Assert.Equal(ServiceState.Created, Assert.Single(manager.GetRegisteredWCFServices()).State);
                // Provider names are matched without regard to case, so the lower-case name is
                // refused while the first registration stays in place.
                Assert.Throws<ArgumentException>(() => manager.RegisterServiceProvider(new DataStoreServiceProvider("teststores", ds)));
                // Unregistered before it ever served: its service's domain is unloaded. (Under Mono a domain that has
                // served WCF is not unloaded here: Mono's WCF listeners crash the process after such an unload.)
                Assert.True(manager.UnRegisterWCFServiceProvider("TestStores"));
                Assert.Equal(1, removed);
                Assert.False(manager.IsWCFServiceProviderRegistered("TestStores"));
                // Unregistering a name that is no longer registered returns false rather than
                // throwing.
                Assert.False(manager.UnRegisterWCFServiceProvider("TestStores"));

                // Registered afresh, since the first registration was removed; StartServices moves
                // it from Created to Started.
                manager.RegisterServiceProvider(new DataStoreServiceProvider("TestStores", ds));
                manager.StartServices();
                WCFServiceBase service = Assert.Single(manager.GetRegisteredWCFServices());
                Assert.Equal(ServiceState.Started, service.State);
                // The store name the client reports comes from the store row's DataStoreName.
                ILockableDataStore client = config.Client();
                Assert.Equal("RCDataStore", client.GetStoreName());
                client.StoreData(DataStoreScope.Global, "Item", "<a>1</a>");
                Assert.Equal("<a>1</a>", client.GetData(DataStoreScope.Global, "Item"));
                // The file is searched after turning the escaped angle brackets back into markup,
                // because the stored value is written as escaped text.
                Assert.Contains("<a>1</a>", File.ReadAllText(config.ScopeFile(DataStoreScope.Global)).Replace("&lt;", "<").Replace("&gt;", ">"));

                manager.StopServices();
                Assert.Equal(ServiceState.Stoped, service.State);
                // No one listens any more (Mono's net.tcp client reports the refused connection as a SocketException).
                Assert.NotNull(Record.Exception(() => config.Client().GetStoreName()));
            }
            finally
            {
                // Stopping again in finally leaves no listener behind if an assertion fails; on
                // success the services are already stopped, so the call runs twice.
                manager.StopServices();
            }
        }

        [Fact]
        public void TheXmlStoreKeepsItemsPerScopeWithLocksAndFaults()
        {
            // Only Global and Method are enabled; that is why UserLocal faults with DataStoreError
            // rather than DataItemNotFound.
            var info = new DataStoreInfo { Name = "S", Scope = DataStoreScope.Global | DataStoreScope.Method, Location = TestUtil.TempDir() };
            var store = new XmlDataStoreService(info);
            store.StoreData(DataStoreScope.Global, "A", "one");
            // Item names are matched without regard to case: stored as A, read back as a.
            Assert.Equal("one", store.GetData(DataStoreScope.Global, "a"));
            Assert.Throws<FaultException<DataItemNotFound>>(() => store.GetData(DataStoreScope.Method, "A"));
            Assert.Throws<FaultException<DataStoreError>>(() => store.GetData(DataStoreScope.UserLocal, "A"));

            // AcquireLock returns a cookie, and the item stays locked until that same cookie
            // releases it.
            int cookie = store.AcquireLock(DataStoreScope.Global, "A");
            Assert.Throws<FaultException<DataItemLockError>>(() => store.AcquireLock(DataStoreScope.Global, "A"));
            // While the item is locked, a store without a cookie or with a different one (cookie +
            // 1 here) is refused; only the matching cookie may write.
            Assert.Throws<FaultException<DataItemLockError>>(() => store.StoreData(DataStoreScope.Global, "A", "two"));
            Assert.Throws<FaultException<DataItemLockError>>(() => store.StoreData(DataStoreScope.Global, "A", "two", cookie + 1));
            store.StoreData(DataStoreScope.Global, "A", "three", cookie);
            // Release also needs the matching cookie, and once released the same cookie is
            // refused, so a lock can't be released twice.
            Assert.Throws<FaultException<DataItemLockError>>(() => store.ReleaseLock(DataStoreScope.Global, "A", cookie + 1));
            store.ReleaseLock(DataStoreScope.Global, "A", cookie);
            Assert.Throws<FaultException<DataItemLockError>>(() => store.ReleaseLock(DataStoreScope.Global, "A", cookie));

            // A new store on the same location reads the items back from its scope's file.
            Assert.Equal("three", new XmlDataStoreService(info).GetData(DataStoreScope.Global, "A"));
            // The file sits under the store location in a folder named after the scope, with the
            // scope name as its prefix.
            Assert.True(File.Exists(Path.Combine(info.Location, "Global", "GlobalXmlDataStore.xml")));
        }

        [Fact]
        public void AStoreFileWithAnItemItCannotReadLosesNoItemsOnTheNextStore()
        {
            var info = new DataStoreInfo { Name = "S", Scope = DataStoreScope.Global, Location = TestUtil.TempDir() };
            var store = new XmlDataStoreService(info);
            store.StoreData(DataStoreScope.Global, "A", "one");
            store.StoreData(DataStoreScope.Global, "B", "two");
            string file = Path.Combine(info.Location, "Global", "GlobalXmlDataStore.xml");
            // Removing the text A between its tags leaves one item the store can no longer read,
            // while B's entry stays intact.
            File.WriteAllText(file, File.ReadAllText(file).Replace(">A</", "></"));

            store = new XmlDataStoreService(info);
            // Once the file holds an unreadable item, every read faults with DataStoreError, even
            // for B.
            Assert.Throws<FaultException<DataStoreError>>(() => store.GetData(DataStoreScope.Global, "B"));
            // The next store may fail too, but it must not write the file back without B.
            Record.Exception(() => store.StoreData(DataStoreScope.Global, "C", "three"));
            Assert.Contains("two", File.ReadAllText(file));
        }

        [Fact]
        public void APathWithTwoPlaceholdersResolvesBoth()
        {
            // The resolver runs in a domain of its own, and its result comes back through the
            // domain's data slot because a callback returns nothing.
            AppDomain domain = new StoreConfig().Domain("paths");
            try
            {
                domain.DoCallBack(ResolveTwoPlaceholders);
                // Each {Temp} is expected to become the temp path, with leading and trailing
                // slashes trimmed, followed by a backslash; for example a temp path of /tmp/ gives
                // x\tmp\a\tmp\b.
                string temp = Path.GetTempPath().Trim('/', '\\');
                Assert.Equal("x\\" + temp + "\\a\\" + temp + "\\b", domain.GetData("path"));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        /// <summary>
        /// Static so the delegate given to DoCallBack has no target instance of the test class to
        /// carry into the other domain.
        /// </summary>
        static void ResolveTwoPlaceholders()
        {
            AppDomain.CurrentDomain.SetData("path", Agilent.Config.PathResolver.ResolvePath("Paths", "x\\{Temp}a\\{Temp}b"));
        }
    }
}
