/*
 * Builds a typed DataSet with one Pane table. The table has five string columns and two int
 * priority columns, and it creates PaneRow objects through NewRowFromBuilder. The table also
 * implements IEnumerable<PaneRow>, so callers can foreach over typed rows without casting Rows
 * themselves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition.DataSets
{
    /// <summary>
    /// Typed data set of the pane definition files (Core_Panelist.xml and a technique's App_Panelist.xml):
    /// each pane's id, display name, assembly, class, tooltip and start-up and shut-down priorities.
    /// </summary>
    public class PaneList : DataSet
    {
        public PaneList()
        {
            DataSetName = "PaneList";
            Tables.Add(new PaneDataTable());
        }

        public PaneDataTable Pane { get { return (PaneDataTable)Tables["Pane"]; } }

        /// <summary>
        /// DataTable is not enumerable itself, so this interface is what enables foreach and LINQ
        /// over the panes.
        /// </summary>
        public class PaneDataTable : DataTable, IEnumerable<PaneRow>
        {
            public PaneDataTable() : base("Pane")
            {
                foreach (string column in new[] { "Id", "DisplayName", "Assembly", "ClassName", "ToolTip" })
                    Columns.Add(column, typeof(string));
                // Both priorities are int and may be DBNull, so callers check
                // IsStartupPriorityNull or IsShutdownPriorityNull before reading.
                Columns.Add("StartupPriority", typeof(int));
                Columns.Add("ShutdownPriority", typeof(int));
            }

            protected override Type GetRowType() { return typeof(PaneRow); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new PaneRow(builder); }

            /// <summary>
            /// Yields every entry in Rows, including rows marked deleted but not yet accepted.
            /// Reading fields from such a row throws.
            /// </summary>
            public IEnumerator<PaneRow> GetEnumerator()
            {
                foreach (PaneRow row in Rows)
                    yield return row;
            }

            IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
        }

        public class PaneRow : DataRow
        {
            public PaneRow(DataRowBuilder builder) : base(builder) { }

            public string Id { get { return (string)this["Id"]; } }
            /// <summary>
            /// DisplayName and ToolTip use as string, so a missing value reads as null. Id,
            /// Assembly and ClassName cast, so DBNull there throws.
            /// </summary>
            public string DisplayName { get { return this["DisplayName"] as string; } }
            public string Assembly { get { return (string)this["Assembly"]; } }
            public string ClassName { get { return (string)this["ClassName"]; } }
            public string ToolTip { get { return this["ToolTip"] as string; } }
            /// <summary>
            /// Unboxing DBNull to int throws, which is why the Is...Null methods below exist.
            /// </summary>
            public int StartupPriority { get { return (int)this["StartupPriority"]; } }
            public int ShutdownPriority { get { return (int)this["ShutdownPriority"]; } }

            public bool IsStartupPriorityNull() { return IsNull("StartupPriority"); }
            public bool IsShutdownPriorityNull() { return IsNull("ShutdownPriority"); }
        }
    }
}
