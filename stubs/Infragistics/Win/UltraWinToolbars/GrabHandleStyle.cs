// Stand-in for the third-party UI suite's styles of a toolbar's grab handle.
namespace Infragistics.Win.UltraWinToolbars
{
    public enum GrabHandleStyle
    {
        Default,
        None,
        Standard
    }
}
