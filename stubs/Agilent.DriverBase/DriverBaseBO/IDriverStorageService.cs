// Stand-in for the LC driver framework's driver data storage contract (outside code), handed in by the host.
namespace Agilent.DriverBase.DriverBaseBO
{
    public interface IDriverStorageService
    {
        void Request(string key, DriverDataMode mode, DriverDataScope scope, out int versionNumber, out string data);
        void Store(string key, string data, int versionNumber, DriverDataMode mode, DriverDataScope scope);
        void Unlock(string key, int versionNumber, DriverDataMode mode, DriverDataScope scope);
    }
}
