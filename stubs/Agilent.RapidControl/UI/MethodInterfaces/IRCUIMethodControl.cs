// Stand-in for the device-control framework's method editor control events (outside code): commands and requests the editor sends to its module.
using Agilent.RapidControl.Types;

namespace Agilent.RapidControl.UI.MethodInterfaces
{
    public interface IRCUIMethodControl
    {
        event DirectControlEventHandler DirectControl;
        event RequestResponseEventHandler RequestResponse;
    }
}
