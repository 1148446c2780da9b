// Stand-in for the LC driver framework's automation value contract (outside code): a value for one argument.
namespace Agilent.DriverBase.DriverItems
{
    public interface IAutomationItemValue
    {
        string ID { get; }
    }
}
