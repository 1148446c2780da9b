// Stand-in for the third-party UI suite's grid operations on several cells.
namespace Infragistics.Win.UltraWinGrid
{
    public enum MultiCellOperation
    {
        Copy,
        Cut,
        Paste,
        Delete,
        Undo,
        Redo
    }
}
