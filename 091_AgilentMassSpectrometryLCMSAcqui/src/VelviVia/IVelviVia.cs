/*
 * Declares a disposable contract over configured modules. It takes the previously configured
 * modules, discovers a device by IP address within a cluster, and updates a module's display name
 * and configuration items from configuration XML.
 */
using System;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;

namespace Agilent.MassSpectrometry.LCMSAcquisition.VelviVia
{
    public interface IVelviVia:IDisposable
    {
        void SetPreviousConfiguredModules(ref IVoyModule[] configuredModules);

        bool RequireDefaultDeviceOrdering();

        bool RCDiscoverDevice(ref IFensaVanRW instrConfigRW, IVoyModuleType currentCluster, string IPAddress);

        void UpdateDisplayNameFromConfigXML(ref IVoyModule module);

        void UpdateConfigItemsFromConfigXML(ref IVoyModule module);

    }
}
