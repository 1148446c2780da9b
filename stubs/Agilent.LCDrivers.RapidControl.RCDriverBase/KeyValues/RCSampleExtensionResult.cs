// Stand-in for the RC driver framework's sample value checks (outside code): the outcome of checking one sample value.
using Agilent.RapidControl.SampleExtensionInterfaces;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    public class RCSampleExtensionResult : IRCSampleExtensionValidationResult
    {
        public RCSampleExtensionResult(string error)
        {
            Result = string.IsNullOrEmpty(error) ? ESampleExtensionValidationResult.ESEVR_VALID : ESampleExtensionValidationResult.ESEVR_INVALID;
            ResultString = error ?? string.Empty;
        }

        public ESampleExtensionValidationResult Result { get; private set; }

        public string ResultString { get; private set; }
    }
}
