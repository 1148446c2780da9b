// Stand-in for the device-control framework's sample extension interfaces (outside code): a driver's process object checks per-sample values, returning the overall result and one result a value.
namespace Agilent.RapidControl.SampleExtensionInterfaces
{
    public interface IRCProcessIFSampleExtension
    {
        IRCSampleExtensionValidationResult ValidateSampleExtensionValues(Agilent.RapidControl.KeyValueInterfaces.IRCKeyValue[] values, out IRCSampleExtensionValidationResult[] resultDetails);
    }
}
