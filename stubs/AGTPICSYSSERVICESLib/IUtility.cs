// Stand-in for the system services COM type library's utility interface (outside code): homes and settings of the workstation,
// the set-points (instrument method objects) of a method folder and the devices' catalog entries.
namespace AGTPICSYSSERVICESLib
{
    public interface IUtility
    {
        /// <summary>The customer home folder, ending in a directory separator; null when it is not set.</summary>
        string GetPicardCustomerHome();

        /// <summary>The installation (acquisition) home folder, ending in a directory separator; null when it is not set.</summary>
        string GetPicardHome();

        /// <summary>Whether the workstation runs with compliance on.</summary>
        bool IsComplianceOn();

        void GetIMOsOfType(object typeId, string methodPath, IMO_ACCESS_MODE_ENUM accessMode, ref object imos);
        bool DoesSPIMOExist(string methodPath, int setpointType, int ordinal);
        void GetSetpointIMO(string methodPath, int setpointType, int ordinal, IMO_ACCESS_MODE_ENUM accessMode, out object setpointIMO);
        bool GetSetpointIMOfromDDIMO(string methodPath, object deviceIMO, IMO_ACCESS_MODE_ENUM accessMode, ref object setpointIMO);
        bool DoesSPIMOfromDDIMOExist(string methodPath, object deviceIMO);
        void SaveAsIMO(object imo, string filePath);
        void ReleaseIMO(object imo);
        /// <summary>Writes a set-point into a method folder.</summary>
        void SaveAsSetpointIMO(string methodPath, object setpointIMO);
        /// <summary>A new, empty instrument method object of the given type (its values read and written by location).</summary>
        void NewIMO(int typeId, ref object imo);
        void GetAcqReportPlugInProgID(string resourceName, ref string progId);
        void GetDeviceName(string resourceName, ref string deviceName);
        void GetModelDispName(string resourceName, ref string displayName);
    }
}
