// Stand-in for the third-party UI suite's drop-down event data.
using System;

namespace Infragistics.Win.UltraWinGrid
{
    public class DropDownEventArgs : EventArgs
    {
        public DropDownEventArgs() { }

        public DropDownEventArgs(object owner) { Owner = owner; }

        /// <summary>The grid whose cell the list belongs to (null: none).</summary>
        public object Owner { get; private set; }
    }
}
