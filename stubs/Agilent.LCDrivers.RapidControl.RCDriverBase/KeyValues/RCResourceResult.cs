// Stand-in for the RC driver framework's resource results (outside code): the outcome of reading or writing one property.
using Agilent.RapidControl.ResourceInterfaces;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    public class RCResourceResult : IRCResourceResult
    {
        public RCResourceResult(bool succeeded, string resultString)
        {
            Succeeded = succeeded;
            ResultString = resultString;
        }

        public bool Succeeded { get; private set; }

        public string ResultString { get; private set; }
        public EResourceResult ResourceResult { get { return Succeeded ? EResourceResult.rrSuccess : EResourceResult.rrFailed; } }
    }
}
