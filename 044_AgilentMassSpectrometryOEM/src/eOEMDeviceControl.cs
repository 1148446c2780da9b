namespace Agilent.MassSpectrometry.OEM
{
    /// <summary>
    /// How a run is started or stopped on an OEM device (from the debug dialog); the driver only hands the
    /// value on to the device's plug-in, which gives it its meaning.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public enum eOEMDeviceControl
    {
    }
}
