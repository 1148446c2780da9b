// Stand-in for the LC driver framework's numeric automation value contract (outside code).
namespace Agilent.DriverBase.DriverItems
{
    public interface IAutomationItemValueDouble : IAutomationItemValue
    {
        double Value { get; }
    }
}
