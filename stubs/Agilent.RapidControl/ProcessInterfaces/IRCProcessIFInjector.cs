// Stand-in for the device-control framework's injector side of a driver's process object (outside code).
using Agilent.RapidControl.DataInterfaces;

namespace Agilent.RapidControl.ProcessInterfaces
{
    public interface IRCProcessIFInjector
    {
        void GetInjectorInfo(out IRCInjectorInfo injectorInfo);
    }
}
