// Stand-in for the third-party UI suite's splitter: a WinForms splitter (RestoreExtent and the button's look are kept only).
namespace Infragistics.Win.Misc
{
    public class UltraSplitter : System.Windows.Forms.Splitter
    {
        public Appearance ButtonAppearance { get; set; } = new Appearance();
        public int RestoreExtent { get; set; }
    }
}
