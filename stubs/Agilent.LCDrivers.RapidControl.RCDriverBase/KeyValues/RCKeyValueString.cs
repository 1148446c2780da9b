// Stand-in for the RC driver framework's key values (outside code): a key value of type string.
using System.Globalization;
using Agilent.RapidControl.KeyValueInterfaces;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    public class RCKeyValueString : RCKeyValueBase, IRCKeyValueString
    {
        public RCKeyValueString(string id, string value)
            : base(id)
        {
            Value = value;
        }

        public string Value { get; set; }

        public override string TypeName
        {
            get { return "String"; }
        }

        public override string Text
        {
            get { return Value ?? string.Empty; }
            set { Value = value; }
        }

        public override RCKeyValueBase Copy()
        {
            return new RCKeyValueString(ID, Value);
        }
    }
}
