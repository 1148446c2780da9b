// Stand-in for the third-party UI suite's grid's scroll style.
namespace Infragistics.Win.UltraWinGrid
{
    public enum ScrollStyle
    {
        Deferred,
        Immediate
    }
}
