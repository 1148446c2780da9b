namespace Agilent.MassSpectrometry.LCMSAcquisition.Actual
{
    /// <summary>
    /// Actuals provider interface for easy to implement new Actuals provider.
    /// </summary>
    public interface IActualsDataProvider
    {
        /// <summary>
        /// Gets the list of actuals supported by a given device id.
        /// </summary>
        /// <param name="deviceIds"> A list of device Id's which should not be empty</param>
        /// <returns>A list of Actuals supported by the provider.</returns>
        IActualData[] GetActuals( string[] deviceIds );

        /// <summary>
        /// Gets a list of all device ids supported by this actuals provider.
        /// </summary>
        /// <returns> Returns list of device ids supported.</returns>
        string[] GetSupportedDevices();
    }
}
