// Stand-in for the third-party docking library's drag outline styles.
namespace Infragistics.Win.UltraWinDock
{
    public enum DragWindowStyle
    {
        Standard,
        OutlineAllWindows_NoBorder,
        LayeredWindowWithIndicators
    }
}
