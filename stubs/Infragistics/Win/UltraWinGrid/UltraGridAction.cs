// Stand-in for the third-party UI suite's grid actions a caller can perform as the keyboard would.
namespace Infragistics.Win.UltraWinGrid
{
    public enum UltraGridAction
    {
        NextRow,
        PrevRow,
        EnterEditMode,
        ExitEditMode,
        CopySelectionToClipboard,
        AboveCell,
        BelowCell,
        Cut,
        Copy,
        Paste
    }
}
