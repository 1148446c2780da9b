// Stand-in for the device-control framework's pretreatment-report interface of a sampler driver (outside code): the pretreatment settings formatted as report XML.
namespace Agilent.RapidControl.ProcessInterfaces
{
    public interface IRCProcessIFFormatPretreatSettingsXML
    {
        string FormatPretreatSettingsXML();
    }
}
