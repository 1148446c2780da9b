namespace Agilent.MassSpectrometry.OEM
{
    /// <summary>
    /// State of an OEM device as its plug-in reports it; Disconnected when no plug-in could be loaded.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public enum eOEMDeviceState
    {
        Disconnected
    }
}
