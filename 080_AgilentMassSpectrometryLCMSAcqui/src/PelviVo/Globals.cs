using System;

namespace Agilent.MassSpectrometry.LCMSAcquisition.PelviVo
{
    /// <summary>
    /// Identifiers shared across the configuration UI; they are compared as strings, so changing a
    /// value breaks any match made against it elsewhere.
    /// </summary>
    public static class Globals
    {
        public const string SOFT_CONFIG_MENU = "SoftConfigUI";

        /// <summary>
        /// The ID used to show console specific configs in software config.
        /// </summary>
        public const string CONSOLE_APP_ID = "Console";
    }
}
