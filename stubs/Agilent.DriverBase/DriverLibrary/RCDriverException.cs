// Stand-in for the LC driver framework's driver exception (outside code).
using System;

namespace Agilent.DriverBase.DriverLibrary
{
    [Serializable]
    public class RCDriverException : Exception
    {
        public RCDriverException(string message)
            : base(message)
        {
        }

        public RCDriverException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
