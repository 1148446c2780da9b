// Stand-in for the third-party UI suite's holder of a tool's appearance at one size (made when first asked for).
namespace Infragistics.Win.UltraWinToolbars
{
    public class AppearancesHolder
    {
        Appearance appearance;

        public Appearance Appearance { get { return appearance ?? (appearance = new Appearance()); } set { appearance = value; } }
    }
}
