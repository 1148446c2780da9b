namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    using System;


    /// <summary>
    /// Chip configuration state. NoChipUseLastLoaded keeps the last loaded chip's information when
    /// no chip tag is read, so callers must not treat it as NoChip.
    /// </summary>
    public enum ConfigChipStateEnum
    {
        /// <summary>
        /// A chip is available by loading the chip tag information.
        /// </summary>
        Loaded,
        /// <summary>
        /// The last loaded chip information is still available, although no chip tag is available (no chip mounted).Or chip tag was not recognized. In case a chip is loaded, then Let's assume that this chip is the same like the "last loaded chip" chip.
        /// </summary>
        NoChipUseLastLoaded,
        /// <summary>
        /// No Chip available
        /// </summary>
        NoChip,
        /// <summary>
        /// Chip Type configuration cannot be determined since the Module is in offline mode.
        /// </summary>
        Offline,
    }
}
