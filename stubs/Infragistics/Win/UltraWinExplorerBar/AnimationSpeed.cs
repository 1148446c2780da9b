// Stand-in for the third-party UI suite's explorer bar animation speeds.
namespace Infragistics.Win.UltraWinExplorerBar
{
    public enum AnimationSpeed
    {
        Default,
        Slow,
        Medium,
        Fast
    }
}
