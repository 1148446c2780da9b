/*
 * Holds the actuals pane's saved state in five tables, and only Actuals has a key, UniqueId. Each
 * table derives from the nested Table class, which builds its columns from triples of name, type
 * and default, so a new row starts with those defaults, for example Sort at 0 and Version at
 * "1.0". Row properties read columns with the Field extension and write them through the indexer,
 * so reading an empty column as a value type throws; callers check the Is...Null methods first
 * where they exist.
 */
using System;
using System.Data;

namespace Agilent.MassSpectrometry.LCMSAcquisition.SelriTra
{
    /// <summary>
    /// Typed data set of the actuals pane (saved as ActualPaneData.xml): the chosen actuals with their colours, limits
    /// and order, the grid's column widths, the device tree's expanded nodes and the colour dialog's custom colours.
    /// </summary>
    public class DSActuals : DataSet
    {
        public DSActuals()
        {
            DataSetName = "DSActuals";
            // The tables are later reached only by these names, so each table's name below must
            // match its property.
            Tables.AddRange(new DataTable[] { new ActualsDataTable(), new VersionInfoDataTable(), new GridInfoDataTable(), new TreeInfoDataTable(), new CustomColorsDataTable() });
        }

        public ActualsDataTable Actuals { get { return (ActualsDataTable)Tables["Actuals"]; } }
        public VersionInfoDataTable VersionInfo { get { return (VersionInfoDataTable)Tables["VersionInfo"]; } }
        public GridInfoDataTable GridInfo { get { return (GridInfoDataTable)Tables["GridInfo"]; } }
        public TreeInfoDataTable TreeInfo { get { return (TreeInfoDataTable)Tables["TreeInfo"]; } }
        public CustomColorsDataTable CustomColors { get { return (CustomColorsDataTable)Tables["CustomColors"]; } }

        /// <summary>A table of typed rows: its columns (name, type, default) and the row class.</summary>
        public abstract class Table<TRow> : TypedTableBase<TRow> where TRow : DataRow
        {
            protected Table(string name, params object[] columns)
            {
                TableName = name;
                // Steps by three, so the list must hold whole triples or the read past its end
                // throws; a null default becomes DBNull, so such a column starts empty, while
                // ("Sort", int, 0) gives Sort a default of 0.
                for (int i = 0; i < columns.Length; i += 3)
                    Columns.Add((string)columns[i], (Type)columns[i + 1]).DefaultValue = columns[i + 2] ?? DBNull.Value;
            }

            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// NewRow fills in the column defaults, so the typed row comes back with Sort already
            /// at 0, for example.
            /// </summary>
            public TRow NewTypedRow() { return (TRow)NewRow(); }

            protected override Type GetRowType() { return typeof(TRow); }

            /// <summary>
            /// Uses the public constructor that takes the builder, so each row class here needs a
            /// public constructor of that shape.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return (DataRow)Activator.CreateInstance(typeof(TRow), builder); }
        }

        public class ActualsDataTable : Table<ActualsRow>
        {
            public ActualsDataTable() : base("Actuals",
                "UniqueId", typeof(string), null, "ActualId", typeof(string), null, "DeviceId", typeof(string), null,
                "Parameter", typeof(string), null, "DisplayName", typeof(string), null, "Value", typeof(string), null,
                "ActualValue", typeof(string), null, "Unit", typeof(string), null, "ForeColor", typeof(int), null,
                "BackColor", typeof(int), null, "ValueForeColor", typeof(int), null, "ValueBackColor", typeof(int), null,
                "LowerLimit", typeof(decimal), null, "UpperLimit", typeof(decimal), null, "Sort", typeof(int), 0,
                "Selected", typeof(bool), null, "AllowLimit", typeof(bool), null)
            {
                // While constraints are enforced, a second row with the same UniqueId is refused.
                PrimaryKey = new[] { Columns["UniqueId"] };
            }

            public ActualsRow NewActualsRow() { return NewTypedRow(); }
            public void AddActualsRow(ActualsRow row) { Rows.Add(row); }
        }

        public class ActualsRow : DataRow
        {
            public ActualsRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// Field&lt;string&gt; gives null for an empty column.
            /// </summary>
            public string UniqueId { get { return this.Field<string>("UniqueId"); } set { this["UniqueId"] = value; } }
            public string ActualId { get { return this.Field<string>("ActualId"); } set { this["ActualId"] = value; } }
            public string DeviceId { get { return this.Field<string>("DeviceId"); } set { this["DeviceId"] = value; } }
            public string Parameter { get { return this.Field<string>("Parameter"); } set { this["Parameter"] = value; } }
            public string DisplayName { get { return this.Field<string>("DisplayName"); } set { this["DisplayName"] = value; } }
            public string Value { get { return this.Field<string>("Value"); } set { this["Value"] = value; } }
            public string ActualValue { get { return this.Field<string>("ActualValue"); } set { this["ActualValue"] = value; } }
            public string Unit { get { return this.Field<string>("Unit"); } set { this["Unit"] = value; } }
            /// <summary>
            /// The int, decimal and bool properties throw InvalidCastException on an empty column,
            /// and their default is DBNull, so a new row must have them set before they are read.
            /// </summary>
            public int ForeColor { get { return this.Field<int>("ForeColor"); } set { this["ForeColor"] = value; } }
            public int BackColor { get { return this.Field<int>("BackColor"); } set { this["BackColor"] = value; } }
            public int ValueForeColor { get { return this.Field<int>("ValueForeColor"); } set { this["ValueForeColor"] = value; } }
            public int ValueBackColor { get { return this.Field<int>("ValueBackColor"); } set { this["ValueBackColor"] = value; } }
            public decimal LowerLimit { get { return this.Field<decimal>("LowerLimit"); } set { this["LowerLimit"] = value; } }
            public decimal UpperLimit { get { return this.Field<decimal>("UpperLimit"); } set { this["UpperLimit"] = value; } }
            /// <summary>
            /// Sort is the only number that starts at 0, so it can be read on a fresh row.
            /// </summary>
            public int Sort { get { return this.Field<int>("Sort"); } set { this["Sort"] = value; } }
            public bool Selected { get { return this.Field<bool>("Selected"); } set { this["Selected"] = value; } }
            public bool AllowLimit { get { return this.Field<bool>("AllowLimit"); } set { this["AllowLimit"] = value; } }

