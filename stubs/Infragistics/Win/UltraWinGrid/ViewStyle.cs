// Stand-in for the third-party UI suite's grid view styles.
namespace Infragistics.Win.UltraWinGrid
{
    public enum ViewStyle
    {
        Default,
        SingleBand,
        MultiBand
    }
}
