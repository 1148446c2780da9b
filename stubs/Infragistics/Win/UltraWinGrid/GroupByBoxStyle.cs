// Stand-in for the third-party UI suite's group-by box styles.
namespace Infragistics.Win.UltraWinGrid
{
    public enum GroupByBoxStyle
    {
        Default,
        Full,
        Compact
    }
}
