using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.OEM
{
    // API to query dependent hardware and which type of mass spectrometers it is
    // compatible with. Also informs which plug-ins are responsible for inter-operation
    // with the hardware.
    [GuidAttribute("58091748-DA21-479a-9BCE-DD0C05461485")]
    [ComVisible(true)]
    public interface IOEMDeviceInfo
    {
        /// <summary>
        /// Returns false when no usable device is found.
        /// </summary>
        bool Init(string xmlPath);
        /// <summary>
        /// Returns -1 when no device has this ibutton.
        /// </summary>
        int IButtonToDeviceID(int ibuttonID);
        /// <summary>
        /// Compares msType ignoring case.
        /// </summary>
        bool IsCompatible(int deviceID, string msType);
        bool IsIonSource(int deviceID);
        /// <summary>
        /// Returns null for unknown IDs or an unreadable info file.
        /// </summary>
        string GetDeviceInfo(int deviceID);
        /// <summary>
        /// Empty string for unknown IDs.
        /// </summary>
        string GetSetpointPlugInID(int deviceID);
        string GetDeviceDriverPlugInID(int deviceID);
        int DeviceCount();
        /// <summary>
        /// Returns -1 past the end; valid indexes run from 0 to DeviceCount()-1.
        /// </summary>
        int GetDeviceID(int index);
    }
}
