// Stand-in for the third-party UI suite's ribbon application menu (the button at the ribbon's left with its tools).
namespace Infragistics.Win.UltraWinToolbars
{
    public class ApplicationMenu
    {
        public ApplicationMenuArea ToolAreaLeft { get; } = new ApplicationMenuArea();
        public ApplicationMenuArea ToolAreaRight { get; } = new ApplicationMenuArea();
        public ApplicationMenuArea FooterToolbar { get; } = new ApplicationMenuArea();
    }
}
