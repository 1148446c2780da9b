// Stand-in for the third-party UI suite's grid event data: the grid's selection is about to change (may be cancelled).
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
    public class BeforeSelectChangeEventArgs : CancelEventArgs
    {
    }
}
