// Stand-in for the third-party UI suite's grid setting RowSelectorHeaderStyle.
namespace Infragistics.Win.UltraWinGrid
{
    public enum RowSelectorHeaderStyle { Default, None, ExtendFirstColumn, SeparateElement, ColumnChooserButton }
}
