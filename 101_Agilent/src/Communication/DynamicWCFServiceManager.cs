#pragma warning disable 1591

#region USING DIRECTIVES

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using Agilent.DataStore;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;

#endregion // USING DIRECTIVES

namespace Agilent.Communication
{
    /// <summary>
    /// WCF service manager class extends marshal by ref object to facilitate accessing this  manager
    /// object from different domain callers.
    /// </summary>
    [ComVisible(false), ClassInterface(ClassInterfaceType.None)]
    [Guid("853956D9-CCC2-40af-BB20-A1462DDB0281")]
    public sealed class DynamicWCFServiceManager : MarshalByRefObject, IDynamicWCFServiceManager, IWCFServiceManager
    {
        //
        // MEMBER VARIABLES 
        //

        #region MEMBER VARIABLES

        // Member variables here should be serializable in true to allow accessing 
        // this object from diffrent domain caller.

        // This will keep track of WCF services for a given WCF service provider
        private Dictionary<IWCFServiceProvider, List<WCFServiceBase>> _storeHandlers;

        // This is set to true after all new WCF services are started and it is set to false when they
        // are stopped.
        private bool _autoStart;
        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// Initializes an instance of the <see cref="DynamicWCFServiceManager" /> class.
        /// </summary>
        public DynamicWCFServiceManager()
        {
            TraceMe.TR_SET_MODULE(Constants.TraceKey);

            using (new TraceMethodLevel())
            {
            }
        }
        #endregion

        #region EVENTS IMPLEMENTATION

        /// <summary>
        /// The add and remove accessors are Synchronized, so subscription changes lock on this
        /// instance. Raising the events is not done under that lock.
        /// </summary>
        private EventHandler<WCFServiceManagerEventArgs> _added;
        private EventHandler<WCFServiceManagerEventArgs> _removed;

