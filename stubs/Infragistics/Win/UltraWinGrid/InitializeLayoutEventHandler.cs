// Stand-in for the third-party UI suite's grid layout event handler.
namespace Infragistics.Win.UltraWinGrid
{
    public delegate void InitializeLayoutEventHandler(object sender, InitializeLayoutEventArgs e);
}
