// Stand-in for the third-party UI suite's ink button display setting.
namespace Infragistics.Win
{
    public enum ShowInkButton
    {
        Default,
        WhenEditable
    }
}
