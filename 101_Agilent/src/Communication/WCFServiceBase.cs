using System;
using System.ServiceModel;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.DataStore;

namespace Agilent.Communication
{
    /// <summary>
    /// Base class to encapsulate the WCF service host. 
    /// </summary>
    public abstract class WCFServiceBase : MarshalByRefObject, IDisposable
    {
        //WCF ServiceHost to expose WCFService
        private ServiceHost _host;

        //The remoting service provider name
        private string _serviceProviderName;

        //The remoting service name
        private string _serviceName;
        
        /// <summary>
        /// Gets the WCF service host that is used to expose remote objects 
        /// to client application 
        /// </summary>
        /// <returns>The valid WCF ServiceHost instance</returns>
        protected abstract ServiceHost GetServiceHost();

        /// <summary>
        /// Event that is raised when service is started successfully
        /// </summary>
        public event EventHandler<EventArgs> Started;

        /// <summary>
        /// Event that is raised when service is stopped successfully 
        /// </summary>
        public event EventHandler<EventArgs> Stoped;

        /// <summary>
        /// Event that is raised when service is faulted
        /// </summary>
        public event EventHandler<EventArgs> Faulted;
        
        #region Constructors

        /// <summary>
        /// Default constructor is made private to avoid invalid instances
        /// </summary>
        private WCFServiceBase()
        {
            // Every public constructor chains to this one, so the trace module is set before any
            // other trace call on the instance.
            TraceMe.TR_SET_MODULE(Constants.TraceKey);
            TraceMe.Entry(TRACE_LEVEL.TR_INFO, "WCFServiceBase..ctor");
            TraceMe.Exit(TRACE_LEVEL.TR_INFO, "WCFServiceBase..ctor");
        }

