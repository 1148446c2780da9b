// Stand-in for the third-party UI suite's grid header: the column it heads, a tag for the caller, and the UI element
// the grid last drew it with.
namespace Infragistics.Win.UltraWinGrid
{
    public class HeaderBase
    {
        public UltraGridColumn Column { get; internal set; }
        public object Tag { get; set; }

        internal HeaderUIElement UIElement { get; set; }

        /// <summary>The element the grid drew the header with (null before the grid is drawn).</summary>
        public UIElement GetUIElement() { return UIElement; }
    }
}
