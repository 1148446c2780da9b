namespace Agilent.MassSpectrometry.CommonControls.LansaLio
{
    /// <summary>
    /// Contains the global constants for LansaLio
    /// </summary>
    public static class Globals
    {
        /// <summary>
        /// The font family.
        /// </summary>
        public const string FontFamily = "Arial";

        /// <summary>
        /// The version full path key.
        /// </summary>
        public const string VersionFullPathKey = @"SOFTWARE\\Agilent\\MassHunter\\Workstation\\Acq\\Version";

        /// <summary>
        /// The hardware series key.
        /// </summary>
        public const string HardwareSeriesKey = "HardwareSeries";

        /// <summary>
        /// The BuildNumberKey.
        /// </summary>
        public const string BuildNumberKey = "BuildNumber";

        /// <summary>
        /// The VersionNumberKey.
        /// </summary>
        public const string VersionNumberKey = "VersionNumber";

        /// <summary>
        /// The VersionKey.
        /// </summary>
        public const string VersionKey = "Version";

        /// <summary>
        /// The alphabet regex
        /// </summary>
        public const string AlphabetRegex = @"^[a-zA-Z]+$";

        /// <summary>
        /// The font size.
        /// </summary>
        public const int FontSize = 12;
    }
}
