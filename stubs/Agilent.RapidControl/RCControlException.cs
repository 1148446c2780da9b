// Stand-in for the device-control framework's exception a component throws to its host, saying what the host should do (outside code).
using System;

namespace Agilent.RapidControl
{
    public class RCControlException : Exception
    {
        public enum RCActions
        {
            TerminateDevice,
            RaiseExceptionInternalError
        }

        public RCControlException(RCActions action, string message, Exception innerException)
            : base(message, innerException)
        {
            Action = action;
        }

        public RCControlException(RetCodesExt returnCode, string message, Exception innerException)
            : base(message, innerException)
        {
            Action = RCActions.TerminateDevice;
            ReturnCode = returnCode;
        }

        public RCActions Action { get; private set; }

        public RetCodesExt ReturnCode { get; private set; }
    }
}
