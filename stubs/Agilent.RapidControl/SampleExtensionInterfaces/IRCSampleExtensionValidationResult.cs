// Stand-in for the device-control framework's sample extension interfaces (outside code): the result of checking sample values, with the driver's text.
namespace Agilent.RapidControl.SampleExtensionInterfaces
{
    public interface IRCSampleExtensionValidationResult
    {
        ESampleExtensionValidationResult Result { get; }
        string ResultString { get; }
    }
}
