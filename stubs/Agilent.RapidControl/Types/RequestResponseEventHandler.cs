// Stand-in for the device-control framework's event delegate (outside code): a request an editor sends to its module.
namespace Agilent.RapidControl.Types
{
    public delegate void RequestResponseEventHandler(string xmlData);
}
