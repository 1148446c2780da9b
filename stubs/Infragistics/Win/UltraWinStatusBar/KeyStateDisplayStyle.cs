// Stand-in for the third-party UI suite's status bar key state display style.
namespace Infragistics.Win.UltraWinStatusBar
{
    public enum KeyStateDisplayStyle { Default, Text, Image }
}
