// Stand-in for the third-party UI suite's grid row connector styles.
namespace Infragistics.Win.UltraWinGrid
{
    public enum RowConnectorStyle
    {
        Default,
        None,
        Dotted,
        Solid
    }
}
