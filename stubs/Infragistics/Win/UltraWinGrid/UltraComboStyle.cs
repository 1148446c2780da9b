// Stand-in for the third-party UI suite's drop-down grid combo styles.
namespace Infragistics.Win.UltraWinGrid
{
    public enum UltraComboStyle
    {
        Default,
        DropDown,
        DropDownList
    }
}
