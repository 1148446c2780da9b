/*
 * Keeps path resolvers in a parent table and their path keys in a child table, joined on
 * PathResolverName by the PathResolver_PathKey relation. A key row is found by the pair of
 * resolver name and key name, and a resolver's keys are read back with GetPathKeyRows. While
 * constraints are enforced, a resolver row has to be added before its keys.
 */
using System.Data;
using Agilent.DataStore;

namespace Agilent.Config
{
    /// <summary>
    /// Typed data set of registered path resolvers and their path keys: a {PathKeyName} in a path is replaced
    /// by what MethodName of ClassName in AssemblyName returns.
    /// </summary>
    public class DSPathResolvers : DataSet
    {
        public DSPathResolvers()
        {
            DataSetName = "DSPathResolvers";
            // Both tables have to be in the data set before the relation below can join their
            // columns.
            Tables.Add(new PathResolverDataTable());
            Tables.Add(new PathKeyDataTable());
            PathResolver.PrimaryKey = new[] { PathResolver.Columns["PathResolverName"] };
            // The key is composite, so the same key name may appear under two different resolvers
            // but not twice under one.
            PathKey.PrimaryKey = new[] { PathKey.Columns["PathResolverName"], PathKey.Columns["PathKeyName"] };
            // Besides the relation, this adds a foreign key constraint: a PathKey row naming an
            // absent resolver is refused, and by default deleting a resolver also deletes its
            // keys.
            Relations.Add("PathResolver_PathKey", PathResolver.Columns["PathResolverName"], PathKey.Columns["PathResolverName"]);
        }

        public PathResolverDataTable PathResolver { get { return (PathResolverDataTable)Tables["PathResolver"]; } }

        public PathKeyDataTable PathKey { get { return (PathKeyDataTable)Tables["PathKey"]; } }

        public override SchemaSerializationMode SchemaSerializationMode { get; set; }

        public class PathResolverDataTable : TypedTable<PathResolverRow>
        {
            public PathResolverDataTable() : base("PathResolver", "PathResolverName", typeof(string)) { }

            /// <summary>
            /// Looks the row up by the primary key and returns null when no resolver has that name.
            /// </summary>
            public PathResolverRow FindByPathResolverName(string pathResolverName) { return (PathResolverRow)Rows.Find(pathResolverName); }

            public PathResolverRow NewPathResolverRow() { return (PathResolverRow)NewRow(); }

            public void AddPathResolverRow(PathResolverRow row) { Rows.Add(row); }
        }

        public class PathResolverRow : TypedRow
        {
            internal PathResolverRow(DataRowBuilder builder) : base(builder) { }

            public string PathResolverName { get { return Get<string>(); } set { Set(value); } }

            /// <summary>
            /// The cast holds because TypedTable reports PathKeyRow as the row type, so the array
            /// is built of that type.
            /// </summary>
            public PathKeyRow[] GetPathKeyRows() { return (PathKeyRow[])GetChildRows("PathResolver_PathKey"); }
        }

        public class PathKeyDataTable : TypedTable<PathKeyRow>
        {
            public PathKeyDataTable() : base("PathKey", "PathResolverName", typeof(string), "PathKeyName", typeof(string), "AssemblyName", typeof(string),
                "ClassName", typeof(string), "MethodName", typeof(string)) { }

            /// <summary>
            /// The values go in key order, resolver name first, then key name.
            /// </summary>
            public PathKeyRow FindByPathResolverNamePathKeyName(string pathResolverName, string pathKeyName) { return (PathKeyRow)Rows.Find(new object[] { pathResolverName, pathKeyName }); }

            public PathKeyRow NewPathKeyRow() { return (PathKeyRow)NewRow(); }

            public void AddPathKeyRow(PathKeyRow row) { Rows.Add(row); }
        }

        public class PathKeyRow : TypedRow
        {
            internal PathKeyRow(DataRowBuilder builder) : base(builder) { }

            public string PathResolverName { get { return Get<string>(); } set { Set(value); } }

            public string PathKeyName { get { return Get<string>(); } set { Set(value); } }

            public string AssemblyName { get { return Get<string>(); } set { Set(value); } }

            public string ClassName { get { return Get<string>(); } set { Set(value); } }

            public string MethodName { get { return Get<string>(); } set { Set(value); } }
        }
    }
}
