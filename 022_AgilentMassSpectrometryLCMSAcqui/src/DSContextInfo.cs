/*
 * Builds an in-memory typed DataSet of three tables: Context, and SupportedPane and Action as its
 * children. The constructor adds the tables, then two relations from Context.ContextID to each
 * child table's ContextID. The ContextRow helpers follow those relations by name. Each table class
 * makes its primary key from its leading columns. It overrides NewRowFromBuilder, so every row
 * added to Rows is an instance of the typed row class. The typed table properties look their table
 * up by name on every call, so they depend on the TableName each RowTable constructor sets.
 */
using System;
using System.Data;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyContextInfo
{
    /// <summary>
    /// Typed DataSet of the context files: Context rows (ContextID, DisplayName, IsDefault) and, tied to
    /// them by ContextID, their SupportedPane rows (PaneID) and Action rows (ActionID, OwnerID, IsAsynchronous).
    /// Rows with the same key, read from several files, merge into one.
    /// </summary>
    [Serializable]
    public class DSContextInfo : DataSet
    {
        public DSContextInfo()
        {
            DataSetName = "DSContextInfo";
            Tables.Add(new ContextDataTable());
            Tables.Add(new SupportedPaneDataTable());
            Tables.Add(new ActionDataTable());
            // The last argument false means no foreign key constraint is created, so a
            // SupportedPane or Action row whose ContextID has no Context row is still accepted.
            // The relation names must stay equal to the strings used in GetSupportedPaneRows and
            // GetActionRows.
            Relations.Add("Context_SupportedPane", Context.Columns["ContextID"], SupportedPane.Columns["ContextID"], false);
            Relations.Add("Context_Action", Context.Columns["ContextID"], Action.Columns["ContextID"], false);
        }

        public ContextDataTable Context { get { return (ContextDataTable)Tables["Context"]; } }

        public SupportedPaneDataTable SupportedPane { get { return (SupportedPaneDataTable)Tables["SupportedPane"]; } }

        public ActionDataTable Action { get { return (ActionDataTable)Tables["Action"]; } }

        /// <summary>
        /// A table of typed rows, keyed by its first columns.
        /// </summary>
        public abstract class RowTable<TRow> : TypedTableBase<TRow> where TRow : DataRow
        {
            /// <summary>
            /// The columns arrive as alternating name and type pairs, and the first keyCount of
            /// them become the primary key, so key columns must be listed first. For example,
            /// Action with keyCount 2 is keyed on (ContextID, ActionID), and SupportedPane on
            /// (ContextID, PaneID).
            /// </summary>
            protected RowTable(string name, int keyCount, params object[] columns)
            {
                TableName = name;
                for (int i = 0; i < columns.Length; i += 2)
                {
                    Columns.Add((string)columns[i], (Type)columns[i + 1]);
                }
                DataColumn[] key = new DataColumn[keyCount];
                for (int i = 0; i < keyCount; i++)
                {
                    key[i] = Columns[i];
                }
                PrimaryKey = key;
            }

            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Tells the base table which row class it holds; NewRowFromBuilder in each subclass
            /// creates the matching instance.
            /// </summary>
            protected override Type GetRowType() { return typeof(TRow); }
        }

        public class ContextDataTable : RowTable<ContextRow>
        {
            public ContextDataTable() : base("Context", 1, "ContextID", typeof(string), "DisplayName", typeof(string), "IsDefault", typeof(bool)) { }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ContextRow(builder); }
        }

        public class SupportedPaneDataTable : RowTable<SupportedPaneRow>
        {
            public SupportedPaneDataTable() : base("SupportedPane", 2, "ContextID", typeof(string), "PaneID", typeof(string)) { }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new SupportedPaneRow(builder); }
        }

        public class ActionDataTable : RowTable<ActionRow>
        {
            public ActionDataTable() : base("Action", 2, "ContextID", typeof(string), "ActionID", typeof(string), "OwnerID", typeof(string), "IsAsynchronous", typeof(bool)) { }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ActionRow(builder); }
        }

        public class ContextRow : DataRow
        {
            internal ContextRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// The as string cast turns a DBNull cell into null instead of throwing.
            /// </summary>
            public string ContextID { get { return this["ContextID"] as string; } }

            public string DisplayName { get { return this["DisplayName"] as string; } }

            /// <summary>
            /// A direct cast throws on DBNull, so callers check IsIsDefaultNull first when the
            /// column may be empty.
            /// </summary>
            public bool IsDefault { get { return (bool)this["IsDefault"]; } }

            public bool IsIsDefaultNull() { return IsNull("IsDefault"); }

            /// <summary>
            /// Each child DataRow is cast to the typed row, which works because the child table
            /// creates SupportedPaneRow instances; a context with no children gets an empty array.
            /// </summary>
            public SupportedPaneRow[] GetSupportedPaneRows() { return Array.ConvertAll(GetChildRows("Context_SupportedPane"), r => (SupportedPaneRow)r); }

            public ActionRow[] GetActionRows() { return Array.ConvertAll(GetChildRows("Context_Action"), r => (ActionRow)r); }
        }

        public class SupportedPaneRow : DataRow
        {
            internal SupportedPaneRow(DataRowBuilder builder) : base(builder) { }

            public string PaneID { get { return this["PaneID"] as string; } }
        }

        public class ActionRow : DataRow
        {
            internal ActionRow(DataRowBuilder builder) : base(builder) { }

            public string ContextID { get { return this["ContextID"] as string; } }

            public string ActionID { get { return this["ActionID"] as string; } }

            public string OwnerID { get { return this["OwnerID"] as string; } }

            /// <summary>
            /// Like IsDefault, this cast throws on DBNull; use IsIsAsynchronousNull to test first.
            /// </summary>
            public bool IsAsynchronous { get { return (bool)this["IsAsynchronous"]; } }

            public bool IsIsAsynchronousNull() { return IsNull("IsAsynchronous"); }
        }
    }
}
