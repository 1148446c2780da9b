// Stand-in for the device-control framework's basic states of the modules of a unified driver (outside code).
using Agilent.RapidControl.DataInterfaces;

namespace Agilent.RapidControl.UnifiedControlInterfaces
{
    public interface IRCUnifiedControlBasicStates
    {
        IRCBasicStates GetBasicStates(int deviceNum);

        IRCBasicStateInfos GetBasicStateInfos(int deviceNum);
    }
}
