// Stand-in for the third-party UI suite's status bar key state.
namespace Infragistics.Win.UltraWinStatusBar
{
    public enum KeyState { CapsLock, NumLock, Scroll, Insert }
}
