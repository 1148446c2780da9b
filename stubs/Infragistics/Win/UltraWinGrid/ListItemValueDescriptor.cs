// Stand-in for the third-party UI suite's grid's field of a list of plain values (strings, numbers): one column "Value"
// whose cells show the items themselves.
using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
    internal class ListItemValueDescriptor : PropertyDescriptor
    {
        readonly Type type;

        internal ListItemValueDescriptor(Type type) : base("Value", null) { this.type = type; }

        public override Type ComponentType { get { return type; } }
        public override bool IsReadOnly { get { return true; } }
        public override Type PropertyType { get { return type; } }
        public override bool CanResetValue(object component) { return false; }
        public override object GetValue(object component) { return component; }
        public override void ResetValue(object component) { throw new NotSupportedException(); }
        public override void SetValue(object component, object value) { throw new NotSupportedException("A list of plain values can't be edited in place."); }
        public override bool ShouldSerializeValue(object component) { return false; }
    }
}
