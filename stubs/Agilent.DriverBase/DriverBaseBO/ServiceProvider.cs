// Stand-in for the LC driver framework's service provider (outside code): the services a driver interface registers by type.
using System;
using System.Collections.Generic;

namespace Agilent.DriverBase.DriverBaseBO
{
    public class ServiceProvider : IServiceProvider
    {
        private readonly Dictionary<Type, object> m_services = new Dictionary<Type, object>();

        public void Add(Type serviceType, object service)
        {
            m_services[serviceType] = service;
        }

        public object GetService(Type serviceType)
        {
            object service;
            return m_services.TryGetValue(serviceType, out service) ? service : null;
        }
    }
}
