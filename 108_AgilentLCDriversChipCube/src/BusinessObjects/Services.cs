/*
 * Exposes one static service object that acts as the factory for every chip cube business object:
 * configuration, status, method, command, device settings and diagnostics. It also supplies the
 * device capabilities and the resource managers. The factories that take a generic configuration
 * business object or configuration cast it to the chip cube type, so passing any other
 * implementation throws InvalidCastException. Every member is an explicit interface
 * implementation, so callers reach it only through the interface types.
 */
using System;
using Agilent.DriverBase.DriverBaseBO;
using Agilent.DriverBase.DriverLibrary;
using Agilent.LCDrivers.ChipCube;
using Agilent.LCDrivers.ChipCube.BusinessObjects;
using Agilent.LCDrivers.ChipCube.BusinessObjects.Resources;


namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    /// <summary>
    /// Implementation of all service interfaces for chip cube business objects
    /// </summary>
    public static class Services
    {
        /// <summary>
        /// Service object for the chip cube business objects
        /// </summary>
        public static IBOService Service
        {
            // Returns the same instance on every call. The static field is created once, when the
            // class is initialized.
            get { return m_service; }
        }

        #region Implementation classes and fields

        /// <summary>
        /// Underlying service object
        /// </summary>
        private static readonly IBOService m_service = new MyService();

        /// <summary>
        /// Instance type encapsulating the service interface
        /// </summary>
        private class MyService : IConfigBOService, IStatusBOService, IMethodBOService, ICommandBOService, IDeviceSettingsBOService, IDiagBOService, IGetXmlResourceManagerService, IBOService
        {
            /// <summary>
            /// Holds the single capabilities business object. Its DeviceCapabilities backs
            /// IBOService.Capabilities.
            /// </summary>
            private readonly ChipCubeDeviceCapabilitiesBO m_capabilitiesBO;

            public MyService()
            {
                // The service hands itself to the capabilities business object while its own
                // constructor is still running, and the capabilities object is created together
                // with the service.
                m_capabilitiesBO = new ChipCubeDeviceCapabilitiesBO(this);
            }
            #region IBOService Members

            ICapabilities IBOService.Capabilities
            {
                // All business objects that ask this service for capabilities receive this one
                // capabilities business object's data.
                get { return m_capabilitiesBO.DeviceCapabilities; }
            }

            #endregion

            #region IConfigBOService Members

            IGenericConfigBO IConfigBOService.Create(IServiceProvider serviceprovider, string moduleType)
            {
                // The module type is passed on unchanged to the configuration business object.
                return new ChipCubeConfigBO(serviceprovider, moduleType);
            }

            IGenericConfigBO IConfigBOService.Create(IServiceProvider serviceprovider)
            {
                // Leads to the constructor that uses the default module type.
                return new ChipCubeConfigBO(serviceprovider);
            }

            System.Resources.ResourceManager IConfigBOService.ResourceManager
            {
                // These are the same configuration resources that ChipCubeConfigBO builds its
                // mapper from.
                get { return ChipCubeConfigResources.ResourceManager; }
            }
            #endregion

            #region IStatusBOService Members

            IGenericStatusBO IStatusBOService.Create(IGenericConfigBO configBO)
            {
                // The status business object needs the concrete chip cube configuration business
                // object, so the cast throws for any other type.
                return new ChipCubeStatusBO((ChipCubeConfigBO)configBO);
            }

            #endregion

            #region IMethodBOService Members

            IGenericMethodBO IMethodBOService.Create(IConfiguration config)
            {
                // Method, command and device-capability objects take the bare configuration, which
                // must be a ChipCubeConfig.
                return new ChipCubeMethodBO((ChipCubeConfig)config);
            }

            ISchemaResolutionEngine IMethodBOService.CreateSchemaResolutionEngine()
            {
                // Each call returns a new resolution engine.
                return new ChipCubeMethodResolutionEngine();
            }

            System.Resources.ResourceManager IMethodBOService.ResourceManager
            {
                get { return ChipCubeMethodResources.ResourceManager; }
            }

            #endregion

            #region ICommandBOService Members

            IGenericCommandBO ICommandBOService.Create(IConfiguration config)
            {
                // The cast to ChipCubeConfig throws InvalidCastException for any other
                // configuration type.
                return new ChipCubeCommandBO((ChipCubeConfig)config);
            }

            #endregion

            #region IDeviceSettingsBOService Members

            IGenericDeviceSettingsBO IDeviceSettingsBOService.Create(IGenericConfigBO configBO)
            {
                // The cast requires a ChipCubeConfigBO, like the status and diagnostics factories
                // do.
                return new ChipCubeDeviceSettingsBO((ChipCubeConfigBO)configBO);
            }

            #endregion

            #region IDiagBOService Members

            IGenericDiagBO IDiagBOService.Create(IGenericConfigBO configBO)
            {
                // A new diagnostics business object is created on each call and bound to the given
                // configuration business object.
                return new ChipCubeDiagBO((ChipCubeConfigBO)configBO);
            }

            #endregion

            #region IGetXmlResourceManagerService Members

            System.Resources.ResourceManager IGetXmlResourceManagerService.XmlResourceManager
            {
                // This is the same XML resource manager that the configuration, diagnostics,
                // method and status business objects return from GetXmlResourceManager.
                get { return XmlResources.ResourceManager; }
            }

            #endregion
        }
        #endregion
    }
}
