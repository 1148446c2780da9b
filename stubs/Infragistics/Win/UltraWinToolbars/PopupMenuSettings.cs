// Stand-in for the third-party UI suite's settings of a pop-up menu tool.
namespace Infragistics.Win.UltraWinToolbars
{
    public class PopupMenuSettings
    {
        public Appearance Appearance { get; set; }
    }
}
