// Stand-in for the device-control framework's silent auto-configuration (outside code): told the connection to search, with no dialog.
using Agilent.RapidControl.DataInterfaces;

namespace Agilent.RapidControl.AutoConfigControlInterfaces
{
    public interface IRCSilentAutoConfig
    {
        void SetConnectionInfo(IRCConnectionInfo connectionInfo);
    }
}
