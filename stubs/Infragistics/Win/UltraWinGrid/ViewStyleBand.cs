// Stand-in for the third-party UI suite's grid's band view style.
namespace Infragistics.Win.UltraWinGrid
{
    public enum ViewStyleBand
    {
        Vertical,
        OutlookGroupBy
    }
}
