// Stand-in for the third-party UI suite's grid operations allowed on several cells.
namespace Infragistics.Win.UltraWinGrid
{
    [System.Flags]
    public enum AllowMultiCellOperation
    {
        Default = 0,
        None = 1,
        Copy = 2,
        Cut = 4,
        Delete = 8,
        Paste = 16,
        Undo = 32,
        Redo = 64
    }
}
