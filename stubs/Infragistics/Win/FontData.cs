// Stand-in for the third-party UI suite's font settings of an appearance.
namespace Infragistics.Win
{
    public class FontData
    {
        public DefaultableBoolean Bold { get; set; }
        public DefaultableBoolean Italic { get; set; }
        public string Name { get; set; }
        public float SizeInPoints { get; set; }
    }
}
