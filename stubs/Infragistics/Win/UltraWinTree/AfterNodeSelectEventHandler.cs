// Stand-in for the third-party UI suite's tree event raised after the selection changed.
namespace Infragistics.Win.UltraWinTree
{
    public delegate void AfterNodeSelectEventHandler(object sender, SelectEventArgs e);
}
