// Stand-in for the third-party UI suite's grid event handler: something happened to a cell.
namespace Infragistics.Win.UltraWinGrid
{
    public delegate void CellEventHandler(object sender, CellEventArgs e);
}
