// Stand-in for the third-party UI suite's drop-down combo actions a caller can perform as the keyboard would.
namespace Infragistics.Win.UltraWinGrid
{
    public enum UltraComboAction
    {
        Dropdown,
        CloseDropdown
    }
}
