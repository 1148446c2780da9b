// Stand-in for the LC driver framework's enumeration entry for lists shown to the user (outside code).
namespace Agilent.DriverBase.DriverLibrary.DataBindingHelper
{
    public class EnumerationValue
    {
        public EnumerationValue(string displayText, object value)
        {
            DisplayText = displayText;
            Value = value;
        }

        public string DisplayText { get; private set; }
        public object Value { get; private set; }

        public override string ToString()
        {
            return DisplayText;
        }
    }
}
