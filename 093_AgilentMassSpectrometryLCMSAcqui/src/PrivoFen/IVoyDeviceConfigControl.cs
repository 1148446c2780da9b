using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;

namespace Agilent.MassSpectrometry.LCMSAcquisition.PrivoFen
{
    /// <summary>
    /// Interface Shows the device configuration UI.
    /// </summary>
    [Guid( "9AD3DEBC-9C64-411c-909B-557316849D77" )]
    [ComVisible( true )]
    public interface IVoyDeviceConfigControl
    {
        /// <summary>
        /// Retruns the voymodule
        /// </summary>
        IVoyModule Module
        {
            // The module passed to Initialize; it is not available before Initialize is called.
            get;
        }

        /// <summary>
        /// Retruns the voymoduleType
        /// </summary>
        IVoyModuleType ModuleType
        {
            get;
        }

        /// <summary>
        /// Initializes the DeviceConfigUI control with the module and ModuleType.
        /// </summary>
        /// <param name="module">IVoyModule</param>
        /// <param name="moduleType">IVoyModuleType</param>
        void Initialize( IVoyModule module, IVoyModuleType moduleType );

        /// <summary>
        /// Sets/Gets true if the control should be in ReadOnly mode
        /// </summary>
        bool ReadOnly
        {
            get;
            set;
        }


        /// <summary>
        /// Returns true if control state is Dirty
        /// </summary>
        bool IsDirty
        {
            // True once the user has changed values since Initialize, so the host knows which
            // modules need saving.
            get;
        }

        /// <summary>
        /// Returns true if control has valid state
        /// </summary>
        bool IsValid
        {
            // This state should be checked before the module is collected as updated.
            get;
        }

        /// <summary>
        /// Shows help for control
        /// </summary>
        void ShowHelp();
    }
}
