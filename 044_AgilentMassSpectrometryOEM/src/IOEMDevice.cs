namespace Agilent.MassSpectrometry.OEM
{
    /// <summary>
    /// Contract of an OEM device plug-in: OEMDeviceDriver loads the first type implementing it from the
    /// plug-in DLL named in the catalogue and forwards its calls to it.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public interface IOEMDevice
    {
        /// <summary>Tells the plug-in its device ID before any other call.</summary>
        void InitializeInstrument(int deviceID);
        bool DownloadMethod(string strMethod);
        bool PrepareForSample(string strMethod, string strSamplePosition, string strBarcode);
        bool RunSample(eOEMDeviceControl ctrl);
        bool StopSampleRun(eOEMDeviceControl ctrl);
        eOEMDeviceState GetInstrumentState(ref string strErrorMessage);
    }
}
