// Stand-in for the third-party UI suite's gradient styles of an appearance's background.
namespace Infragistics.Win
{
    public enum GradientStyle
    {
        Default,
        Vertical,
        Horizontal,
        None,
        VerticalBump
    }
}
