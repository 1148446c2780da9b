// Stand-in for the third-party UI suite's before-exit-edit-mode delegate.
namespace Infragistics.Win.UltraWinToolbars
{
    public delegate void BeforeToolExitEditModeEventHandler(object sender, BeforeToolExitEditModeEventArgs e);
}
