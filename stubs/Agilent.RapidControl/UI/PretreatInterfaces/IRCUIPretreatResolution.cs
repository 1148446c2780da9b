// Stand-in for the device-control framework's pretreatment editor resolution (outside code): the editor takes settings that did not fit and makes them fit.
namespace Agilent.RapidControl.UI.PretreatInterfaces
{
    public interface IRCUIPretreatResolution
    {
        void ResolvePretreat(string pretreatSettings);

        void GetPretreatSettings(out string pretreatSettings);
    }
}
