// Stand-in for the LC driver framework's automation result contract (outside code).
namespace Agilent.DriverBase.DriverItems
{
    public interface IAutomationItemResult
    {
        AutomationItemResultEnum Result { get; }
        string Message { get; }
    }
}
