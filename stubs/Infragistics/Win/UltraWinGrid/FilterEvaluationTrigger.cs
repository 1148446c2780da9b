// Stand-in for the third-party UI suite's grid setting: when the grid's column filters are applied.
namespace Infragistics.Win.UltraWinGrid
{
    public enum FilterEvaluationTrigger
    {
        Default,
        OnCellValueChange,
        OnLeaveCell
    }
}
