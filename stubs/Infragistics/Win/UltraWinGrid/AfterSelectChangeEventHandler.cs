// Stand-in for the third-party UI suite's grid event handler: the grid's selection has changed.
namespace Infragistics.Win.UltraWinGrid
{
    public delegate void AfterSelectChangeEventHandler(object sender, AfterSelectChangeEventArgs e);
}
