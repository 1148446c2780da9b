// Stand-in for the device-control framework's method-report interface of a module driver (outside code): the driver's method settings formatted as report XML.
namespace Agilent.RapidControl.ProcessInterfaces
{
    public interface IRCProcessIFFormatMethodSettingsXML
    {
        void SetConfigSettings(string configSettings);

        void SetMethodSettings(string methodSettings);

        string FormatMethodSettingsXML();
    }
}
