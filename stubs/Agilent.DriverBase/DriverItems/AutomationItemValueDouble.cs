// Stand-in for the LC driver framework's numeric automation value (outside code).
namespace Agilent.DriverBase.DriverItems
{
    public class AutomationItemValueDouble : IAutomationItemValueDouble
    {
        public AutomationItemValueDouble(string id, double value)
        {
            ID = id;
            Value = value;
        }

        public string ID { get; private set; }
        public double Value { get; private set; }
    }
}
