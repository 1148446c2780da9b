// Stand-in for the device-control framework's method audit-trail interface of a module driver (outside code): the differences between two method settings as audit-trail XML.
namespace Agilent.RapidControl.ProcessInterfaces
{
    public interface IRCProcessIFMethodSettingsAuditTrailXML
    {
        void SetConfigSettings(string configSettings);

        string GetMethodSettingsAuditTrailXML(string firstMethodSettings, string secondMethodSettings);
    }
}
