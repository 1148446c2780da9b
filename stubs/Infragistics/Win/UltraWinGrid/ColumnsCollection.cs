// Stand-in for the third-party UI suite's grid band columns, by key (case-insensitive) or position.
using System;
using System.Collections.ObjectModel;

namespace Infragistics.Win.UltraWinGrid
{
    public class ColumnsCollection : KeyedCollection<string, UltraGridColumn>
    {
        public ColumnsCollection() : base(StringComparer.OrdinalIgnoreCase) { }

        public void AddRange(object[] columns)
        {
            foreach (UltraGridColumn column in columns)
                Add(column);
        }

        public bool Exists(string key) { return Contains(key); }

        protected override string GetKeyForItem(UltraGridColumn item) { return item.Key; }

        /// <summary>The band the columns belong to.</summary>
        internal UltraGridBand Band { get; set; }

        protected override void InsertItem(int index, UltraGridColumn item)
        {
            base.InsertItem(index, item);
            item.Band = Band;
        }
    }
}
