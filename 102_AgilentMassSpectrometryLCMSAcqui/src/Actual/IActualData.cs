namespace Agilent.MassSpectrometry.LCMSAcquisition.Actual
{
    /// <summary>
    /// Represents data about each actual.
    /// </summary>
    public interface IActualData : IData
    {
        /// <summary>
        /// Unique string identifier of the Actual.
        /// </summary>
        string ActualId
        {
            // Used as the ActualId column of each grid row.
            get;
        }

        /// <summary>
        /// Unique string identifier for the device for which the Actual is associated with.
        /// </summary>
        string DeviceId
        {
            // Copied to the DeviceId column, tying each reading to its device.
            get;
        }
    }
}
