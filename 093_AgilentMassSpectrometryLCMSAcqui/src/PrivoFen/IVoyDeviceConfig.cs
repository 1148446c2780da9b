using System;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.TormeZa;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.PrivoFen
{
    /// <summary>
    /// IVoyDeviceConfig interface which allows to initialize the DeviceConfiguration with Modules and ModuleTypes.
    /// This interface will be inherited by any device configuration UI implementation libraries. 
    /// </summary>
    [Guid( "F0C9D442-6FEF-48e6-8B64-82C9EC5F568E" )]
    [ComVisible( true )]
    public interface IVoyDeviceConfig
    {
        /// <summary>
        /// This function allow to initialize the DeviceConfigurationObject with modules and moduleTypes. 
        /// </summary>
        /// <param name="modules"> Array of IVoyModule </param>
        /// <param name="moduleTypes">Array of ModuleTypes</param>
        /// <exception cref="System.Exception">Throws exception if passed modles are null </exception>
        /// <exception cref="System.Exception">Throws exception if passed moduleTypes are null </exception>
        /// <exception cref="System.Exception">Throws exception if no of passed modules and modulesTypes are not equal </exception>
        void Initialize( IVoyModule[] modules, IVoyModuleType[] moduleTypes );

        /// <summary>
        /// Sets/Gets true if configuration should be in readonly.
        /// </summary>
        bool Readonly
        {
            // Implementations are expected to pass this value on to each control's ReadOnly.
            get;
            set;
        }

        /// <summary>
        /// Sets/Gets help file for device configuration.
        /// </summary>
        string HelpFile
        {
            // ShowHelp uses this file when it is set.
            get;
            set;
        }
        /// <summary>
        /// Return the IVoyDeviceConfigControl
        /// </summary>
        /// <returns>Array of IVoyDeviceConfigControl</returns>
        IVoyDeviceConfigControl[] GetDeviceConfigControls();

        /// <summary>
        /// Return the IvoyModule array for updated modules
        /// </summary>
        /// <returns>Array of IVoyModules</returns>
        IVoyModule[] GetUpdatedModules();

        /// <summary>
        /// Return true if DeviceConfig configuration is valid.
        /// </summary>
        bool IsValid
        {
            // Reports whether the whole configuration can be saved. Callers should check it before
            // GetUpdatedModules.
            get;
        }

        /// <summary>
        /// It shows help for device configuration Ui.
        /// If HelpFile property is set, it gets help file to show the help
        /// </summary>
        void ShowHelp();
    }
}
