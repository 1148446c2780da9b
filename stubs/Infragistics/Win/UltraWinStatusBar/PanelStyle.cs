// Stand-in for the third-party UI suite's status bar panel style.
namespace Infragistics.Win.UltraWinStatusBar
{
    public enum PanelStyle { Text, KeyState, Date, Time, Progress }
}
