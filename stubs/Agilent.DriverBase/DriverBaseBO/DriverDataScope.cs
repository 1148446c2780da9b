// Stand-in for the LC driver framework's storage scopes (outside code).
namespace Agilent.DriverBase.DriverBaseBO
{
    public enum DriverDataScope
    {
        RequestMachineWide,
        RequestUser
    }
}
