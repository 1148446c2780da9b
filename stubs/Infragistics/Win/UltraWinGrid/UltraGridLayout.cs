// Stand-in for the third-party UI suite's grid layout: the bands (columns) and the display settings of a grid.
namespace Infragistics.Win.UltraWinGrid
{
    public class UltraGridLayout
    {
        public Scrollbars Scrollbars { get; set; }
        public ViewStyle ViewStyle { get; set; }
        public bool UseFixedHeaders { get; set; }
        public RowConnectorStyle RowConnectorStyle { get; set; }
        public EmptyRowSettings EmptyRowSettings { get; } = new EmptyRowSettings();
        public AutoFitStyle AutoFitStyle { get; set; }
        public UltraGridLayout()
        {
            Bands = new BandsCollection();
        }

        public BandsCollection Bands { get; private set; }
        /// <summary>The element of the whole grid, which finds the element drawn at a point.</summary>
        public UIElement UIElement { get; internal set; }
        public BandsCollection BandsSerializer { get { return Bands; } }
        public Appearance Appearance { get; set; } = new Appearance();
        public UltraGridOverride Override { get; private set; } = new UltraGridOverride();
        /// <summary>The value lists the layout's drop-down columns use.</summary>
        public ValueListsCollection ValueLists { get; } = new ValueListsCollection();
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
