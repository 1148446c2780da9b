// Stand-in for the third-party UI suite's grid's null representation of a cell.
namespace Infragistics.Win.UltraWinGrid
{
    public enum Nullable
    {
        Automatic,
        EmptyString
    }
}
