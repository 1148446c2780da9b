using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using Agilent.DataStore;

namespace Tests.P101
{
    /// <summary>
    /// Configuration of a data store served on this machine, written to a temp folder: the store's endpoint on a free
    /// port, the client endpoint RCDataStore (part 034) to it, the path resolver of its location (the temp folder, as
    /// {Temp}name) and, for a host program, the service provider sections that part 065's App.config ships.
    /// </summary>
    public sealed class StoreConfig
    {
        public readonly int Port;
        public readonly string StoreDir = TestUtil.TempDir();
        public readonly string File;

        public StoreConfig(string file = null, bool providers = false, int port = 0)
        {
            Port = port != 0 ? port : FreePort();
            File = file ?? Path.Combine(TestUtil.TempDir(), "app.config");
            string binding = "<bindings><netTcpBinding><binding name='local'><security mode='None'/></binding></netTcpBinding></bindings>";
            System.IO.File.WriteAllText(File,
                "<configuration><configSections>" +
                "<section name='WCFServiceProviders' type='Agilent.Communication.WCFServiceSectionHandler, Agilent.DataStore'/>" +
                "<section name='DataStoreProviders' type='Agilent.DataStore.DataStoreProvidersSection, Agilent.DataStore'/>" +
                "<section name='PathResolvers' type='Agilent.Config.PathResolver, Agilent.DataStore'/></configSections>" +
                (providers ? "<WCFServiceProviders><WCFServiceProviderInfo><ServiceProviderName>DataStoreServiceProvider</ServiceProviderName>" +
                    "<AssemblyName>Agilent.DataStore</AssemblyName><ClassName>Agilent.DataStore.DataStoreServiceProvider</ClassName></WCFServiceProviderInfo></WCFServiceProviders>" +
                    "<DataStoreProviders><DataStoreProviderInfo><DataStoreProviderName>DataStoreServiceProvider</DataStoreProviderName>" +
                    "<DefaultStoreLocation>" + Location + "</DefaultStoreLocation><DefaultPathResolverName>Paths</DefaultPathResolverName></DataStoreProviderInfo>" +
                    "<DataStoreInfo><DataStoreName>RCDataStore</DataStoreName><DataStoreProviderName>DataStoreServiceProvider</DataStoreProviderName>" +
                    "<AssemblyName>Agilent.DataStore</AssemblyName><ClassName>Agilent.DataStore.Xml.XmlDataStoreService</ClassName>" +
                    "<DataStoreScope>Global|Method</DataStoreScope></DataStoreInfo></DataStoreProviders>" : "") +
                "<PathResolvers><PathResolver><PathResolverName>Paths</PathResolverName><PathKey><PathKeyName>Temp</PathKeyName>" +
                "<AssemblyName>mscorlib</AssemblyName><ClassName>System.IO.Path</ClassName><MethodName>GetTempPath</MethodName></PathKey></PathResolver></PathResolvers>" +
                "<system.serviceModel><services><service name='Agilent.DataStore.Xml.XmlDataStoreService' behaviorConfiguration='store'>" +
                "<endpoint address='" + Address + "' binding='netTcpBinding' bindingConfiguration='local' contract='Agilent.DataStore.ILockableDataStore'/></service></services>" +
                "<client><endpoint name='RCDataStore' address='" + Address + "' binding='netTcpBinding' bindingConfiguration='local' contract='Agilent.DataStore.ILockableDataStore'/></client>" +
                "<behaviors><serviceBehaviors><behavior name='store'/></serviceBehaviors></behaviors>" + binding + "</system.serviceModel></configuration>");
        }

        public string Address { get { return "net.tcp://127.0.0.1:" + Port + "/RCDataStore"; } }

        /// <summary>The store's location as the configuration names it, through the path resolver "Paths".</summary>
        public string Location { get { return "{Temp}" + Path.GetFileName(StoreDir); } }

        /// <summary>The XML file of a scope's items.</summary>
        public string ScopeFile(DataStoreScope scope) { return Path.Combine(StoreDir, scope.ToString(), scope + "XmlDataStore.xml"); }

        /// <summary>A client of the store made here, as any WCF caller makes one.</summary>
        public ILockableDataStore Client()
        {
            return new ChannelFactory<ILockableDataStore>(new NetTcpBinding(SecurityMode.None), Address).CreateChannel();
        }

        /// <summary>Asks the store its name until it answers (a started host may take a moment to open).</summary>
        public string WaitForStore(int seconds = 30)
        {
            for (DateTime end = DateTime.Now.AddSeconds(seconds); ; System.Threading.Thread.Sleep(250))
            {
                try { return Client().GetStoreName(); }
                catch (Exception) { if (DateTime.Now > end) throw; }
            }
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>An application domain reading this configuration, based where the given folder is.</summary>
        public AppDomain Domain(string name, string appBase = null)
        {
            return AppDomain.CreateDomain(name, null, new AppDomainSetup { ApplicationBase = appBase ?? AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = File });
        }
    }
}
