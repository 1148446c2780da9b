// Stand-in for the third-party UI suite's grid setting RowSelectorNumberStyle.
namespace Infragistics.Win.UltraWinGrid
{
    public enum RowSelectorNumberStyle { Default, None, RowIndex, VisibleIndex, ListIndex }
}
