// Stand-in for the LC driver framework's numeric argument descriptor (outside code): name, unit, limits and default of an argument.
namespace Agilent.DriverBase.DriverItems
{
    public class AutomationItemArgumentDescriptorDouble
    {
        public AutomationItemArgumentDescriptorDouble(ComplexTimeTableEntry owner, string ownerId, string name, string unit, double lowerLimit, double upperLimit, double defaultValue)
        {
            Owner = owner;
            ID = ownerId + "." + name;
            Name = name;
            Unit = unit;
            LowerLimit = lowerLimit;
            UpperLimit = upperLimit;
            DefaultValue = defaultValue;
        }

        public ComplexTimeTableEntry Owner { get; private set; }
        public string ID { get; private set; }
        public string Name { get; private set; }
        public string Unit { get; private set; }
        public double LowerLimit { get; private set; }
        public double UpperLimit { get; private set; }
        public double DefaultValue { get; private set; }
    }
}
