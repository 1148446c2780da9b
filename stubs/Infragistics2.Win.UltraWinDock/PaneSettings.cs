// Stand-in for the third-party docking library's pane settings (what a user may do with a pane and how it looks).
namespace Infragistics.Win.UltraWinDock
{
    public class PaneSettings
    {
        readonly Appearance appearance = new Appearance();

        public DefaultableBoolean AllowClose { get; set; }
        public DefaultableBoolean AllowDragging { get; set; }
        public DefaultableBoolean AllowFloating { get; set; }
        public DefaultableBoolean AllowMaximize { get; set; }
        public DefaultableBoolean AllowMinimize { get; set; }
        public DefaultableBoolean AllowPin { get; set; }
        public DefaultableBoolean AllowResize { get; set; }
        public DefaultableBoolean ShowCaption { get; set; }
        public PaneDoubleClickAction DoubleClickAction { get; set; }
        public Appearance Appearance { get { return appearance; } }
    }
}
