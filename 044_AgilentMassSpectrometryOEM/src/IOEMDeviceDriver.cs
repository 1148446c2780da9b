using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.OEM
{
    [GuidAttribute("5336D436-7306-424d-87F9-F4E55BF7A4AC")]
    [ComVisible(true)]
    public interface IOEMDeviceDriver
    {
        /// <summary>
        /// Must succeed before the other calls; it loads the catalogue these IDs refer to.
        /// </summary>
        bool Init(string xmlPath);

        /// <summary>
        /// Gives access to the catalogue loaded by Init.
        /// </summary>
        IOEMDeviceInfo IOEMDeviceInfo { get; set; } //OEMDeviceInfo needs this access to Dependent object.

        //Communications with MassHunter hardware and OEMSetpointPlugIn
        bool PrepareForSample(int deviceID, string strMethod, string strSamplePosition, string strBarcode);
        /// <summary>
        /// False when the device's plug-in cannot be loaded or rejects the method.
        /// </summary>
        bool DownloadMethod(int deviceID, string strMethod);

        //Communications with MassHunter Work Station debug dialog (SPM)
        bool RunSample(int deviceID, eOEMDeviceControl ctrl);
        /// <summary>
        /// Same result rules as RunSample.
        /// </summary>
        bool StopSampleRun(int deviceID, eOEMDeviceControl ctrl);
        /// <summary>
        /// Disconnected means no plug-in could be loaded for this ID.
        /// </summary>
        eOEMDeviceState GetInstrumentState(int deviceID, ref string strErrorMessage);
    }
}
