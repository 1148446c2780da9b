// Stand-in for the third-party UI suite's tool event delegate.
namespace Infragistics.Win.UltraWinToolbars
{
    public delegate void ToolEventHandler(object sender, ToolEventArgs e);
}
