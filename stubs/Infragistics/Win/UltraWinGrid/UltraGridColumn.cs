// Stand-in for the third-party UI suite's grid column: a field of the bound rows (by key), shown unless hidden, with its
// header, width and sort setting.
using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
    public class UltraGridColumn
    {
        public ColumnAutoSizeMode AutoSizeMode { get; set; }
        public UltraGridColumn(string key) { Key = key; Width = 100; Header = new ColumnHeader { Caption = key, Column = this }; }

        public UltraGridColumn(string key, int index) : this(key) { }

        public UltraGridColumn(string key, int index, object valueList, int sortIndex, SortIndicator sortIndicator, bool hidden) : this(key)
        {
            SortIndicator = sortIndicator;
            Hidden = hidden;
        }

        public string Key { get; private set; }

        /// <summary>The column's key.</summary>
        public override string ToString() { return Key; }
        public ColumnHeader Header { get; private set; }
        public int Width { get; set; }
        public RowLayoutColumnInfo RowLayoutColumnInfo { get; } = new RowLayoutColumnInfo();
        public DefaultableBoolean CellMultiLine { get; set; }
        bool hidden;
        /// <summary>Whether the column is left out of the grid's view (a change redraws its grid).</summary>
        public bool Hidden { get { return hidden; } set { hidden = value; Band?.Grid?.UpdateView(); } }
        public DefaultableBoolean AllowRowFiltering { get; set; }
        public Type DataType { get; set; }
        public SortIndicator SortIndicator { get; set; }
        public SortComparisonType SortComparisonType { get; set; }
        public System.Collections.IComparer SortComparer { get; set; }
        public DefaultableBoolean AllowGroupBy { get; set; }
        public AllowRowSummaries AllowRowSummaries { get; set; }
        public bool AutoEdit { get; set; }
        public Activation CellActivation { get; set; }
        public CellClickAction CellClickAction { get; set; }
        public Nullable Nullable { get; set; }
        /// <summary>The .NET format string the cells' values are shown with.</summary>
        public string Format { get; set; }
        public Appearance CellAppearance { get; set; } = new Appearance();
        public IMergedCellEvaluator MergedCellEvaluator { get; set; }
        /// <summary>How the column's cells are edited, and the values a drop-down offers.</summary>
        public ColumnStyle Style { get; set; }
        public IValueList ValueList { get; set; }
        public UltraGridBand Band { get; internal set; }

        /// <summary>The column's position among its band's columns.</summary>
        public int Index { get { return Band == null ? -1 : Band.Columns.IndexOf(this); } }

        /// <summary>The field of the bound rows the column shows (set on binding).</summary>
        internal PropertyDescriptor Property { get; set; }

        public int MinWidth { get; set; }
        public int MaxWidth { get; set; }

        /// <summary>Whether the column shows a field of the bound rows (false for a column added by code).</summary>
        public bool IsBound { get { return Property != null; } }

        /// <summary>The value a new row's cell starts with.</summary>
        public object DefaultCellValue { get; set; }

        /// <summary>A column is read-only when its cells can't be edited or its field can't be set.</summary>
        public bool IsReadOnly { get { return CellActivation != Activation.AllowEdit || (Property != null && Property.IsReadOnly); } }

        public MergedCellStyle MergedCellStyle { get; set; }
        public Appearance MergedCellAppearance { get; set; } = new Appearance();
    }
}
