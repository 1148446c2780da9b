// Stand-in for the third-party UI suite's ribbon tool sizes.
namespace Infragistics.Win.UltraWinToolbars
{
    public enum RibbonToolSize { Default, ImageOnly, Normal, Large }
}
