// Stand-in for the third-party UI suite's grid filter operators (the one the callers use).
namespace Infragistics.Win.UltraWinGrid
{
    public enum FilterComparisionOperator
    {
        Equals,
    }
}
