// Stand-in for the third-party UI suite's before-rows-deleted delegate.
namespace Infragistics.Win.UltraWinGrid
{
    public delegate void BeforeRowsDeletedEventHandler(object sender, BeforeRowsDeletedEventArgs e);
}
