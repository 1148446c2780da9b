// Stand-in for the third-party UI suite's grid event data: a row the grid has just made for a list item.
using System;

namespace Infragistics.Win.UltraWinGrid
{
    public class InitializeRowEventArgs : EventArgs
    {
        public InitializeRowEventArgs(UltraGridRow row) { Row = row; }

        public UltraGridRow Row { get; private set; }
    }

    public delegate void InitializeRowEventHandler(object sender, InitializeRowEventArgs e);
}
