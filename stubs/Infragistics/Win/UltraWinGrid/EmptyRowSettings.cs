// Stand-in for the third-party UI suite's grid empty row settings.
namespace Infragistics.Win.UltraWinGrid
{
    public class EmptyRowSettings
    {
        public bool ShowEmptyRows { get; set; }
        public EmptyRowStyle Style { get; set; }
    }
}
