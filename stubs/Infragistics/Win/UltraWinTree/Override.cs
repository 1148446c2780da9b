// Stand-in for the third-party UI suite's tree display settings of a tree or of a node collection (Sort sorts the
// collection's nodes by text).
using System;

namespace Infragistics.Win.UltraWinTree
{
    public class Override
    {
        SortType sort;

        /// <summary>Told when Sort changes (the node collection the settings belong to).</summary>
        internal Action SortChanged;

        public SortType Sort
        {
            get { return sort; }
            set
            {
                sort = value;
                if (SortChanged != null)
                    SortChanged();
            }
        }

        public CellClickAction CellClickAction { get; set; }
        public SelectType SelectionType { get; set; }
    }
}
