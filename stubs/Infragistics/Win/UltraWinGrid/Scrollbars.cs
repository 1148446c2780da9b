// Stand-in for the third-party UI suite's grid scroll bars.
namespace Infragistics.Win.UltraWinGrid
{
    public enum Scrollbars
    {
        Default,
        None,
        Horizontal,
        Vertical,
        Both,
        Automatic
    }
}
