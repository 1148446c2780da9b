// Stand-in for the third-party UI suite's toolbar drawing styles.
namespace Infragistics.Win.UltraWinToolbars
{
    public enum ToolbarStyle
    {
        Default,
        Office2000,
        OfficeXP,
        Office2003,
        Office2007
    }
}
