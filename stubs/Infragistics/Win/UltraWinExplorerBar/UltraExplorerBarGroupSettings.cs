// Stand-in for the third-party UI suite's explorer bar group settings (style, height, appearance).
namespace Infragistics.Win.UltraWinExplorerBar
{
    public class UltraExplorerBarGroupSettings
    {
        public GroupStyle Style { get; set; }
        public int ContainerHeight { get; set; }
        public Appearance AppearancesSmall { get; } = new Appearance();
        public Appearance HeaderAppearance { get; set; } = new Appearance();
        public Appearance ContainerAppearance { get; set; } = new Appearance();
        public DefaultableBoolean ShowToolTips { get; set; }
    }
}
