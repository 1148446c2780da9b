// Stand-in for the third-party UI suite's numeric editor's value types.
namespace Infragistics.Win.UltraWinEditors
{
    public enum NumericType
    {
        Integer,
        Double,
        Decimal
    }
}
