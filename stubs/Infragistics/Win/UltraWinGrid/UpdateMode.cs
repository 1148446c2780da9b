// Stand-in for the third-party UI suite's grid update modes (when cell edits go to the list).
namespace Infragistics.Win.UltraWinGrid
{
    public enum UpdateMode
    {
        OnRowChange,
        OnCellChange,
        OnUpdate,
        OnCellChangeOrLostFocus
    }
}