        /// <summary>
        /// Instatinates a WCF service base class instance using the specified service provider name and service name
        /// </summary>
        /// <param name="serviceProviderName">The service provider name to be used as base address while exposing the service</param>
        /// <param name="serviceName">The service name to be exposed to client application</param>
        protected WCFServiceBase(string serviceProviderName, string serviceName)
            : this () 
        {
            TraceMe.Entry(TRACE_LEVEL.TR_INFO, "WCFServiceBase..ctor(1 args)");
            try
            {
                // Both names are checked before either is stored, so an instance never holds a
                // half-set pair; null and empty fail alike.
                ThrowHelper.ThrowArgumentExceptionIf(string.IsNullOrEmpty(serviceProviderName), "serviceProviderName", resCommunication.WCFServiceBase_ServiceProviderNameNullOrEmpty);
                ThrowHelper.ThrowArgumentExceptionIf(string.IsNullOrEmpty(serviceName), "serviceName", resCommunication.WCFServiceBase_ServiceNameNullOrEmpty);

                _serviceProviderName = serviceProviderName;
                _serviceName = serviceName;
            }
            catch (Exception ex)
            {
                // The argument failure is traced and rethrown unchanged, so callers still see the
                // argument exception and not a service exception.
                TraceMe.TracePrint(TRACE_LEVEL.TR_INFO, "WCFServiceBase..ctor(1 args)", "Exception: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TRACE_LEVEL.TR_INFO, "WCFServiceBase..ctor(1 args)");
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the remoting service provider name for the current service
        /// </summary>
        public string ServiceProviderName
        {
            get { return _serviceProviderName; }
        }

        /// <summary>
        /// Gets the remoting service name for the current service
        /// </summary>
        public string ServiceName
        {
            get { return _serviceName; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Starts the service based on the default timeout value. This method exposes the service and places it in 
        /// Ready for use state.
        /// </summary>
        /// <exception cref="WCFServiceException">Thrown if failed to start service properly</exception>
        public void Start()
        {
            TraceMe.Entry(TRACE_LEVEL.TR_VERBOSE, "WCFServiceBase.Start(0 args)");
            try
            {
                // A host that has been closed or faulted cannot be opened again, so it is dropped
                // here and GetHost asks the derived class for a fresh one.
                BeforeStartDiscardHostIfStopped();

                // Open goes through GetHost, so the host is created lazily on the first Start and
                // reused by later calls while it is still usable.
                GetHost().Open();
            }
            catch (WCFServiceException ex)
            {
                TraceMe.TracePrint(TRACE_LEVEL.TR_INFO, "WCFServiceBase.Start(1 args)", "Exception: " + ex.Message);
                TraceMe.TracePrint(TRACE_LEVEL.TR_INFO, "WCFServiceBase.Start(1 args)", "#ERROR: Failed to start WCF service without using timeout value.");
                throw;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TRACE_LEVEL.TR_INFO, "WCFServiceBase.Start(0 args)", ex.Message);
                // Any other failure is wrapped as a service exception; the bare throw after it
                // only runs if the helper returns without throwing.
                ThrowHelper.ThrowServiceException(ex, ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TRACE_LEVEL.TR_VERBOSE, "WCFServiceBase.Start(0 args)");

            }
        }

        /// <summary>
        /// Starts the service based on the specified timeout value. This method exposes the service and places it in 
        /// Ready for use state.
        /// </summary>
        /// <param name="timeout">Timeout value required while exposing the service</param>
        /// <exception cref="WCFServiceException">Thrown if failed to start service properly</exception>
        public void Start(TimeSpan timeout)
        {
            TraceMe.Entry(TRACE_LEVEL.TR_VERBOSE, "WCFServiceBase.Start(1 args)");
            try
            {
                BeforeStartDiscardHostIfStopped();

                GetHost().Open(timeout);
            }
            catch (WCFServiceException ex)
            {
                TraceMe.TracePrint(TRACE_LEVEL.TR_INFO, "WCFServiceBase.Start(1 args)", "Exception: " + ex.Message);
                TraceMe.TracePrint(TRACE_LEVEL.TR_INFO, "WCFServiceBase.Start(1 args)", "#ERROR: Failed to start WCF service using timeout value.");
                throw;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TRACE_LEVEL.TR_INFO, "WCFServiceBase.Start(1 args)", ex.Message);
                ThrowHelper.ThrowServiceException(ex, ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TRACE_LEVEL.TR_VERBOSE, "WCFServiceBase.Start(1 args)");

            }
        }

        /// <summary>
        /// Stops the Service based on the default timeout value. This method hides the service and service is 
        /// no longer available to users for invoking methods exposed on this service.
        /// </summary>
        /// <exception cref="WCFServiceException">Thrown if failed to stop service properly</exception>
        public void Stop()
        {
            TraceMe.Entry(TRACE_LEVEL.TR_VERBOSE, "WCFServiceBase.Stop(0 args)");
            try
            {
                // Stop never discards the host, so a later Start relies on
                // BeforeStartDiscardHostIfStopped to replace the closed instance.
                GetHost().Close();
            }
            catch (WCFServiceException ex)
            {
                TraceMe.TracePrint(TRACE_LEVEL.TR_INFO, "WCFServiceBase.Stop(0 args)", "Exception: " + ex.Message);
                TraceMe.TracePrint(TRACE_LEVEL.TR_INFO, "WCFServiceBase.Stop(0 args)", "#ERROR: Failed to stop WCF service without timeout value.");
                throw;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TRACE_LEVEL.TR_INFO, "WCFServiceBase.Stop(0 args)", ex.Message);
                ThrowHelper.ThrowServiceException(ex, ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TRACE_LEVEL.TR_VERBOSE, "WCFServiceBase.Stop(0 args)");
            }
        }

        /// <summary>
        /// Stops the Service based on the specified timeout value. This method hides the service and service is 
        /// no longer available to users for invoking methods exposed on this service.
        /// </summary>
        /// <exception cref="WCFServiceException">Thrown if failed to stop service properly</exception>
        /// <param name="timeout">Timeout value required while hiding the service</param>
        public void Stop(TimeSpan timeout)
        {
            TraceMe.Entry(TRACE_LEVEL.TR_VERBOSE, "WCFServiceBase.Stop(1 args)");
            try
            {
                GetHost().Close(timeout);
            }
            catch (WCFServiceException ex)
            {
                TraceMe.TracePrint(TRACE_LEVEL.TR_INFO, "WCFServiceBase.Stop(1 args)", "Exception: " + ex.Message);
                TraceMe.TracePrint(TRACE_LEVEL.TR_INFO, "WCFServiceBase.Stop(1 args)", "#ERROR: Failed to stop WCF service using timeout value.");
                throw;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                TraceMe.TracePrint(TRACE_LEVEL.TR_INFO, "WCFServiceBase.Stop(1 args)", "Exception: " + ex.Message);
                TraceMe.TracePrint(TRACE_LEVEL.TR_INFO, "WCFServiceBase.Stop(1 args)", "#WARNING: Failed to stop WCF service because service is in failted state.");
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TRACE_LEVEL.TR_INFO, "WCFServiceBase.Stop(1 args)", ex.Message);
                ThrowHelper.ThrowServiceException(ex, ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TRACE_LEVEL.TR_VERBOSE, "WCFServiceBase.Stop(1 args)");
            }
        }

        /// <summary>
        /// Gets the service state whether service is opened successfully or faulted.
        /// </summary>
        /// <exception cref="WCFServiceException">Thrown if failed to get the service state</exception>
        public ServiceState State
        {
            get
            {
                TraceMe.Entry(TRACE_LEVEL.TR_VERBOSE, "WCFServiceBase.State");
                try
                {
                    // With no host yet, Created is reported without calling GetHost, so reading
                    // State never makes the derived class build a host.
                    if (_host == null) { return ServiceState.Created; }

                    // The cast relies on ServiceState sharing its numeric values with
                    // CommunicationState.
                    return (ServiceState)GetHost().State;
                }
                catch (WCFServiceException ex)
                {
                    TraceMe.TracePrint(TRACE_LEVEL.TR_INFO, "WCFServiceBase.State", "Exception: " + ex.Message);
                    TraceMe.TracePrint(TRACE_LEVEL.TR_INFO, "WCFServiceBase.State", "#ERROR: Failed to get WCF service state.");
                    throw;
                }
                catch (Exception ex)
                {
                    TraceMe.TracePrint(TRACE_LEVEL.TR_INFO, "WCFServiceBase.State", ex.Message);
                    TraceMe.TracePrint(TRACE_LEVEL.TR_INFO, "WCFServiceBase.State", "#ERROR: Failed to get DataStoreService state.");
                    ThrowHelper.ThrowServiceException(ex, ex.Message);
                    throw;
                }
                finally
                {
                    TraceMe.Exit(TRACE_LEVEL.TR_VERBOSE, "WCFServiceBase.State");
                }
            }
        }

        /// <summary>
        /// Gets the service AppDomain whether from the service process or client process depending upon the call where it is invoked
        /// </summary>
        internal AppDomain ServiceAppDomain
        {
            get
            {
                TraceMe.Entry(TRACE_LEVEL.TR_VERBOSE, "WCFServiceBase.ServiceAppDomain");
                TraceMe.Exit(TRACE_LEVEL.TR_VERBOSE, "WCFServiceBase.ServiceAppDomain");
                // The current domain is returned where the getter runs, so a call made through a
                // cross-domain proxy reports the domain that owns this object.
                return AppDomain.CurrentDomain;
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Disposes the acquired resources. This method has not been ovveriden to dispose the un-acquired resources
        /// </summary>
        void IDisposable.Dispose()
        {
            TraceMe.Entry(TRACE_LEVEL.TR_VERBOSE, "WCFServiceBase.Dispose");

            try
            {
                Dispose(true);
                // Finalization is suppressed only after Dispose(true) completes; if it throws, the
                // exception is traced and rethrown with the finalizer left registered.
                GC.SuppressFinalize(this);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TRACE_LEVEL.TR_INFO, "WCFServiceBase.Dispose", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TRACE_LEVEL.TR_VERBOSE, "WCFServiceBase.Dispose");
            }
        }

        /// <summary>
        /// Disposes the acquired resources and clean up the un-acquired resources depending upon the argument value. This method is
        /// overriden by child class to dispose its own resources
        /// </summary>
        /// <param name="disposing">whether to clean un-acquired resources or not</param>
        protected virtual void Dispose(bool disposing)
        {
            TraceMe.Entry(TRACE_LEVEL.TR_VERBOSE, "WCFServiceBase.Dispose(1 args)");

            try
            {
                // Only an opened host is closed; a created, closing, closed or faulted host is
                // left as it is.
                if (_host != null && _host.State == CommunicationState.Opened)
                {
                    try
                    {
                        // Faults and timeouts while closing are swallowed so disposal can finish;
                        // any other exception is traced and rethrown.
                        _host.Close();
                    }
                    catch (CommunicationObjectFaultedException)
                    {
                        //communication object is already faulted. So no need to close it
                    }
                    catch (TimeoutException)
                    {
                        //a timeout while closing is ignored
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TRACE_LEVEL.TR_INFO, "WCFServiceBase.Dispose(1 args)", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TRACE_LEVEL.TR_VERBOSE, "WCFServiceBase.Dispose(1 args)");
            }
        }

        #endregion

        #region MarshalByRefObject Methods

        /// <summary>
        /// Obtains a lifetime service object to control the lifetime policy for this instance
        /// </summary>
        /// <returns>the null value to enable this object to exist across multiple appdomain wokrflows until it is garbage collected</returns>
        public override object InitializeLifetimeService()
        {
            // Returning null gives this object an unlimited remoting lease, so its proxy stays
            // valid until the owning domain releases it.
            return null;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Checks if service host state is closed or faulted and cleans up WCF host to reinitialize on demand service call
        /// </summary>
        private void BeforeStartDiscardHostIfStopped()
        {
            // GetHost creates a host if none exists, so the null check below only matters if a
            // derived GetServiceHost could return null.
            ServiceHost host = GetHost();

            // if the same ServiceHost Open is called twice in an AppDomain, NotSupportedException
            // is thrown if _host is the same instance of ServiceHost 
            if (host != null)
            {
                // Opened, opening and created hosts are kept; only a closed or faulted one is
                // cleared.
                if ((host.State == CommunicationState.Closed) || (host.State == CommunicationState.Faulted))
                {
                    _host = null;
                }
            }
        }

        /// <summary>
        /// Gets the specified ServiceHost if ServiceHost is already assigned or assigns and gets a new ServiceHost
        /// </summary>
        /// <returns>The specified WCF ServiceHost</returns>        
        private ServiceHost GetHost()
        {
            TraceMe.Entry(TRACE_LEVEL.TR_VERBOSE, "WCFServiceBase.GetHost");
            try
            {
                // One host is cached per instance; GetServiceHost is called again only after _host
                // has been cleared.
                if (_host != null)
                {
                    return _host;
                }

                // The result is stored before the null check, so a null host leaves _host null and
                // the next call asks the derived class again.
                _host = GetServiceHost();

                if (_host == null)
                {
                    // A null host from the derived class is turned into a service exception
                    // instead of a NullReferenceException at Open or Close.
                    ThrowHelper.ThrowServiceException("StoreHost instance returned by GetServiceHost call should not be null.");
                }

                // The host's state changes reach this service's Started, Stoped and Faulted events.
                _host.Opened += _host_Opened;
                _host.Closed += _host_Closed;
                _host.Faulted += _host_Faulted;

                return _host;
            }
            catch (WCFServiceException ex)
            {
                TraceMe.TracePrint(TRACE_LEVEL.TR_INFO, "WCFServiceBase.GetHost", ex.Message);
                throw;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TRACE_LEVEL.TR_INFO, "WCFServiceBase.GetHost", ex.Message);
                ThrowHelper.ThrowServiceException(ex, ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TRACE_LEVEL.TR_VERBOSE, "WCFServiceBase.GetHost");
            }

        }

        /// <summary>
        /// Handles the faulted event of WCF ServiceHost and raises Faulted event
        /// </summary>
        /// <param name="sender">The sender of this event which is expected to be the ServiceHost instance</param>
        /// <param name="e">The event args that is expected to be EventArgs instance</param>
        private void _host_Faulted(object sender, EventArgs e)
        {
            TraceMe.Entry(TRACE_LEVEL.TR_VERBOSE, "WCFServiceBase._host_Faulted");
            try
            {
                //raise faulted event to client that service has entered faulted state
                EventHandler<EventArgs> handler = Faulted;

                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TRACE_LEVEL.TR_INFO, "WCFServiceBase._host_Faulted", ex.Message);
                // An exception thrown by a subscriber is traced and rethrown to the code that
                // raised the host event.
                throw;
            }
            finally
            {
                TraceMe.Exit(TRACE_LEVEL.TR_VERBOSE, "WCFServiceBase._host_Faulted");

            }
        }

        /// <summary>
        /// Handles the opened event of WCF ServiceHost and raises Started event
        /// </summary>
        /// <param name="sender">The sender of this event which is expected to be the ServiceHost instance</param>
        /// <param name="e">The event args that is expected to be EventArgs instance</param>
        private void _host_Opened(object sender, EventArgs e)
        {
            TraceMe.Entry(TRACE_LEVEL.TR_VERBOSE, "WCFServiceBase._host_Opened");
            try
            {
                //raise stared event to client that service has ben started successfully
                EventHandler<EventArgs> handler = Started;

                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TRACE_LEVEL.TR_INFO, "WCFServiceBase._host_Opened", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TRACE_LEVEL.TR_VERBOSE, "WCFServiceBase._host_Opened");

            }
        }

        /// <summary>
        /// Handles the closed event of WCF ServiceHost and raises Stoped event
        /// </summary>
        /// <param name="sender">The sender of this event which is expected to be the ServiceHost instance</param>
        /// <param name="e">The event args that is expected to be EventArgs instance</param>
        private void _host_Closed(object sender, EventArgs e)
        {
            TraceMe.Entry(TRACE_LEVEL.TR_VERBOSE, "WCFServiceBase._host_Closed");

            try
            {
                //raise stop event to client that service has stoped successfully
                EventHandler<EventArgs> handler = Stoped;

                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TRACE_LEVEL.TR_INFO, "WCFServiceBase._host_Closed", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TRACE_LEVEL.TR_VERBOSE, "WCFServiceBase._host_Closed");

            }
        }
        #endregion
    }
}
