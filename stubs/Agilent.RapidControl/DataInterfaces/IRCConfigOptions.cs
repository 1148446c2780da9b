// Stand-in for the device-control framework's configuration options of a module (outside code): a driver fills them in, callers hand them on, the method loader reads the module's storage name.
namespace Agilent.RapidControl.DataInterfaces
{
    public interface IRCConfigOptions
    {
        string UniqueStorageName { get; set; }
        bool HideExpectedTraceGraph { get; set; }
        bool EnablePDA { get; set; }
        bool EnableSEC { get; set; }
        bool SampleIdentification { get; set; }
        string SerialNumber { get; set; }
        string FirmwareRevision { get; set; }
        string ModuleID { get; set; }
        bool WantPrePostSequencePhases { get; }
    }
}
