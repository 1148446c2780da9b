// Stand-in for the LC driver framework's automation result severities (outside code), mildest first.
namespace Agilent.DriverBase.DriverItems
{
    public enum AutomationItemResultEnum
    {
        Ok,
        Warning,
        Error
    }
}
