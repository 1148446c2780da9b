// Stand-in for the third-party UI suite's grid element of a shown horizontal scroll bar.
namespace Infragistics.Win.UltraWinGrid
{
    public class ColScrollbarUIElement : UIElement
    {
        public ColScrollbarUIElement(UIElement parent) : base(parent) { }
    }
}
