// Stand-in for the third-party UI suite's choice of row among a collection's rows.
namespace Infragistics.Win.UltraWinGrid
{
    public enum ChildRow
    {
        First,
        Last
    }
}
