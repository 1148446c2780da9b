// Stand-in for the device-control framework's edit-state delegate (outside code): a control tells its host that its settings changed.
namespace Agilent.RapidControl.Types
{
    public delegate void DirtyEventHandler();
}
