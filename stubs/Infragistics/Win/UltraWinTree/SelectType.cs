// Stand-in for the third-party UI suite's tree's node selection type.
namespace Infragistics.Win.UltraWinTree
{
    public enum SelectType
    {
        Default,
        Single,
        Extended
    }
}
