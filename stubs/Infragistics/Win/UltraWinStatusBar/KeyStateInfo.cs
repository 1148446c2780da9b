// Stand-in for the third-party UI suite's settings of a key-state panel (which key, shown how).
namespace Infragistics.Win.UltraWinStatusBar
{
    public class KeyStateInfo
    {
        public KeyState Key { get; set; }
        public KeyStateDisplayStyle DisplayStyle { get; set; }
    }
}
