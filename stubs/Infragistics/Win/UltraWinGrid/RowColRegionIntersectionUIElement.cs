// Stand-in for the third-party UI suite's grid element where a row scroll region meets a column scroll region.
namespace Infragistics.Win.UltraWinGrid
{
    public class RowColRegionIntersectionUIElement : UIElement
    {
        public RowColRegionIntersectionUIElement(UIElement parent) : base(parent) { }
    }
}
