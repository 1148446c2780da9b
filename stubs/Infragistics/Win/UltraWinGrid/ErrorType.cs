// Stand-in for the third-party UI suite's kinds of grid errors.
namespace Infragistics.Win.UltraWinGrid
{
    public enum ErrorType
    {
        Generic,
        Data,
        MultiCellOperation
    }
}
