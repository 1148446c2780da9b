// Stand-in for the device-control framework's pretreatment audit-trail interface of a sampler driver (outside code): the differences between two pretreatment settings as audit-trail XML.
namespace Agilent.RapidControl.ProcessInterfaces
{
    public interface IRCProcessIFPretreatSettingsAuditTrailXML
    {
        void SetConfigSettings(string configSettings);

        string GetPretreatSettingsAuditTrailXML(string firstPretreatSettings, string secondPretreatSettings);
    }
}
