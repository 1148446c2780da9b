// Stand-in for the third-party UI suite's grid event data: the grid's selection has changed.
using System;

namespace Infragistics.Win.UltraWinGrid
{
    public class AfterSelectChangeEventArgs : EventArgs
    {
    }
}
