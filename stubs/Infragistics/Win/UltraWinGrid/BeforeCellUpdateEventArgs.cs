// Stand-in for the third-party UI suite's grid event data: the value a cell is about to take; cancelling keeps the old one.
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
    public class BeforeCellUpdateEventArgs : CancelEventArgs
    {
        public BeforeCellUpdateEventArgs(UltraGridCell cell, object newValue)
        {
            Cell = cell;
            NewValue = newValue;
        }

        public UltraGridCell Cell { get; private set; }
        public object NewValue { get; private set; }
    }

    public delegate void BeforeCellUpdateEventHandler(object sender, BeforeCellUpdateEventArgs e);
}
