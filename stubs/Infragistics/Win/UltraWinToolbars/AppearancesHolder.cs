// Stand-in for the third-party UI suite's holder of a tool's appearance at one size.
namespace Infragistics.Win.UltraWinToolbars
{
    public class AppearancesHolder
    {
        public Appearance Appearance { get; set; }
    }
}
