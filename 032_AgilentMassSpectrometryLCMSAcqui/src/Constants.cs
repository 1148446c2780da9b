namespace Agilent.MassSpectrometry.LCMSAcquisition.CybeVo
{
    /// <summary>
    /// Values stored in the older methods' set-points.
    /// </summary>
    internal static class Constants
    {
        /// <summary>
        /// Column switching valve position of the column compartment's set-point (ColumnSwitchingValve_Position).
        /// </summary>
        internal enum ColumnCompETCPosition
        {
            DontChange = 0,
            Position1 = 1,
            Position2 = 2,
            Bypass = 3
        }
    }

    /// <summary>
    /// Column valve position of a row of the column compartment's temperature time table.
    /// </summary>
    internal enum UCCPositions
    {
        POS_ONE = 1,
        POS_TWO = 2
    }
}
