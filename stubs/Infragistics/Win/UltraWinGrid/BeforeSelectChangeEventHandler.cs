// Stand-in for the third-party UI suite's grid event handler: the grid's selection is about to change.
namespace Infragistics.Win.UltraWinGrid
{
    public delegate void BeforeSelectChangeEventHandler(object sender, BeforeSelectChangeEventArgs e);
}
