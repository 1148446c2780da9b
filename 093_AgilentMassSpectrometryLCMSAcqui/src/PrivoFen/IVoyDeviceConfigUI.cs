using System;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.PrivoFen
{
    /// <summary>
    /// To support IHPLCLvAddOnHostIntegrator, this interface has been derived from IVoyDeviceConfig.
    /// This interface, IVoyDeviceConfigUI, allow to Show the device configuration UI.
    /// </summary>
    [Guid( "1FB36906-492B-405c-87CD-D405A01637D9" )]
    [ComVisible( true )]
    public interface IVoyDeviceConfigUI : IVoyDeviceConfig
    {
        /// <summary>
        /// Name of the instrument whose devices are being configured in this UI.
        /// </summary>
        String InstrumentName
        {
            set;
            get;
        }
        /// <summary>
        /// This function shows the Device Configuration UI for all the ModuleTypes passed in Initialize function.
        /// </summary>
        /// <param name="updatedModules">Array of updated Modules</param>
        /// <returns>true if management relay is set to save</returns>
        bool ShowDeviceConfiguration(out IVoyModule[] updatedModules);
    }
}
