/*------------------------------------------------------------------------------
* This file contains class for WCF service framework.
*------------------------------------------------------------------------------*/ 
namespace Agilent.Communication
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
  
    /// <summary>
    /// This interface defines a service provider interface to could be used by a WCF servie framework.
    /// </summary>
    [ComVisible(false)]
    public interface IWCFServiceProvider
    {
        /// <summary>
        /// Gets the name of service provider.
        /// </summary>
        string ServiceProviderName { get; }

        /// <summary>
        /// Gets the WCF services.
        /// </summary>
        /// <returns>
        /// The list of WCF services.
        /// </returns>
        IList<WCFServiceBase> GetWCFServices();
    }
   
    /// <summary>
    /// This interface defines a WCF services manager interface for a WCF service framework.
    /// </summary>
    [ComVisible(false)]
    public interface IWCFServiceManager
    {
        /// <summary>
        /// Returns array of registered WCF services.
        /// </summary>
        /// <returns>
        /// Array of <see cref="WCFServiceBase"/>.
        /// </returns>
        IList<WCFServiceBase> GetRegisteredWCFServices();

        /// <summary>
        /// Starts all the registered WCF services.
        /// </summary>
        void StartServices();

        /// <summary>
        /// Stops all the registered WCF services.
        /// </summary>
        void StopServices();
    }

    /// <summary>
    /// This interface defines a WCF services manager interface used in a WCF service framework
    /// in which the service providers can be added or removed at runtime.
    /// </summary>
    public interface IDynamicWCFServiceManager : IWCFServiceManager
    {
        /// <summary>
        /// Raised when new services are added.
        /// </summary>
        event EventHandler<WCFServiceManagerEventArgs> ServicesAdded;
      
        /// <summary>
        /// Raised when services are removed.
        /// </summary>
        event EventHandler<WCFServiceManagerEventArgs> ServicesRemoved;

        /// <summary>
        /// Registers a service provider with the services manager.
        /// </summary>
        /// <param name="serviceProvider">
        /// Service provider instance.
        /// </param>
        void RegisterServiceProvider(IWCFServiceProvider serviceProvider);
  
        /// <summary>
        /// Un registers the service provider from the services manager.
        /// </summary>
        /// <param name="serviceProviderName">
        /// Service provider name.
        /// </param>
        /// <returns>
        /// Returns true, if service provider is un registered successfully; otherwise,
        /// returns false.
        /// </returns>
        bool UnRegisterWCFServiceProvider(string serviceProviderName);

        /// <summary>
        /// Returns true if the service provider is registered else false.
        /// </summary>
        /// <param name="serviceProviderName">
        /// Name of service provider.
        /// </param>
        /// <returns>
        /// Boolean.
        /// </returns>
        bool IsWCFServiceProviderRegistered(string serviceProviderName);
    }

    /// <summary>
    /// Enumeration of a service state.
    /// </summary>
    [Serializable]
    public enum ServiceState
    {
        /// <summary>
        /// Defines if the service is in creating state.
        /// </summary>
        Created = 0,

        /// <summary>
        /// Defines if the service is in starting state.
        /// </summary>
        Starting = 1,

        /// <summary>
        /// Defines if the service is in started state.
        /// </summary>
        Started = 2,
  
        /// <summary>
        /// Defines if the service is in stopping state.
        /// </summary>
        Stoping = 3,

        /// <summary>
        /// Defines if the service is in stopped state.
        /// </summary>
        Stoped = 4,

        /// <summary>
        /// Defines if the service is in faulted state.
        /// </summary>
        Faulted = 5
    }
}
