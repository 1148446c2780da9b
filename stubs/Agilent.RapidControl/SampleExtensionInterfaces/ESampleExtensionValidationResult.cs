// Stand-in for the device-control framework's sample extension interfaces (outside code): the outcomes of checking sample values.
namespace Agilent.RapidControl.SampleExtensionInterfaces
{
    public enum ESampleExtensionValidationResult
    {
        ESEVR_VALID,
        ESEVR_INVALID,
        ESEVR_NOT_SUPPORTED,
        ESEVR_NO_VALIDATION_CONDITIONS
    }
}
