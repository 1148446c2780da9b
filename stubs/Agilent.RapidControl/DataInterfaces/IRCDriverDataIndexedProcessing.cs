// Stand-in for the device-control framework's keyed items of driver data (outside code): counted, read by index and deleted by key.
namespace Agilent.RapidControl.DataInterfaces
{
    public interface IRCDriverDataIndexedProcessing
    {
        int NumItems { get; }
        string get_ItemKey(int index);
        void DeleteItem(string key);
    }
}
