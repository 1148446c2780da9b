// Stand-in for the third-party UI suite's grid event data: the horizontal scroll position a grid is about to take.
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
    public class BeforeColRegionScrollEventArgs : CancelEventArgs
    {
        public BeforeColRegionScrollEventArgs(ColScrollRegion newState) { NewState = newState; }

        public ColScrollRegion NewState { get; private set; }
    }

    public delegate void BeforeColRegionScrollEventHandler(object sender, BeforeColRegionScrollEventArgs e);
}
