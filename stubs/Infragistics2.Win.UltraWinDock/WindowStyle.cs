// Stand-in for the third-party docking library's window looks.
namespace Infragistics.Win.UltraWinDock
{
    public enum WindowStyle
    {
        Standard,
        VisualStudio2005,
        Office2003
    }
}
