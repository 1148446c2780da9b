// Stand-in for the third-party UI suite's grid column edit styles: how a column's cells are edited.
namespace Infragistics.Win.UltraWinGrid
{
    public enum ColumnStyle
    {
        Default,
        Edit,
        DropDown,
        DropDownList,
        CheckBox,
        DropDownValidate
    }
}
