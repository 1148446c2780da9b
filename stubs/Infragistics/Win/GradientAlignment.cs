// Stand-in for the third-party UI suite's alignment of an appearance's background gradient.
namespace Infragistics.Win
{
    public enum GradientAlignment
    {
        Default,
        Element
    }
}
