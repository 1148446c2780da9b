// Stand-in for the RC driver framework's key values (outside code): a key value of type bool.
using System.Globalization;
using Agilent.RapidControl.KeyValueInterfaces;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    public class RCKeyValueBool : RCKeyValueBase, IRCKeyValueBool
    {
        public RCKeyValueBool(string id, bool value)
            : base(id)
        {
            Value = value;
        }

        public bool Value { get; set; }

        public override string TypeName
        {
            get { return "Bool"; }
        }

        public override string Text
        {
            get { return Value.ToString(); }
            set { Value = bool.Parse(value); }
        }

        public override RCKeyValueBase Copy()
        {
            return new RCKeyValueBool(ID, Value);
        }
    }
}
