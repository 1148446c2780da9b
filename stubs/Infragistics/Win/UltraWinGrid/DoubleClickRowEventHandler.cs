// Stand-in for the third-party UI suite's grid event handler: a row was double-clicked.
namespace Infragistics.Win.UltraWinGrid
{
    public delegate void DoubleClickRowEventHandler(object sender, DoubleClickRowEventArgs e);
}
