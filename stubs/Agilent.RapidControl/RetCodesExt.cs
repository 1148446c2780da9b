// Stand-in for the device-control framework's return codes of a component's failure (outside code).
namespace Agilent.RapidControl
{
    public enum RetCodesExt
    {
        OK,
        PLUGIN_CONFIGURATION_FAILED
    }
}
