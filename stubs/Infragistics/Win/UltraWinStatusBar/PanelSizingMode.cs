// Stand-in for the third-party UI suite's status bar panel sizing mode.
namespace Infragistics.Win.UltraWinStatusBar
{
    public enum PanelSizingMode { Default, Fixed, Spring, Automatic }
}
