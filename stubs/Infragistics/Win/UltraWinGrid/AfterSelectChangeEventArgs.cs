// Stand-in for the third-party UI suite's grid event data: the grid's selection has changed.
using System;

namespace Infragistics.Win.UltraWinGrid
{
    public class AfterSelectChangeEventArgs : EventArgs
    {
        /// <summary>The type of the items whose selection changed: the stand-in grid selects rows only.</summary>
        public Type Type { get { return typeof(UltraGridRow); } }
    }
}
