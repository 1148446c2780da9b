// Stand-in for the device-control framework's description of a configured module and its driver (outside code).
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.KeyValueInterfaces;

namespace Agilent.RapidControl.ConfigInterfaces
{
    public interface IRCConfigModuleDescriptionDriverVersion
    {
        string ModuleID { get; }

        string ModuleDisplayName { get; }

        string DriverVersion { get; }

        string FirmwareRevision { get; }

        string SerialNumber { get; }

        string Vendor { get; }

        IRCConnectionInfo ConnectionInfo { get; }

        IRCKeyValueString[] AdditionalDescriptions { get; }
    }
}
