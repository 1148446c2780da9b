// Stand-in for the third-party UI suite's drop-down event handler: a list opened or closed.
namespace Infragistics.Win.UltraWinGrid
{
    public delegate void DropDownEventHandler(object sender, DropDownEventArgs e);
}
