// Stand-in for the third-party UI suite's grid element of a shown vertical scroll bar.
namespace Infragistics.Win.UltraWinGrid
{
    public class RowScrollbarUIElement : UIElement
    {
        public RowScrollbarUIElement(UIElement parent) : base(parent) { }
    }
}
