// Stand-in for the device-control framework's sample extension values of a unified driver's modules (outside code).
using Agilent.RapidControl.KeyValueInterfaces;

namespace Agilent.RapidControl.UnifiedControlInterfaces
{
    public interface IRCUnifiedControlIFSampleExtension
    {
        void SetSampleExtensionValues(int deviceNum, IRCKeyValue[] values);
    }
}
