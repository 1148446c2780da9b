// Stand-in for the third-party UI suite's status bar view style.
namespace Infragistics.Win.UltraWinStatusBar
{
    public enum ViewStyle { Default, Standard, XP, Office2007 }
}
