/*
 * Builds in code the typed data set a worklist report's template binds to: three tables created in
 * the constructor and reached by name through the typed properties. Each table overrides
 * GetRowType and NewRowFromBuilder, so NewRow returns its own row class; the casts in the indexers
 * and add methods depend on that. A caller fills WorklistInfo with AddWorklistInfoRow, then builds
 * JobRow rows with NewJobRowRow, sets their cells and adds them with AddJobRowRow. It writes the
 * instrument name into the single Params row the constructor already added.
 */
using System;
using System.Data;

namespace Agilent.MassSpectrometry.LCMSAcquisition.RalveRel.RdlReports
{
    /// <summary>
    /// The worklist report's data (the data set its template binds to): the worklist's name (WorklistInfo), one JobRow a
    /// cell of the worklist (column, its order, the row group it belongs to, its value, whether the row is a script) and
    /// the report's parameters (Params: one row, the instrument's name).
    /// </summary>
    [Serializable]
    public class WorklistReport : DataSet
    {
        public WorklistReport()
        {
            DataSetName = "WorklistReport";
            Tables.Add(new WorklistInfoDataTable());
            Tables.Add(new JobRowDataTable());
            Tables.Add(new ParamsDataTable());
            // Params holds one row from construction, so callers set Params[0].InstrumentName
            // rather than adding a row. Until set, that cell is DBNull and reads back as null.
            Params.Rows.Add(Params.NewRow());
        }

        /// <summary>
        /// Returns null if no table of this name exists in Tables.
        /// </summary>
        public WorklistInfoDataTable WorklistInfo { get { return (WorklistInfoDataTable)Tables["WorklistInfo"]; } }

        public JobRowDataTable JobRow { get { return (JobRowDataTable)Tables["JobRow"]; } }

        public ParamsDataTable Params { get { return (ParamsDataTable)Tables["Params"]; } }

        public class WorklistInfoDataTable : DataTable
        {
            public WorklistInfoDataTable() : base("WorklistInfo")
            {
                Columns.Add("WorklistPath", typeof(string));
                Columns.Add("WorklistInfo_Id", typeof(string));
            }

            public int Count { get { return Rows.Count; } }

            public WorklistInfoRow this[int index] { get { return (WorklistInfoRow)Rows[index]; } }

            public WorklistInfoRow AddWorklistInfoRow(string worklistPath, string worklistInfoId)
            {
                WorklistInfoRow row = (WorklistInfoRow)NewRow();
                row.WorklistPath = worklistPath;
                // WorklistInfo_Id has no typed property, so it is written by column name.
                row["WorklistInfo_Id"] = worklistInfoId;
                Rows.Add(row);
                return row;
            }

            protected override Type GetRowType() { return typeof(WorklistInfoRow); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new WorklistInfoRow(builder); }
        }

        public class WorklistInfoRow : DataRow
        {
            internal WorklistInfoRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// The as string cast turns a DBNull cell into null instead of throwing.
            /// </summary>
            public string WorklistPath { get { return this["WorklistPath"] as string; } set { this["WorklistPath"] = value; } }
        }

        public class JobRowDataTable : DataTable
        {
            public JobRowDataTable() : base("JobRow")
            {
                Columns.Add("ColumnId", typeof(string));
                Columns.Add("Column", typeof(string));
                Columns.Add("ColumnOrder", typeof(int));
                Columns.Add("GroupId", typeof(long));
                Columns.Add("ScriptGroupId", typeof(int));
                Columns.Add("Value", typeof(string));
                // IsScript defaults to false, so the (bool) cast in the IsScript getter works on
                // rows that never set it. The other value-type columns have no default.
                Columns.Add("IsScript", typeof(bool)).DefaultValue = false;
            }

            public int Count { get { return Rows.Count; } }

            public JobRowRow this[int index] { get { return (JobRowRow)Rows[index]; } }

            public JobRowRow NewJobRowRow() { return (JobRowRow)NewRow(); }

            public void AddJobRowRow(JobRowRow row) { Rows.Add(row); }

            protected override Type GetRowType() { return typeof(JobRowRow); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new JobRowRow(builder); }
        }

        public class JobRowRow : DataRow
        {
            internal JobRowRow(DataRowBuilder builder) : base(builder) { }

            public string ColumnId { get { return this["ColumnId"] as string; } set { this["ColumnId"] = value; } }

            public string Column { get { return this["Column"] as string; } set { this["Column"] = value; } }

            /// <summary>
            /// ColumnOrder, GroupId and ScriptGroupId cast the cell directly, so reading one that
            /// was never set throws InvalidCastException on DBNull.
            /// </summary>
            public int ColumnOrder { get { return (int)this["ColumnOrder"]; } set { this["ColumnOrder"] = value; } }

            public long GroupId { get { return (long)this["GroupId"]; } set { this["GroupId"] = value; } }

            public int ScriptGroupId { get { return (int)this["ScriptGroupId"]; } set { this["ScriptGroupId"] = value; } }

            /// <summary>
            /// A null Value is stored as DBNull and reads back as null through the as string cast.
            /// </summary>
            public string Value { get { return this["Value"] as string; } set { this["Value"] = (object)value ?? DBNull.Value; } }

            public bool IsScript { get { return (bool)this["IsScript"]; } set { this["IsScript"] = value; } }
        }

        public class ParamsDataTable : DataTable
        {
            public ParamsDataTable() : base("Params")
            {
                Columns.Add("InstrumentName", typeof(string));
            }

            /// <summary>
            /// ParamsDataTable has no add method; index 0 is the row the constructor added.
            /// </summary>
            public ParamsRow this[int index] { get { return (ParamsRow)Rows[index]; } }

            protected override Type GetRowType() { return typeof(ParamsRow); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ParamsRow(builder); }
        }

        public class ParamsRow : DataRow
        {
            internal ParamsRow(DataRowBuilder builder) : base(builder) { }

            public string InstrumentName { get { return this["InstrumentName"] as string; } set { this["InstrumentName"] = value; } }
        }
    }
}
