// Stand-in for the RC driver framework's key values (outside code): a key value of type double.
using System.Globalization;
using Agilent.RapidControl.KeyValueInterfaces;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    /// <summary>
    /// Holds a double key value; Text reads and writes it in invariant culture ("1.5").
    /// </summary>
    public class RCKeyValueDouble : RCKeyValueBase, IRCKeyValueDouble
    {
        public RCKeyValueDouble(string id, double value)
            : base(id)
        {
            Value = value;
        }

        public double Value { get; set; }

        public override string TypeName
        {
            get { return "Double"; }
        }

        public override string Text
        {
            get { return Value.ToString(CultureInfo.InvariantCulture); }
            set { Value = double.Parse(value, CultureInfo.InvariantCulture); }
        }

        public override RCKeyValueBase Copy()
        {
            return new RCKeyValueDouble(ID, Value);
        }
    }
}
