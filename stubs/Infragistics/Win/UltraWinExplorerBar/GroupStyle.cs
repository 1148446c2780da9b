// Stand-in for the third-party UI suite's explorer bar group styles.
namespace Infragistics.Win.UltraWinExplorerBar
{
    public enum GroupStyle
    {
        Default,
        SmallImagesWithText,
        LargeImagesWithText,
        ControlContainer,
        Office,
        Office2007
    }
}
