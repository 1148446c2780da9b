// Stand-in for the third-party UI suite's tooltip display style enumeration.
namespace Infragistics.Win
{
    public enum ToolTipDisplayStyle
    {
        Default,
        Standard
    }
}
