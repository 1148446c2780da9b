// Stand-in for the third-party UI suite's tool display styles: whether a tool shows its caption, its image or both.
namespace Infragistics.Win.UltraWinToolbars
{
    public enum ToolDisplayStyle { Default, ImageOnlyOnToolbars, TextOnlyAlways, ImageAndText }
}
