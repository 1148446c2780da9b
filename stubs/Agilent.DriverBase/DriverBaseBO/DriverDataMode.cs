// Stand-in for the LC driver framework's storage access modes (outside code).
namespace Agilent.DriverBase.DriverBaseBO
{
    public enum DriverDataMode
    {
        RequestReadOnly,
        Store
    }
}
