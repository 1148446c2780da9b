namespace Agilent.MassSpectrometry.LCMSAcquisition.FenroMex
{
    using System;

    /// <summary>
    /// Voyager initialization options interface.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("C32C7790-B75C-42ba-8611-0A57E20CF9A4"), System.Runtime.InteropServices.ComVisible(true)]
    public interface ITallalorVoyInitOptions
    {
        /// <summary>
        /// Gets or sets the instrument mode.
        /// </summary>
        InstrumentMode InstrumentMode
        {
            // Offline and Virtual are also accepted; see the InstrumentMode values.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the application id.
        /// </summary>
        string ApplicationId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the ReadOnly Mode.
        /// </summary>
        bool IsReadOnly
        {
            get;
            set;
        }
    }
}