        public event EventHandler<WCFServiceManagerEventArgs> ServicesAdded
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _added += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _added -= value; }
        }

        public event EventHandler<WCFServiceManagerEventArgs> ServicesRemoved
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _removed += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _removed -= value; }
        }

        #endregion

        /// <summary>
        /// This routine registers a new WCF service provider at runtime.
        /// This method also returns the list of services applicable to a provider.
        /// </summary>
        /// <param name="wcfServiceProvider">A IWCFServiceProvider instance.</param>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="wcfServiceProvider" /> is null
        /// </exception>
        public void RegisterServiceProvider(IWCFServiceProvider wcfServiceProvider)
        {
            using (var Trc = new TraceMethodLevel())
            {
                try
                {
                    // throw if wcfServiceProvider is null
                    ThrowHelper.ThrowArgumentNullIfNull(wcfServiceProvider, "wcfServiceProvider", 
                                    resCommunication.DynamicWCFServiceManager_IWCFServiceProviderNull);

                    // A provider counts as a duplicate if its name matches a registered one,
                    // ignoring case, or if the same instance is already a key. Either case is
                    // reported as an ArgumentException.
                    bool alreadyRegistered = IsWCFServiceProviderRegistered(wcfServiceProvider.ServiceProviderName) || 
                                           GetCachedProviderMapping().ContainsKey(wcfServiceProvider);
                    if (alreadyRegistered)
                    {
                        Trc.Line("IWCFServiceProvider '{0}' is already registered.", 
                                                    wcfServiceProvider.ServiceProviderName);

                        ThrowHelper.ThrowArgumentExceptionIf(alreadyRegistered, "wcfServiceProvider", 
                            resCommunication.DynamicWCFServiceManager_ProviderAlreadyRegistered, 
                            wcfServiceProvider.ServiceProviderName);
                    }

                    IList<WCFServiceBase> services = wcfServiceProvider.GetWCFServices();
                    if ((services != null) && (services.Count > 0))
                    {
                        // Null services are removed before caching, the same as when the mapping
                        // is first built. A list of only nulls ends up as an empty entry, so the
                        // provider is still recorded as registered.
                        WCFServiceBase[] fewServices = services.Where(s => s != null).ToArray();
                        services = fewServices;
                        if(fewServices.Count() > 0)
                        {
                            var servicesList = new List<WCFServiceBase>(services);
                            // The provider is cached and ServicesAdded is raised before any
                            // auto-start. If a handler or a Start call throws, the provider stays
                            // registered, and the services not yet started remain unstarted.
                            GetCachedProviderMapping()[wcfServiceProvider] = servicesList;

                            // raise ServicesAdded event for the newly added service manager
                            try
                            {
                                OnServicesAdded(services);
                            }
                            catch (Exception)
                            {
                                throw;
                            }

                            // New services start here only after StartServices has run and
                            // StopServices has not run since. Otherwise they wait for the next
                            // StartServices call.
                            if (_autoStart == true) //start the newly added services
                            {
                                foreach (var svc in servicesList)
                                {
                                    try
                                    {
                                        svc.Start();
                                    }
                                    catch (WCFServiceProviderException)
                                    {
                                        Trc.Line("#ERROR: Failed to start WCF service : {0}, owned by service provider: {1}",
                                                                          svc.ServiceName, svc.ServiceProviderName);
                                        // The first service that fails to start aborts the loop.
                                        // Services after it in the list are left unstarted, while
                                        // the registration itself is kept.
                                        throw;
                                    }
                                    catch (Exception)
                                    {
                                        Trc.Line("#ERROR: Failed to start WCF service : {0}, owned by service provider: {1}",
                                                                           svc.ServiceName, svc.ServiceProviderName);
                                        throw;
                                    }
                                }
                            }
                        }
                        else
                        {
                        GetCachedProviderMapping()[wcfServiceProvider] = new List<WCFServiceBase>(0);
                        }
                    }
                    else
                    {
                    // A provider with no services is still stored with an empty list. This lets
                    // the duplicate-name check reject a second registration under the same name.
                    GetCachedProviderMapping()[wcfServiceProvider] = new List<WCFServiceBase>(0);
                    }
                }
                catch (StoreProviderException ex)
                {
                    Trc.Line("Exception: {0}", ex.Message);
                     throw;
                }
                catch (Exception ex)
                {
                    Trc.Line("Exception: {0}", ex.Message);
                    Trc.Line("#ERROR: Failed to register WCF service provider.");
                    throw;
                }
            }
        }

        /// <summary>
        /// This routine removes the provider and its WCF services.
        /// </summary>
        /// <param name="serviceProviderName">Name of the service provider to be unregistered.</param>
        /// <exception cref="ArgumentException">Thrown when <paramref name="serviceProviderName" /> is null or an empty 
        /// or <paramref name="serviceProviderName" /> does not represent a registered service provider.</exception>
        /// <returns>Returns true if the provider has been unregistered.&#160;Returns false otherwise.</returns>
        /// <exception cref="WCFServiceManagerException">Thrown when not all the WCF services could
        /// be stopped even if <see cref="IWCFServiceProvider.DisposeOnUnRegistration" /> is set to
        /// true.</exception>
        public bool UnRegisterWCFServiceProvider(string serviceProviderName)
        {
            using (var Trc = new TraceMethodLevel())
            {
                try
                {
                    // Throw if serviceProviderName is null or empty
                    ThrowHelper.ThrowArgumentExceptionIf(string.IsNullOrEmpty(serviceProviderName),
                        "serviceProviderName", resCommunication.DynamicWCFServiceManager_NullServiceProviderName);

                    Dictionary<IWCFServiceProvider, List<WCFServiceBase>> mapping = GetCachedProviderMapping();

                    // find the matching provider/services
                    KeyValuePair<IWCFServiceProvider, List<WCFServiceBase>> kvPair =
                        mapping.Where(kv => string.Equals(serviceProviderName, kv.Key.ServiceProviderName,
                            StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                    // KeyValuePair is a struct, so FirstOrDefault yields a default pair with a
                    // null Key when no name matches. A null Key therefore means "not registered".
                    bool doUnregister = (kvPair.Key != null);
                    if (doUnregister)
                    {
                        foreach (WCFServiceBase wcfService in kvPair.Value)
                        {
                            // first of all, stop service
                            if(wcfService.State == ServiceState.Started)
                            wcfService.Stop(TimeSpan.FromSeconds(30));

                            // if service is hosted in a different AD, unload that AD
                            AppDomain serviceAD = wcfService.ServiceAppDomain;
                            // Services that run in this same domain are only stopped. Unloading
                            // the current domain from inside itself would tear down the manager,
                            // so it is never attempted here.
                            if (serviceAD.Id != AppDomain.CurrentDomain.Id)
                            {
                                try
                                {
                                    // Several services of one provider may share a domain.
                                    // Unloading an already unloaded domain throws, and that is
                                    // caught below so unregistration can carry on.
                                    AppDomain.Unload(serviceAD);
                                }
                                catch (Exception ex)
                                {
                                    Trc.Line("#WARNING: Exception: {0}", ex.Message);
                                    Trc.Line("#WARNING: Unable to unload AppDomain created by store provider: {0}. "
                                        + "AppDomain: {1}", wcfService.ServiceProviderName, serviceAD.FriendlyName);
                                }
                            }
                        }

                        //Remove the service provider and its services from cache
                        _storeHandlers.Remove(kvPair.Key);

                        try
                        {
                            OnServicesRemoved(kvPair.Value);
                        }
                        catch (Exception ex)
                        {
                            Trc.Line("#ERROR: Registered eventhandler has internal exception. Unregistration "
                                + "of WCF service provider '{0}' is however succeded. {1}",
                                serviceProviderName, ex.Message);
                            // A throwing ServicesRemoved handler still propagates to the caller,
                            // even though the provider has already been removed. Callers must not
                            // treat the exception as a failed unregistration.
                            throw;
                        }
                    }
                    return doUnregister;
                }
                catch (StoreProviderException ex)
                {
                    Trc.Line("Exception: {0}", ex.Message);
                    throw;
                }
                catch (Exception ex)
                {
                    Trc.Line("Exception: {0}", ex.Message);
                    throw;
                }
            }
        }

        /// <summary>
        /// Indicates whether a service provider is registered.
        /// </summary>
        /// <param name="serviceProviderName">Name of the service provider to be checked for registration.</param>
        /// <returns>Returns true if the provider is registered. Returns false otherwise.</returns>
        /// <exception cref="ArgumentException">Thrown when <paramref name="serviceProviderName" /> is null or empty.
        /// </exception>
        public bool IsWCFServiceProviderRegistered(string serviceProviderName)
        {
            using (var Trc = new TraceMethodLevel())
            {
                try
                {
                    // Throw if serviceProviderName is null or empty
                    ThrowHelper.ThrowArgumentExceptionIf(string.IsNullOrEmpty(serviceProviderName),
                        "serviceProviderName", resCommunication.DynamicWCFServiceManager_NullServiceProviderName);

                    Dictionary<IWCFServiceProvider, List<WCFServiceBase>> mapping = GetCachedProviderMapping();
                    KeyValuePair<IWCFServiceProvider, List<WCFServiceBase>> kvPair =
                        mapping.Where(kv => string.Equals(serviceProviderName, kv.Key.ServiceProviderName,
                            StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                    return (kvPair.Key != null);
                }
                catch (Exception ex)
                {
                    Trc.Line("Exception: {0}", ex.Message);
                    throw;
                }
            }
        }

        /// <summary>
        /// This routine returns the wcf services for the WCFServiceManager.
        /// </summary>
        /// <returns>Returns list of services if services are enabled, NULL otherwise.</returns>        
        public IList<WCFServiceBase> GetRegisteredWCFServices()
        {
            using (var Trc = new TraceMethodLevel())
            {
                try
                {
                    var dataStores = GetCachedProviderMapping();
                    WCFServiceBase[] dsList = dataStores.SelectMany(m => m.Value, (m, store) => store).ToArray();
                    return dsList;
                }
                catch (Exception ex)
                {
                    Trc.Line("Exception: {0}", ex.Message);
                    throw;
                }
            }
        }

        /// <summary>
        /// This routine starts all the stores configured for the wcf services.
        /// After starting all the stores configured for services, the wcf services handler will be started.
        /// Each service handler handles the wcf services of a store provider.
        /// </summary>
        public void StartServices()
        {
            using (var Trc = new TraceMethodLevel())
            {
                try
                {
                    foreach (var mapping in GetCachedProviderMapping())
                    {
                        // This uses the cached list, which holds only non-null services, so
                        // only services that StopServices also sees are started.
                        var wcfServices = mapping.Value;
                        foreach (WCFServiceBase wcfService in wcfServices)
                        {
                            if (wcfService.State == ServiceState.Created)
                            {
                                // Only services not yet started (Created) are started. Services that were
                                // stopped earlier are not restarted by this loop.
                                wcfService.Start(TimeSpan.FromSeconds(180));
                            }
                        }
                    }

                    // _autoStart is set only when every start above succeeded. An exception leaves
                    // it unchanged, so providers registered later will not auto-start.
                    _autoStart = true;
                }
                catch (Exception ex)
                {
                    Trc.Line("Exception: {0}", ex.Message);
                    throw;
                }
            }
        }

        /// <summary>
        /// This routine stops the WCF Services.
        /// </summary>
        public void StopServices()
        {
            using (var Trc = new TraceMethodLevel())
            {
                try
                {
                    foreach (var mapping in GetCachedProviderMapping())
                    {
                        var wcfServices = mapping.Value;

                        foreach (WCFServiceBase wcfService in wcfServices)
                        {
                            if (wcfService.State == ServiceState.Started)
                            {
                                string serviceName = wcfService.ServiceName;
                                try
                                {
                                    // Each service gets a short 100 ms stop window. Timeouts and
                                    // other failures are logged and skipped so the remaining
                                    // services still get a stop request, and _autoStart is cleared
                                    // regardless.
                                    wcfService.Stop(TimeSpan.FromMilliseconds(100));
                                }
                                catch (TimeoutException tex)
                                {
                                    Trc.Line("Exception: {0}", tex.Message);
                                    Trc.Line("#WARNING: WCF service '{0}' has timed out when stopped.", serviceName);
                                }
                                catch(Exception ex)
                                {
                                    Trc.Line("Exception: {0}", ex.Message);
                                    Trc.Line("#WARNING: Failed to stop WCF service '{0}'.", serviceName);
                                }
                            }
                        }
                    }

                    _autoStart = false;
                }
                catch (Exception ex)
                {
                    Trc.Line("Exception: {0}", ex.Message);
                    throw;
                }
            }
        }

        /// <summary>
        /// Raise ServicesAdded event with the list of newly added WCF services
        /// </summary>
        /// <param name="services"></param>
        private void OnServicesAdded(IList<WCFServiceBase> services)
        {
            using (var Trc = new TraceMethodLevel(5))
            {
                try
                {
                    // The delegate is copied to a local first so that a handler removed on another
                    // thread between the null check and the call cannot cause a null invocation.
                    EventHandler<WCFServiceManagerEventArgs> handler = _added;
                    if (handler != null)
                    {
                        var e = new WCFServiceManagerEventArgs(services);
                        handler(this, e);
                    }
                }
                catch (Exception ex)
                {
                    Trc.Line("Exception: {0}", ex.Message);
                    throw;
                }
            }
        }

        /// <summary>
        /// Raise ServicesRemoved event with the list of removed WCF services
        /// </summary>
        /// <param name="services"></param>
        private void OnServicesRemoved(IList<WCFServiceBase> services)
        {
            using (var Trc = new TraceMethodLevel(5))
            {
                try
                {
                    EventHandler<WCFServiceManagerEventArgs> handler = _removed;
                    if (handler != null)
                    {
                        var e = new WCFServiceManagerEventArgs(services);
                        handler(this, e);
                    }
                }
                catch (Exception ex)
                {
                    Trc.Line("Exception: {0}", ex.Message);
                    throw;
                }
            }
        }

        /// <summary>
        /// This routine returns the list of store [data]providers by 
        /// calling Configuration API
        /// </summary>
        /// <returns>List of store providers.</returns>
        private List<IWCFServiceProvider> GetWCFServiceProviders()
        {
            using (var Trc = new TraceMethodLevel(5))
            {
                try
                {
                    var svcProviders = new List<IWCFServiceProvider>(2);

                    // No data store section 
                    DSWCFServiceProviders dsProviderDetails = WCFServiceSectionHandler.GetServiceProvidersFromConfig();

                    // A configuration without a provider section means no providers, not an error.
                    if (dsProviderDetails == null)
                        return svcProviders; // Could happen

                    foreach (var wcfProvider in dsProviderDetails.WCFServiceProviderInfo)
                    {
                        IWCFServiceProvider svcProvider = CreateWCFServiceProvider(wcfProvider);
                        svcProviders.Add(svcProvider);
                    }

                    // The list starts with capacity 2 and is trimmed to its final count once
                    // filled.
                    svcProviders.TrimExcess();
                    return svcProviders;
                }
                catch (Exception ex)
                {
                    Trc.Line("Exception: {0}", ex.Message);
                    throw;
                }
            }
        }

        /// <summary>
        /// This routine is called when ever store providers are created.  
        /// This routine will create the store handlers for each store provider and 
        /// adds them to a collection.
        /// </summary>
        /// <returns>Returns the collection of store handlers.</returns>
        private Dictionary<IWCFServiceProvider, List<WCFServiceBase>> GetCachedProviderMapping()
        {
            using (var Trc = new TraceMethodLevel(5))
            {
                try
                {
                    // The mapping is built once on first use and cached. Later changes to the
                    // configuration are not read again; providers after that come only through
                    // RegisterServiceProvider and UnRegisterWCFServiceProvider.
                    if (_storeHandlers != null)
                        return _storeHandlers;

                    _storeHandlers = new Dictionary<IWCFServiceProvider, List<WCFServiceBase>>();
                    var providers = GetWCFServiceProviders();
                    foreach (var provider in providers)
                    {
                        var wcfServices = provider.GetWCFServices();
                        if (wcfServices != null)
                        {
                            // Null entries in a provider's service list are dropped, so every list
                            // in the mapping holds only non-null services. A provider that returns
                            // null still gets an empty list, so the mapping never holds a null
                            // value.
                            _storeHandlers[provider] = new List<WCFServiceBase>(wcfServices.Where(s => s != null));
                        }
                        else
                        {
                            _storeHandlers[provider] = new List<WCFServiceBase>(0);
                        }
                    }

                    return _storeHandlers;
                }
                catch (WCFServiceProviderException ex)
                {
                    Trc.Line("Exception: {0}", ex.Message);
                    // A provider failure while building the cache is rethrown as
                    // WCFServiceManagerException. The partly filled dictionary is dropped, so a
                    // later call builds it again.
                    _storeHandlers = null;
                    ThrowHelper.ThrowException<WCFServiceManagerException>(ex, ex.Message);
                    throw;
                }
                catch (Exception ex)
                {
                    Trc.Line("Exception: {0}", ex.Message);
                    _storeHandlers = null;
                    throw;
                }
            }
        }

        /// <summary>
        /// Creates the instance of WCF service provider.
        /// </summary>
        /// <param name="rowProvider"></param>
        /// <returns></returns>
        private static IWCFServiceProvider CreateWCFServiceProvider(DSWCFServiceProviders.WCFServiceProviderInfoRow rowProvider)
        {
            using (var Trc = new TraceMethodLevel())
            {
                IWCFServiceProvider serviceProvider = null;
               
                try
                {
                    // Load the assembly
                    Assembly assembly = null;
                    try
                    {
                        assembly = Assembly.Load(rowProvider.AssemblyName);
                    }
                    catch (Exception ex)
                    {
                        Trc.Line("Exception: {0}", ex.Message);
                        Trc.Line("#ERROR: Failed to create IWCFServiceProvider '{0}'. Unable to load "
                            + "the assembly '{1}'.", rowProvider.ServiceProviderName,
                            rowProvider.AssemblyName);
                        ThrowHelper.ThrowException<WCFServiceManagerException>(ex, 
                            resCommunication.DynamicWCFServiceManager_AsseblyLoadFailed, 
                            rowProvider.ServiceProviderName, rowProvider.AssemblyName, ex.Message);
                    }

                    // The last two arguments are throwOnError false and ignoreCase false. A class
                    // name that is not found, or differs only in case, yields null and is reported
                    // below instead of throwing here.
                    Type providerType = assembly.GetType(rowProvider.ClassName, false, false);

                    if (providerType == null)
                    {
                        Trc.Line("#ERROR: Failed to create IWCFServiceProvider '{0}'. Type '{1}' not "
                            + "found in the assembly '{2}'.", rowProvider.ServiceProviderName, 
                            rowProvider.ClassName, rowProvider.AssemblyName);
                        ThrowHelper.ThrowException<WCFServiceManagerException>(
                            resCommunication.DynamicWCFServiceManager_IWCFProviderClassNotFound, 
                            rowProvider.ServiceProviderName, rowProvider.ClassName, 
                            rowProvider.AssemblyName, String.Empty);
                    }

                    // The contructors should be in the order preferred for invoking the concstructor
                    var paramTypes = new List<Type[]> { 
                        new []{typeof(System.String), typeof(DSWCFServiceProviders)}, 
                        new[]{typeof(System.String)}, 
                        new Type[]{} 
                    };

                    // Create a dynamic data set with a the current provider to avoid
                    // the other provider initialization
                    var datasetParam = (DSWCFServiceProviders)rowProvider.Table.DataSet.Clone();
                    // The clone copies only the schema, so the data set handed to the provider
                    // holds exactly one row, its own. Copying ItemArray needs the cloned table to
                    // keep the same column order as the source table, which Clone gives.
                    var dataRowProvider = datasetParam.WCFServiceProviderInfo.NewWCFServiceProviderInfoRow();
                    dataRowProvider.ItemArray = rowProvider.ItemArray;
                    datasetParam.WCFServiceProviderInfo.AddWCFServiceProviderInfoRow(dataRowProvider);

                    // Keep the parameters in sync with constructors
                    var ctorParams = new List<object[]> {
                        new object[]{rowProvider.ServiceProviderName, datasetParam}, 
                        new object[]{rowProvider.ServiceProviderName}, 
                        new object[]{}
                    };


                    // instIndex pairs each constructor signature in paramTypes with the argument
                    // array at the same position in ctorParams, so both lists must keep the same
                    // order and length. The first signature the type declares wins. A type with a
                    // (string, DSWCFServiceProviders) constructor gets that one even if it also
                    // has a default constructor.
                    int instIndex = -1;
                    object instance = null;
                    foreach (Type[] paramType in paramTypes)
                    {
                        instIndex++;

                        // Let us get the contructor
                        ConstructorInfo ctorInfo = providerType.GetConstructor(BindingFlags.Instance | 
                            BindingFlags.Public | BindingFlags.NonPublic, null, paramType, null);
                        
                        // A missing signature is not an error; the loop moves on to the next, less
                        // specific one. Only when none of the three exists does instance stay null
                        // and reach the no-matching-constructor error below.
                        if (ctorInfo == null)
                            continue;
                        
                        try
                        {
                            instance = Activator.CreateInstance(providerType, BindingFlags.Instance | 
                                BindingFlags.Public | BindingFlags.NonPublic, null, ctorParams[instIndex], null);
                            break;
                        }
                        catch (Exception ex)
                        {
                            Trc.Line("Exception: {0}", ex.Message);
                            Trc.Line("#ERROR: Failed to create IWCFServiceProvider '{0}'. Unable to instanciate "
                                + "the type '{1}' from assembly '{2}'.", rowProvider.ServiceProviderName, 
                                rowProvider.ClassName, rowProvider.AssemblyName);
                            // A constructor that exists but throws stops the search here instead
                            // of falling back to a simpler constructor. The failure surfaces as a
                            // WCFServiceManagerException carrying the original exception.
                            ThrowHelper.ThrowException<WCFServiceManagerException>(ex, 
                                resCommunication.DynamicWCFServiceManager_IWCFProviderCreationFailed, 
                                rowProvider.ServiceProviderName,
                                rowProvider.ClassName, rowProvider.AssemblyName, ex.Message);
                        }
                    }

                    if(instance == null)
                    {
                        Trc.Line("#ERROR: Failed to create IWCFServiceProvider '{0}'. Unable to instanciate "
                                + "the type '{1}' from assembly '{2}'. No matching constructor found to instantiate "
                                + "type. Type should at least have default constructor or accept string argument "
                                + "as DataProviderName for instantiation.", rowProvider.ServiceProviderName, 
                                rowProvider.ClassName, rowProvider.AssemblyName);
                        ThrowHelper.ThrowException<WCFServiceManagerException>(
                            resCommunication.DynamicWCFServiceManager_IWCFProviderNoMatchingConstructor, 
                            rowProvider.ServiceProviderName, rowProvider.ClassName, 
                            rowProvider.AssemblyName);
                    }

                    // A type that was built but does not implement IWCFServiceProvider is rejected
                    // after construction. Its constructor has therefore already run by the time
                    // this error is raised.
                    serviceProvider = instance as IWCFServiceProvider;
                    if (serviceProvider == null)
                    {
                        Trc.Line("#ERROR: Failed to create IWCFServiceProvider '{0}'. Type '{1}' from "
                            + "assembly '{2}' does not implement IWCFServiceProvider interface.", 
                            rowProvider.ServiceProviderName, rowProvider.ClassName, 
                            rowProvider.AssemblyName);
                        ThrowHelper.ThrowException<WCFServiceManagerException>(resCommunication.DynamicWCFServiceManager_IWCFProviderInvalid, 
                            rowProvider.ServiceProviderName, rowProvider.ClassName, 
                            rowProvider.AssemblyName);
                    }

                    return serviceProvider;
                }
                catch (Exception ex)
                {
                    Trc.Line("Exception: {0}", ex.Message);
                    throw;
                }
            }
        }
    }
}
#pragma warning restore 1591
