// Stand-in for the third-party UI suite's grid layout: the bands (columns) and the display settings of a grid.
namespace Infragistics.Win.UltraWinGrid
{
    public class UltraGridLayout
    {
        public UltraGridLayout()
        {
            Bands = new BandsCollection();
        }

        public BandsCollection Bands { get; private set; }
        public BandsCollection BandsSerializer { get { return Bands; } }
        public Appearance Appearance { get; set; } = new Appearance();
        public UltraGridOverride Override { get; private set; } = new UltraGridOverride();
        public GroupByBox GroupByBox { get; private set; } = new GroupByBox();
        public UIElementBorderStyle BorderStyle { get; set; }
        public DefaultableBoolean CaptionVisible { get; set; }
        public int MaxColScrollRegions { get; set; }
        public int MaxRowScrollRegions { get; set; }
        public ScrollBounds ScrollBounds { get; set; }
        public ScrollStyle ScrollStyle { get; set; }
        public ViewStyleBand ViewStyleBand { get; set; }
    }
}
