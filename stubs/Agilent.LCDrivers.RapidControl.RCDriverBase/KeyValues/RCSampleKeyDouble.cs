// Stand-in for the RC driver framework's sample keys (outside code): a number a module lets each sample set (a worklist's device column),
// with the driver's default.
using Agilent.RapidControl.KeyValueIdentificationInterfaces;
using Agilent.RapidControl.KeyValueInterfaces;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    public class RCSampleKeyDouble : RCKeyDescription, IRCKeyIdentificationDouble, IRCKeyIdentificationDefault
    {
        private readonly RCKeyValueDouble m_default;

        public RCSampleKeyDouble(RCKeyValueDouble defaultValue)
            : base(defaultValue.ID)
        {
            m_default = defaultValue;
        }

        public IRCKeyValue CreateDefaultValue()
        {
            return m_default.Copy() as IRCKeyValue;
        }
    }
}
