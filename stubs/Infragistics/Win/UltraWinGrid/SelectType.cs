// Stand-in for the third-party UI suite's grid's selection type (None: rows cannot be selected).
namespace Infragistics.Win.UltraWinGrid
{
    public enum SelectType
    {
        Default,
        None,
        Single,
        Extended
    }
}
