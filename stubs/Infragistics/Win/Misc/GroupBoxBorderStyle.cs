// Stand-in for the third-party UI suite's group box border styles.
namespace Infragistics.Win.Misc
{
    public enum GroupBoxBorderStyle
    {
        Default,
        None,
        Rectangular3D,
        RectangularSolid,
        RoundedSolid,
        RoundedRaised,
        Rounded4
    }
}
