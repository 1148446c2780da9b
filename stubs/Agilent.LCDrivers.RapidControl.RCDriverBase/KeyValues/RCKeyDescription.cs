// Stand-in for the RC driver framework's key descriptions (outside code): a key of a resource container, read and written synchronously.
using Agilent.RapidControl.KeyValueIdentificationInterfaces;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    public class RCKeyDescription : IRCKeyIdentificationAccessMode
    {
        public RCKeyDescription(string id)
        {
            ID = id;
        }

        public string ID { get; private set; }

        public string Name
        {
            get { return ID; }
        }

        public eKeyIdentificationAccessModeTypes AccessMode
        {
            get { return eKeyIdentificationAccessModeTypes.Sync; }
        }
    }
}
