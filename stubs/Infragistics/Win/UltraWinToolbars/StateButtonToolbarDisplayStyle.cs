// Stand-in for the third-party UI suite's toolbar setting: how a two-state tool shows on a toolbar.
namespace Infragistics.Win.UltraWinToolbars
{
    public enum StateButtonToolbarDisplayStyle
    {
        Default,
        Glyph,
        StateButton
    }
}
