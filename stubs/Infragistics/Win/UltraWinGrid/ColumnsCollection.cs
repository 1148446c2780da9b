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

        /// <summary>The position of the column of the key; -1 if there is none.</summary>
        public int IndexOf(string key) { return Contains(key) ? IndexOf(this[key]) : -1; }

        protected override string GetKeyForItem(UltraGridColumn item) { return item.Key; }

        /// <summary>The band the columns belong to.</summary>
        internal UltraGridBand Band { get; set; }

        protected override void InsertItem(int index, UltraGridColumn item)
        {
            base.InsertItem(index, item);
            item.Band = Band;
        }

        /// <summary>Adds a new column of the key (and header caption).</summary>
        public UltraGridColumn Add(string key, string caption)
        {
            UltraGridColumn column = new UltraGridColumn(key);
            column.Header.Caption = caption;
            Add(column);
            return column;
        }

        /// <summary>Inserts a new column of the key at the position.</summary>
        public UltraGridColumn Insert(int index, string key)
        {
            UltraGridColumn column = new UltraGridColumn(key);
            Insert(index, column);
            return column;
        }
    }
}