            /// <summary>
            /// Both limits start empty; these checks and setters let a caller test and clear a
            /// limit without reading LowerLimit or UpperLimit, which would throw.
            /// </summary>
            public bool IsLowerLimitNull() { return IsNull("LowerLimit"); }
            public bool IsUpperLimitNull() { return IsNull("UpperLimit"); }
            public void SetLowerLimitNull() { this["LowerLimit"] = DBNull.Value; }
            public void SetUpperLimitNull() { this["UpperLimit"] = DBNull.Value; }
        }

        /// <summary>The version of the saved selection's layout.</summary>
        public class VersionInfoDataTable : Table<VersionInfoRow>
        {
            /// <summary>
            /// The only column, Version, defaults to "1.0", so a new row holds that value without
            /// being set.
            /// </summary>
            public VersionInfoDataTable() : base("VersionInfo", "Version", typeof(string), "1.0") { }

            public VersionInfoRow NewVersionInfoRow() { return NewTypedRow(); }
            public void AddVersionInfoRow(VersionInfoRow row) { Rows.Add(row); }
        }

        public class VersionInfoRow : DataRow
        {
            /// <summary>
            /// There is no typed property; Version is reached through the DataRow indexer.
            /// </summary>
            public VersionInfoRow(DataRowBuilder builder) : base(builder) { }
        }

        public class GridInfoDataTable : Table<GridInfoRow>
        {
            /// <summary>
            /// These column names are the ones the row properties read, so the two must change
            /// together.
            /// </summary>
            public GridInfoDataTable() : base("GridInfo", "ColumnName", typeof(string), null, "ColumWidth", typeof(int), null) { }

            public GridInfoRow NewGridInfoRow() { return NewTypedRow(); }
            public void AddGridInfoRow(GridInfoRow row) { Rows.Add(row); }
        }

        public class GridInfoRow : DataRow
        {
            public GridInfoRow(DataRowBuilder builder) : base(builder) { }

            public string ColumnName { get { return this.Field<string>("ColumnName"); } set { this["ColumnName"] = value; } }
            public int ColumWidth { get { return this.Field<int>("ColumWidth"); } set { this["ColumWidth"] = value; } }

            /// <summary>
            /// Check this before reading ColumWidth, which throws on an empty column.
            /// </summary>
            public bool IsColumWidthNull() { return IsNull("ColumWidth"); }
        }

        public class TreeInfoDataTable : Table<TreeInfoRow>
        {
            /// <summary>
            /// No key is set, so the same DeviceID can occur in more than one row.
            /// </summary>
            public TreeInfoDataTable() : base("TreeInfo", "DeviceID", typeof(string), null, "DevDisplayName", typeof(string), null, "Expanded", typeof(bool), null) { }

            public TreeInfoRow NewTreeInfoRow() { return NewTypedRow(); }
            public void AddTreeInfoRow(TreeInfoRow row) { Rows.Add(row); }
        }

        public class TreeInfoRow : DataRow
        {
            public TreeInfoRow(DataRowBuilder builder) : base(builder) { }

            public string DeviceID { get { return this.Field<string>("DeviceID"); } set { this["DeviceID"] = value; } }
            public string DevDisplayName { get { return this.Field<string>("DevDisplayName"); } set { this["DevDisplayName"] = value; } }
            /// <summary>
            /// Throws on a row whose Expanded was never set, since the column has no default.
            /// </summary>
            public bool Expanded { get { return this.Field<bool>("Expanded"); } set { this["Expanded"] = value; } }
        }

        public class CustomColorsDataTable : Table<CustomColorsRow>
        {
            /// <summary>
            /// Each row holds one colour as an int; there is no key, so repeated colours are kept
            /// in the order added.
            /// </summary>
            public CustomColorsDataTable() : base("CustomColors", "Color", typeof(int), null) { }

            public CustomColorsRow NewCustomColorsRow() { return NewTypedRow(); }
            public void AddCustomColorsRow(CustomColorsRow row) { Rows.Add(row); }
        }

        public class CustomColorsRow : DataRow
        {
            public CustomColorsRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// Throws like the other int properties when Color is empty.
            /// </summary>
            public int Color { get { return this.Field<int>("Color"); } set { this["Color"] = value; } }
        }
    }
}
