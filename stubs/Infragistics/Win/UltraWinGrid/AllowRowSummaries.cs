// Stand-in for the third-party UI suite's grid's row-summary setting.
namespace Infragistics.Win.UltraWinGrid
{
    public enum AllowRowSummaries
    {
        Default,
        False
    }
}
