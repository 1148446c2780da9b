// Stand-in for the third-party UI suite's grid event data: a column filter the user changed (the grid has no filter UI: never raised).
using System;

namespace Infragistics.Win.UltraWinGrid
{
    public class AfterRowFilterChangedEventArgs : EventArgs
    {
        public AfterRowFilterChangedEventArgs(UltraGridColumn column, ColumnFilter newColumnFilter)
        {
            Column = column;
            NewColumnFilter = newColumnFilter;
        }

        public UltraGridColumn Column { get; private set; }
        public ColumnFilter NewColumnFilter { get; private set; }
    }

    public delegate void AfterRowFilterChangedEventHandler(object sender, AfterRowFilterChangedEventArgs e);
}
