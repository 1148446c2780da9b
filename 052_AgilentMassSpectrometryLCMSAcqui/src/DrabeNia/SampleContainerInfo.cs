/*
 * Loads the sample container catalogue into six text tables chained by relations: ContainerGroup
 * to SupportedLocations to Location to SupportedContainers to Container, plus ContainerType to
 * ContainerGroup. The constructor adds all the tables and then relates each pair on their shared
 * ID column. Each row type walks one step along the chain with a Get…Rows method that looks the
 * relation up by name through Children. Both Relate and Children build that name as parent table
 * name, underscore, child table name, so the two must stay in step.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.DrabeNia
{
    using System;
    using System.Data;
    using System.Linq;

    /// <summary>
    /// The sample container catalogue (Configuration\System\Core\SampleContainerInfo.xml) as a typed data set: container
    /// groups, the locations each group supports, the containers each location takes, and the container types (tray
    /// types a sampler reports) with the group each belongs to. The tables are related by their ID columns.
    /// </summary>
    [Serializable]
    public class SampleContainerInfo : DataSet
    {
        public SampleContainerInfo()
        {
            DataSetName = "SampleContainerInfo";
            // Each property is assigned inside Tables.Add so it is set before Relate reads it. The
            // tables must also belong to this set before Relations.Add accepts a relation between
            // them.
            Tables.Add(ContainerGroup = new ContainerGroupDataTable());
            Tables.Add(SupportedLocations = new SupportedLocationsDataTable());
            Tables.Add(Location = new LocationDataTable());
            Tables.Add(SupportedContainers = new SupportedContainersDataTable());
            Tables.Add(Container = new ContainerDataTable());
            Tables.Add(ContainerType = new ContainerTypeDataTable());
            Relate(ContainerGroup, SupportedLocations, "ContainerGroupID");
            Relate(SupportedLocations, Location, "LocationID");
            Relate(Location, SupportedContainers, "LocationID");
            Relate(SupportedContainers, Container, "ContainerID");
            // Here ContainerType is the parent, so a type row navigates to its group and not the
            // other way round.
            Relate(ContainerType, ContainerGroup, "ContainerGroupID");
        }

        public ContainerGroupDataTable ContainerGroup { get; private set; }
        public SupportedLocationsDataTable SupportedLocations { get; private set; }
        public LocationDataTable Location { get; private set; }
        public SupportedContainersDataTable SupportedContainers { get; private set; }
        public ContainerDataTable Container { get; private set; }
        public ContainerTypeDataTable ContainerType { get; private set; }

        void Relate(DataTable parent, DataTable child, string column)
        {
            // createConstraints is false, so no unique or foreign key constraint is made.
            // Duplicate parent IDs and child rows without a parent therefore load without error.
            Relations.Add(new DataRelation(parent.TableName + "_" + child.TableName, parent.Columns[column], child.Columns[column], false));
        }

        static T[] Children<T>(DataRow row, string childTable) where T : DataRow
        {
            // For example, a ContainerGroup row with childTable "SupportedLocations" looks up the
            // relation ContainerGroup_SupportedLocations and returns the rows that share its
            // ContainerGroupID. An unknown relation name makes GetChildRows throw.
            return row.GetChildRows(row.Table.TableName + "_" + childTable).Cast<T>().ToArray();
        }

        /// <summary>A table of text columns whose rows are of type TRow.</summary>
        public abstract class Table<TRow> : DataTable where TRow : DataRow
        {
            /// <summary>
            /// Every column is typed as string, so numeric and flag values such as Rows, Columns
            /// and IsVial stay as text for callers to parse.
            /// </summary>
            protected Table(string name, params string[] columns) : base(name)
            {
                foreach (string column in columns)
                    Columns.Add(column, typeof(string));
            }

            /// <summary>
            /// Tells DataTable which row class the table holds; each concrete table still builds
            /// that class in NewRowFromBuilder.
            /// </summary>
            protected override Type GetRowType() { return typeof(TRow); }
        }

        /// <summary>A row whose columns are read as text (null where empty).</summary>
        public abstract class Row : DataRow
        {
            protected Row(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// A column that was never set reads as null here, not as an empty string.
            /// </summary>
            protected string Text(string column) { return IsNull(column) ? null : (string)this[column]; }
        }

        public class ContainerGroupDataTable : Table<ContainerGroupRow>
        {
            public ContainerGroupDataTable() : base("ContainerGroup", "ContainerGroupID", "GroupName", "VialTray") { }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ContainerGroupRow(builder); }
        }

        public class SupportedLocationsDataTable : Table<SupportedLocationsRow>
        {
            public SupportedLocationsDataTable() : base("SupportedLocations", "ContainerGroupID", "LocationID") { }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new SupportedLocationsRow(builder); }
        }

        public class LocationDataTable : Table<LocationRow>
        {
            public LocationDataTable() : base("Location", "LocationID", "Name") { }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new LocationRow(builder); }
        }

        public class SupportedContainersDataTable : Table<SupportedContainersRow>
        {
            public SupportedContainersDataTable() : base("SupportedContainers", "LocationID", "ContainerID") { }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new SupportedContainersRow(builder); }
        }

        public class ContainerDataTable : Table<ContainerRow>
        {
            public ContainerDataTable() : base("Container", "ContainerID", "Name", "Rows", "Columns", "IsVial") { }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ContainerRow(builder); }
        }

        public class ContainerTypeDataTable : Table<ContainerTypeRow>
        {
            public ContainerTypeDataTable() : base("ContainerType", "ContainerTypeID", "ContainerGroupID") { }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ContainerTypeRow(builder); }
        }

        public class ContainerGroupRow : Row
        {
            internal ContainerGroupRow(DataRowBuilder builder) : base(builder) { }
            public string ContainerGroupID { get { return Text("ContainerGroupID"); } }
            public string GroupName { get { return Text("GroupName"); } }
            public string VialTray { get { return Text("VialTray"); } }
            /// <summary>
            /// Returns the SupportedLocations rows that share this group's ContainerGroupID, or an
            /// empty array when there are none.
            /// </summary>
            public SupportedLocationsRow[] GetSupportedLocationsRows() { return Children<SupportedLocationsRow>(this, "SupportedLocations"); }
        }

        public class SupportedLocationsRow : Row
        {
            internal SupportedLocationsRow(DataRowBuilder builder) : base(builder) { }
            public string LocationID { get { return Text("LocationID"); } }
            /// <summary>
            /// SupportedLocations is the parent in this relation, so a Location row used by several
            /// groups is reached from each group's SupportedLocations row.
            /// </summary>
            public LocationRow[] GetLocationRows() { return Children<LocationRow>(this, "Location"); }
        }

        public class LocationRow : Row
        {
            internal LocationRow(DataRowBuilder builder) : base(builder) { }
            public string LocationID { get { return Text("LocationID"); } }
            public string Name { get { return Text("Name"); } }
            public SupportedContainersRow[] GetSupportedContainersRows() { return Children<SupportedContainersRow>(this, "SupportedContainers"); }
        }

        public class SupportedContainersRow : Row
        {
            internal SupportedContainersRow(DataRowBuilder builder) : base(builder) { }
            public string ContainerID { get { return Text("ContainerID"); } }
            /// <summary>
            /// Returns the Container rows with this row's ContainerID. Because no constraints
            /// exist, there may be more than one.
            /// </summary>
            public ContainerRow[] GetContainersRows() { return Children<ContainerRow>(this, "Container"); }
        }

        public class ContainerRow : Row
        {
            internal ContainerRow(DataRowBuilder builder) : base(builder) { }
            public string ContainerID { get { return Text("ContainerID"); } }
            public string Name { get { return Text("Name"); } }
            public string Rows { get { return Text("Rows"); } }
            public string Columns { get { return Text("Columns"); } }
            public string IsVial { get { return Text("IsVial"); } }
        }

        public class ContainerTypeRow : Row
        {
            internal ContainerTypeRow(DataRowBuilder builder) : base(builder) { }
            public string ContainerTypeID { get { return Text("ContainerTypeID"); } }
            /// <summary>
            /// Returned as an array because, without constraints, several groups may share the
            /// ContainerGroupID.
            /// </summary>
            public ContainerGroupRow[] GetContainerGroupRows() { return Children<ContainerGroupRow>(this, "ContainerGroup"); }
        }
    }
}
