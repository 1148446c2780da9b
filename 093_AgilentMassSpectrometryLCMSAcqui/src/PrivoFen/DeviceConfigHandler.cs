namespace Agilent.MassSpectrometry.LCMSAcquisition.PrivoFen
{
    /// <summary>
    /// Handler for device configuration events.
    /// </summary>
    /// <param name="sender">Event source</param>
    /// <param name="e">Device configuration event arguments</param>
    public delegate void DeviceConfigHandler( object sender, DeviceConfigEventArgs e );
}
