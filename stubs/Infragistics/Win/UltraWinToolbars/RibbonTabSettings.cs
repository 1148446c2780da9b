// Stand-in for the third-party UI suite's ribbon tab settings.
namespace Infragistics.Win.UltraWinToolbars
{
    public class RibbonTabSettings
    {
        public Appearance TabItemAppearance { get; set; }
    }
}
