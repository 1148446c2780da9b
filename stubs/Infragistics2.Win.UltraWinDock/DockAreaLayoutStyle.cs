// Stand-in for the third-party docking library's dock area layout styles.
namespace Infragistics.Win.UltraWinDock
{
    public enum DockAreaLayoutStyle
    {
        Default,
        FillContainer
    }
}
