// Stand-in for the third-party UI suite's font settings of an appearance.
namespace Infragistics.Win
{
    public class FontData
    {
        public DefaultableBoolean Bold { get; set; }
        public DefaultableBoolean Italic { get; set; }
        public string Name { get; set; }
        public float SizeInPoints { get; set; }
        public DefaultableBoolean Underline { get; set; }
        /// <summary>Bold and Underline as the text "True" or "False" (a designer's form).</summary>
        public string BoldAsString { get { return Bold.ToString(); } set { Bold = (DefaultableBoolean)System.Enum.Parse(typeof(DefaultableBoolean), value, true); } }
        public string UnderlineAsString { get { return Underline.ToString(); } set { Underline = (DefaultableBoolean)System.Enum.Parse(typeof(DefaultableBoolean), value, true); } }
    }
}
