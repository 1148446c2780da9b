/*
 * Keeps resolver registrations in a typed DataSet with a single table whose string columns are
 * keyed by KeyName. The constructor builds that table, and the table's overrides make DataTable
 * create ResolverInfoRow objects, which is what lets the casts in ResolverInfo, NewResolverInfoRow
 * and FindByKeyName succeed. Callers get a row from NewResolverInfoRow, set its properties, then
 * add it with AddResolverInfoRow.
 */
using System;
using System.Collections;
using System.Data;

namespace Agilent.MassSpectrometry.Configuration
{
    /// <summary>
    /// Resolver registrations: key name to the assembly, class and method that resolve it.
    /// </summary>
    public class DSResolvers : DataSet
    {
        public DSResolvers()
        {
            DataSetName = "DSResolvers";
            Tables.Add(new ResolverInfoDataTable());
        }

        public override SchemaSerializationMode SchemaSerializationMode { get; set; }

        public ResolverInfoDataTable ResolverInfo
        {
            // The lookup is by table name, so it depends on the "ResolverInfo" name passed to the
            // base constructor.
            get { return (ResolverInfoDataTable)Tables["ResolverInfo"]; }
        }

        public class ResolverInfoDataTable : DataTable, IEnumerable
        {
            public ResolverInfoDataTable() : base("ResolverInfo")
            {
                DataColumn keyName = Columns.Add("KeyName", typeof(string));
                Columns.Add("AssemblyName", typeof(string));
                Columns.Add("ClassName", typeof(string));
                Columns.Add("MethodName", typeof(string));
                // The primary key makes KeyName unique and non-null: adding a second row with the
                // same KeyName throws ConstraintException, and Rows.Find searches this column.
                PrimaryKey = new DataColumn[] { keyName };
            }

            public ResolverInfoRow NewResolverInfoRow() { return (ResolverInfoRow)NewRow(); }

            public void AddResolverInfoRow(ResolverInfoRow row) { Rows.Add(row); }

            /// <summary>
            /// Returns null when no row has that key.
            /// </summary>
            public ResolverInfoRow FindByKeyName(string keyName) { return (ResolverInfoRow)Rows.Find(keyName); }

            public IEnumerator GetEnumerator() { return Rows.GetEnumerator(); }

            /// <summary>
            /// Lets Clone and Copy produce a ResolverInfoDataTable rather than a plain DataTable.
            /// </summary>
            protected override DataTable CreateInstance() { return new ResolverInfoDataTable(); }

            protected override Type GetRowType() { return typeof(ResolverInfoRow); }

            /// <summary>
            /// NewRow builds its rows here.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ResolverInfoRow(builder); }
        }

        public class ResolverInfoRow : DataRow
        {
            internal ResolverInfoRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// An unset column holds DBNull, which the as cast turns into null instead of throwing.
            /// </summary>
            public string KeyName { get { return this["KeyName"] as string; } set { this["KeyName"] = value; } }
            public string AssemblyName { get { return this["AssemblyName"] as string; } set { this["AssemblyName"] = value; } }
            public string ClassName { get { return this["ClassName"] as string; } set { this["ClassName"] = value; } }
            public string MethodName { get { return this["MethodName"] as string; } set { this["MethodName"] = value; } }
        }
    }
}
