// Stand-in for the third-party UI suite's scroll bar look: the appearance scroll bars are drawn with.
namespace Infragistics.Win.UltraWinScrollBar
{
    public class ScrollBarLook
    {
        public Appearance Appearance { get; set; } = new Appearance();
    }
}
