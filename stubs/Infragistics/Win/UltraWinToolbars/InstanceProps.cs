// Stand-in for the third-party UI suite's properties of one placement of a tool (group start, sizes on the ribbon).
namespace Infragistics.Win.UltraWinToolbars
{
    public class InstanceProps
    {
        public bool IsFirstInGroup { get; set; }
        public RibbonToolSize MinimumSizeOnRibbon { get; set; }
        public RibbonToolSize PreferredSizeOnRibbon { get; set; }
        public DefaultableBoolean Spring { get; set; }
        public int Width { get; set; }
    }
}
