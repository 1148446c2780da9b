// Stand-in for the RC driver framework's key values (outside code): a key value of type int.
using System.Globalization;
using Agilent.RapidControl.KeyValueInterfaces;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    public class RCKeyValueInt : RCKeyValueBase, IRCKeyValueInt
    {
        public RCKeyValueInt(string id, int value)
            : base(id)
        {
            Value = value;
        }

        public int Value { get; set; }

        public override string TypeName
        {
            get { return "Int"; }
        }

        public override string Text
        {
            get { return Value.ToString(CultureInfo.InvariantCulture); }
            set { Value = int.Parse(value, CultureInfo.InvariantCulture); }
        }

        public override RCKeyValueBase Copy()
        {
            return new RCKeyValueInt(ID, Value);
        }
    }
}
