// Stand-in for the third-party UI suite's toolbar dock positions: the form edge a dock area stands at.
namespace Infragistics.Win.UltraWinToolbars
{
    public enum DockedPosition { Top, Bottom, Left, Right }
}
