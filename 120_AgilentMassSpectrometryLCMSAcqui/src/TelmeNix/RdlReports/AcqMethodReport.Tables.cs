/*
 * Stores report data as a typed DataSet. Section, SectionInfo, MethodInfo and Device stand alone,
 * while MSAcqMethod is the parent of sourceParameter, scanSegment, fragmentorRamp, instrumentCurve
 * and chromatogram through the MSAcqMethod_Id column that each of them carries. The data set
 * constructor creates all tables first, then five nested relations that join MSAcqMethod_Id to
 * MSAcqMethod_Id. Each table builds its columns in InitClass when constructed, keeps its own
 * references to them, and finds them again by name in InitVars after a clone. Rows come from the
 * table's factory, so they are its typed row class, and every row change raises the base DataTable
 * event before the table's typed event.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix.RdlReports {
    /// <summary>The rest of the method report's typed data set: its tables, relations and the tables' row events.</summary>
    public partial class AcqMethodReport : global::System.Data.DataSet {
        /// <summary>
        /// Each table field is set once in the constructor and returned by the typed properties, so
        /// those properties need no by-name lookup in Tables and still work if a table's TableName
        /// is changed.
        /// </summary>
        private SectionDataTable tableSection;
        private SectionInfoDataTable tableSectionInfo;
        private MethodInfoDataTable tableMethodInfo;
        private DeviceDataTable tableDevice;
        private MSAcqMethodDataTable tableMSAcqMethod;
        private sourceParameterDataTable tablesourceParameter;
        private scanSegmentDataTable tablescanSegment;
        private fragmentorRampDataTable tablefragmentorRamp;
        private instrumentCurveDataTable tableinstrumentCurve;
        private chromatogramDataTable tablechromatogram;

        /// <summary>
        /// Order matters here: every table is created and added before any relation, because
        /// Relations.Add throws when a relation's columns belong to a table that is not in this
        /// data set.
        /// </summary>
        public AcqMethodReport() {
            // DataSetName and Namespace give the root element name and the XML namespace used when
            // this data set is written with WriteXml or WriteXmlSchema, and read back with
            // ReadXml.
            this.DataSetName = "AcqMethodReport";
            this.Namespace = "http://tempuri.org/AcqMethodReport.xsd";
            // BeginInit and EndInit bracket the whole setup, so the data set finishes its
            // initialization only once every table and relation is in place. Any table or relation
            // added here must stay between the two calls.
            this.BeginInit();
            this.tableSection = new SectionDataTable();
            base.Tables.Add(this.tableSection);
            this.tableSectionInfo = new SectionInfoDataTable();
            base.Tables.Add(this.tableSectionInfo);
            this.tableMethodInfo = new MethodInfoDataTable();
            base.Tables.Add(this.tableMethodInfo);
            this.tableDevice = new DeviceDataTable();
            base.Tables.Add(this.tableDevice);
            this.tableMSAcqMethod = new MSAcqMethodDataTable();
            base.Tables.Add(this.tableMSAcqMethod);
            // sourceParameter and scanSegment are created the same way as the other tables. They
            // must be added before the relations below, which take their MSAcqMethod_Id columns.
            this.tablesourceParameter = new sourceParameterDataTable();
            base.Tables.Add(this.tablesourceParameter);
            this.tablescanSegment = new scanSegmentDataTable();
            base.Tables.Add(this.tablescanSegment);
            this.tablefragmentorRamp = new fragmentorRampDataTable();
            base.Tables.Add(this.tablefragmentorRamp);
            this.tableinstrumentCurve = new instrumentCurveDataTable();
            base.Tables.Add(this.tableinstrumentCurve);
            this.tablechromatogram = new chromatogramDataTable();
            base.Tables.Add(this.tablechromatogram);
            // The false argument creates no unique or foreign key constraint, so a child row whose
            // MSAcqMethod_Id matches no parent is still accepted and simply has no parent. Nested
            // = true writes child rows inside their parent's element in XML, and on reading fills
            // the hidden MSAcqMethod_Id from the enclosing element. Example: with parents of id 0
            // and 1, a sourceParameter row with MSAcqMethod_Id 1 is returned only by
            // GetChildRows("MSAcqMethod_sourceParameter") on the second parent.
            this.Relations.Add(new global::System.Data.DataRelation("MSAcqMethod_sourceParameter", new global::System.Data.DataColumn[] { this.tableMSAcqMethod.MSAcqMethod_IdColumn }, new global::System.Data.DataColumn[] { this.tablesourceParameter.MSAcqMethod_IdColumn }, false) { Nested = true });
            // Without a foreign key constraint nothing cascades: deleting an MSAcqMethod row
            // leaves its scanSegment rows in place, still holding an id that no longer has a
            // parent.
            this.Relations.Add(new global::System.Data.DataRelation("MSAcqMethod_scanSegment", new global::System.Data.DataColumn[] { this.tableMSAcqMethod.MSAcqMethod_IdColumn }, new global::System.Data.DataColumn[] { this.tablescanSegment.MSAcqMethod_IdColumn }, false) { Nested = true });
            // fragmentorRamp links to MSAcqMethod only through MSAcqMethod_Id. Its TimeSegmentId
            // and ScanSegmentIndex have no relation to scanSegment, so matching a ramp row to a
            // segment means comparing those values directly.
            this.Relations.Add(new global::System.Data.DataRelation("MSAcqMethod_fragmentorRamp", new global::System.Data.DataColumn[] { this.tableMSAcqMethod.MSAcqMethod_IdColumn }, new global::System.Data.DataColumn[] { this.tablefragmentorRamp.MSAcqMethod_IdColumn }, false) { Nested = true });
            // GetChildRows and GetParentRow take these relation names as strings, so renaming a
            // relation here breaks every lookup that still uses the old name.
            this.Relations.Add(new global::System.Data.DataRelation("MSAcqMethod_instrumentCurve", new global::System.Data.DataColumn[] { this.tableMSAcqMethod.MSAcqMethod_IdColumn }, new global::System.Data.DataColumn[] { this.tableinstrumentCurve.MSAcqMethod_IdColumn }, false) { Nested = true });
            // For chromatogram the parent key is the only link. Its own chromatogram_Id plays no
            // part in this relation.
            this.Relations.Add(new global::System.Data.DataRelation("MSAcqMethod_chromatogram", new global::System.Data.DataColumn[] { this.tableMSAcqMethod.MSAcqMethod_IdColumn }, new global::System.Data.DataColumn[] { this.tablechromatogram.MSAcqMethod_IdColumn }, false) { Nested = true });
            this.EndInit();
        }

        /// <summary>
        /// These properties return the fields set by the constructor, so after construction they
        /// never return null.
        /// </summary>
        public SectionDataTable Section { get { return this.tableSection; } }
        public SectionInfoDataTable SectionInfo { get { return this.tableSectionInfo; } }
        public MethodInfoDataTable MethodInfo { get { return this.tableMethodInfo; } }
        public DeviceDataTable Device { get { return this.tableDevice; } }
        public MSAcqMethodDataTable MSAcqMethod { get { return this.tableMSAcqMethod; } }
        public sourceParameterDataTable sourceParameter { get { return this.tablesourceParameter; } }
        public scanSegmentDataTable scanSegment { get { return this.tablescanSegment; } }
        public fragmentorRampDataTable fragmentorRamp { get { return this.tablefragmentorRamp; } }
        public instrumentCurveDataTable instrumentCurve { get { return this.tableinstrumentCurve; } }
        public chromatogramDataTable chromatogram { get { return this.tablechromatogram; } }

        /// <summary>
        /// Handler type for the four typed events of the Section table. The sender is the
        /// SectionDataTable that raises the event.
        /// </summary>
        public delegate void SectionRowChangeEventHandler(object sender, SectionRowChangeEvent e);

        /// <summary>
        /// Carries the typed row and the DataRowAction of one change, such as Add, Change, Delete
        /// or Commit. Both are set only by the constructor, because the setters are private.
        /// </summary>
        public class SectionRowChangeEvent : global::System.EventArgs {
            public SectionRowChangeEvent(SectionRow row, global::System.Data.DataRowAction action) { this.Row = row; this.Action = action; }
            public SectionRow Row { get; private set; }
            public global::System.Data.DataRowAction Action { get; private set; }
        }

        /// <summary>
        /// Same pattern for SectionInfo: handlers get a SectionInfoRow rather than a plain DataRow,
        /// so they need no cast.
        /// </summary>
        public delegate void SectionInfoRowChangeEventHandler(object sender, SectionInfoRowChangeEvent e);

        public class SectionInfoRowChangeEvent : global::System.EventArgs {
            public SectionInfoRowChangeEvent(SectionInfoRow row, global::System.Data.DataRowAction action) { this.Row = row; this.Action = action; }
            public SectionInfoRow Row { get; private set; }
            public global::System.Data.DataRowAction Action { get; private set; }
        }

        /// <summary>
        /// Used by the MethodInfoRowChanging, Changed, Deleting and Deleted events of
        /// MethodInfoDataTable.
        /// </summary>
        public delegate void MethodInfoRowChangeEventHandler(object sender, MethodInfoRowChangeEvent e);

        public class MethodInfoRowChangeEvent : global::System.EventArgs {
            public MethodInfoRowChangeEvent(MethodInfoRow row, global::System.Data.DataRowAction action) { this.Row = row; this.Action = action; }
            public MethodInfoRow Row { get; private set; }
            public global::System.Data.DataRowAction Action { get; private set; }
        }

        /// <summary>
        /// During a Deleted event the row a Device handler receives is already marked deleted.
        /// Reading its current values throws DeletedRowInaccessibleException; only the Original
        /// version can still be read.
        /// </summary>
        public delegate void DeviceRowChangeEventHandler(object sender, DeviceRowChangeEvent e);

        public class DeviceRowChangeEvent : global::System.EventArgs {
            public DeviceRowChangeEvent(DeviceRow row, global::System.Data.DataRowAction action) { this.Row = row; this.Action = action; }
            public DeviceRow Row { get; private set; }
            public global::System.Data.DataRowAction Action { get; private set; }
        }

        /// <summary>
        /// For MSAcqMethod, Action tells a newly added parent row (Add) from a later edit of its
        /// values (Change).
        /// </summary>
        public delegate void MSAcqMethodRowChangeEventHandler(object sender, MSAcqMethodRowChangeEvent e);

        public class MSAcqMethodRowChangeEvent : global::System.EventArgs {
            public MSAcqMethodRowChangeEvent(MSAcqMethodRow row, global::System.Data.DataRowAction action) { this.Row = row; this.Action = action; }
            public MSAcqMethodRow Row { get; private set; }
            public global::System.Data.DataRowAction Action { get; private set; }
        }

        /// <summary>
        /// sourceParameter handlers receive a sourceParameterRow, so columns such as the time
        /// segment ones can be read without a cast.
        /// </summary>
        public delegate void sourceParameterRowChangeEventHandler(object sender, sourceParameterRowChangeEvent e);

        public class sourceParameterRowChangeEvent : global::System.EventArgs {
            public sourceParameterRowChangeEvent(sourceParameterRow row, global::System.Data.DataRowAction action) { this.Row = row; this.Action = action; }
            public sourceParameterRow Row { get; private set; }
            public global::System.Data.DataRowAction Action { get; private set; }
        }

        /// <summary>
        /// scanSegment handlers fire once for each changed scan segment row, not once per parent
        /// method.
        /// </summary>
        public delegate void scanSegmentRowChangeEventHandler(object sender, scanSegmentRowChangeEvent e);

        public class scanSegmentRowChangeEvent : global::System.EventArgs {
            public scanSegmentRowChangeEvent(scanSegmentRow row, global::System.Data.DataRowAction action) { this.Row = row; this.Action = action; }
            public scanSegmentRow Row { get; private set; }
            public global::System.Data.DataRowAction Action { get; private set; }
        }

        /// <summary>
        /// fragmentorRamp handlers fire for ramp rows only; a change to the parent MSAcqMethod row
        /// raises the MSAcqMethod events instead.
        /// </summary>
        public delegate void fragmentorRampRowChangeEventHandler(object sender, fragmentorRampRowChangeEvent e);

        public class fragmentorRampRowChangeEvent : global::System.EventArgs {
            public fragmentorRampRowChangeEvent(fragmentorRampRow row, global::System.Data.DataRowAction action) { this.Row = row; this.Action = action; }
            public fragmentorRampRow Row { get; private set; }
            public global::System.Data.DataRowAction Action { get; private set; }
        }

        /// <summary>
        /// instrumentCurve handlers get the typed row, whose Table is always the
        /// instrumentCurveDataTable that raised the event.
        /// </summary>
        public delegate void instrumentCurveRowChangeEventHandler(object sender, instrumentCurveRowChangeEvent e);

        public class instrumentCurveRowChangeEvent : global::System.EventArgs {
            public instrumentCurveRowChangeEvent(instrumentCurveRow row, global::System.Data.DataRowAction action) { this.Row = row; this.Action = action; }
            public instrumentCurveRow Row { get; private set; }
            public global::System.Data.DataRowAction Action { get; private set; }
        }

        /// <summary>
        /// chromatogram handlers see rows whose only columns are the two hidden ids.
        /// </summary>
        public delegate void chromatogramRowChangeEventHandler(object sender, chromatogramRowChangeEvent e);

        public class chromatogramRowChangeEvent : global::System.EventArgs {
            public chromatogramRowChangeEvent(chromatogramRow row, global::System.Data.DataRowAction action) { this.Row = row; this.Action = action; }
            public chromatogramRow Row { get; private set; }
            public global::System.Data.DataRowAction Action { get; private set; }
        }

        public partial class SectionDataTable : global::System.Data.TypedTableBase<SectionRow> {
            /// <summary>
            /// InitClass creates these column fields in the constructor, and InitVars rebinds them
            /// after a clone. Each XColumn property returns one of them, and the SectionRow
            /// properties read through those properties.
            /// </summary>
            private global::System.Data.DataColumn columnSectionName;
            private global::System.Data.DataColumn columnSectionID;
            private global::System.Data.DataColumn columnSectionType;
            private global::System.Data.DataColumn columnParentSectionName;
            private global::System.Data.DataColumn columnParentSectionID;
            private global::System.Data.DataColumn columnParameterName;
            private global::System.Data.DataColumn columnParameterID;
            private global::System.Data.DataColumn columnParameterValue;
            private global::System.Data.DataColumn columnParameterUnit;
            private global::System.Data.DataColumn columnTableName;
            private global::System.Data.DataColumn columnTableID;
            private global::System.Data.DataColumn columnRowIndex;
            private global::System.Data.DataColumn columnModuleDisplayName;
            private global::System.Data.DataColumn columnModuleType;
            private global::System.Data.DataColumn columnDeviceType;
            private global::System.Data.DataColumn columnOrdinal;

            /// <summary>
            /// The table is named Section before any column exists. That name is also the XML
            /// element name of each row that WriteXml writes.
            /// </summary>
            public SectionDataTable() { this.TableName = "Section"; this.BeginInit(); this.InitClass(); this.EndInit(); }

            public global::System.Data.DataColumn SectionNameColumn { get { return this.columnSectionName; } }
            public global::System.Data.DataColumn SectionIDColumn { get { return this.columnSectionID; } }
            public global::System.Data.DataColumn SectionTypeColumn { get { return this.columnSectionType; } }
            public global::System.Data.DataColumn ParentSectionNameColumn { get { return this.columnParentSectionName; } }
            public global::System.Data.DataColumn ParentSectionIDColumn { get { return this.columnParentSectionID; } }
            public global::System.Data.DataColumn ParameterNameColumn { get { return this.columnParameterName; } }
            public global::System.Data.DataColumn ParameterIDColumn { get { return this.columnParameterID; } }
            public global::System.Data.DataColumn ParameterValueColumn { get { return this.columnParameterValue; } }
            public global::System.Data.DataColumn ParameterUnitColumn { get { return this.columnParameterUnit; } }
            public global::System.Data.DataColumn TableNameColumn { get { return this.columnTableName; } }
            public global::System.Data.DataColumn TableIDColumn { get { return this.columnTableID; } }
            public global::System.Data.DataColumn RowIndexColumn { get { return this.columnRowIndex; } }
            public global::System.Data.DataColumn ModuleDisplayNameColumn { get { return this.columnModuleDisplayName; } }
            public global::System.Data.DataColumn ModuleTypeColumn { get { return this.columnModuleType; } }
            public global::System.Data.DataColumn DeviceTypeColumn { get { return this.columnDeviceType; } }
            public global::System.Data.DataColumn OrdinalColumn { get { return this.columnOrdinal; } }
            /// <summary>
            /// Count includes rows marked Deleted that have not yet been accepted, so it can be
            /// higher than the number of rows whose values can still be read.
            /// </summary>
            public int Count { get { return this.Rows.Count; } }
            /// <summary>
            /// The indexer reads Rows directly, so it can return a Deleted row whose values throw
            /// when read. An index outside 0 to Count - 1 throws IndexOutOfRangeException.
            /// </summary>
            public SectionRow this[int index] { get { return (SectionRow)this.Rows[index]; } }
            /// <summary>
            /// The four typed events mirror the base RowChanging, RowChanged, RowDeleting and
            /// RowDeleted events, and they are raised by the overrides at the end of this class.
            /// </summary>
            public event SectionRowChangeEventHandler SectionRowChanging;
            public event SectionRowChangeEventHandler SectionRowChanged;
            public event SectionRowChangeEventHandler SectionRowDeleting;
            public event SectionRowChangeEventHandler SectionRowDeleted;
            /// <summary>
            /// Rows.Add throws if the row belongs to another table or is already in this one, so
            /// the row must come from NewSectionRow on this table and be added only once.
            /// </summary>
            public void AddSectionRow(SectionRow row) { this.Rows.Add(row); }
            /// <summary>
            /// The new row is detached, with DBNull in every column, and it is not counted until
            /// AddSectionRow.
            /// </summary>
            public SectionRow NewSectionRow() { return (SectionRow)this.NewRow(); }
            /// <summary>
            /// Rows.Remove deletes the row and accepts that deletion at once. The row leaves Count
            /// immediately, and the Deleting and Deleted events fire.
            /// </summary>
            public void RemoveSectionRow(SectionRow row) { this.Rows.Remove(row); }
            /// <summary>
            /// base.Clone makes the copy through CreateInstance and gives it this table's schema,
            /// but the copy's column fields can then point at columns it does not hold. InitVars
            /// rebinds them by name; without that call, the typed accessors of the clone's rows
            /// would throw because the column is not in the table.
            /// </summary>
            public override global::System.Data.DataTable Clone() { var cln = (SectionDataTable)base.Clone(); cln.InitVars(); return cln; }
            /// <summary>
            /// The base Clone and Copy call CreateInstance to make the new table, so copies are
            /// SectionDataTable rather than a plain DataTable.
            /// </summary>
            protected override global::System.Data.DataTable CreateInstance() { return new SectionDataTable(); }
            /// <summary>
            /// Every row this table creates, including rows built by ReadXml or by a copy, comes
            /// from here. That is what makes the casts to SectionRow in the indexer and the events
            /// hold.
            /// </summary>
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new SectionRow(builder); }
            /// <summary>
            /// Tells the base DataTable which row class to expect. It must name the same class that
            /// NewRowFromBuilder returns.
            /// </summary>
            protected override global::System.Type GetRowType() { return typeof(SectionRow); }
            /// <summary>
            /// Columns are looked up by name here. A name that differs from the one in InitClass
            /// leaves the field null, and every accessor that uses it then throws.
            /// </summary>
            internal void InitVars() {
                this.columnSectionName = base.Columns["SectionName"];
                this.columnSectionID = base.Columns["SectionID"];
                this.columnSectionType = base.Columns["SectionType"];
                this.columnParentSectionName = base.Columns["ParentSectionName"];
                this.columnParentSectionID = base.Columns["ParentSectionID"];
                this.columnParameterName = base.Columns["ParameterName"];
                this.columnParameterID = base.Columns["ParameterID"];
                this.columnParameterValue = base.Columns["ParameterValue"];
                this.columnParameterUnit = base.Columns["ParameterUnit"];
                this.columnTableName = base.Columns["TableName"];
                this.columnTableID = base.Columns["TableID"];
                this.columnRowIndex = base.Columns["RowIndex"];
                this.columnModuleDisplayName = base.Columns["ModuleDisplayName"];
                this.columnModuleType = base.Columns["ModuleType"];
                this.columnDeviceType = base.Columns["DeviceType"];
                this.columnOrdinal = base.Columns["Ordinal"];
            }
            private void InitClass() {
                // Columns are added in this order, which sets their ordinals (SectionName 0 to
                // Ordinal 15) and the order of elements in written XML. MappingType.Element writes
                // each column as a child element of the row.
                this.columnSectionName = new global::System.Data.DataColumn("SectionName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSectionName);
                this.columnSectionID = new global::System.Data.DataColumn("SectionID", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSectionID);
                this.columnSectionType = new global::System.Data.DataColumn("SectionType", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSectionType);
                this.columnParentSectionName = new global::System.Data.DataColumn("ParentSectionName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnParentSectionName);
                this.columnParentSectionID = new global::System.Data.DataColumn("ParentSectionID", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnParentSectionID);
                this.columnParameterName = new global::System.Data.DataColumn("ParameterName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnParameterName);
                this.columnParameterID = new global::System.Data.DataColumn("ParameterID", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnParameterID);
                this.columnParameterValue = new global::System.Data.DataColumn("ParameterValue", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnParameterValue);
                this.columnParameterUnit = new global::System.Data.DataColumn("ParameterUnit", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnParameterUnit);
                this.columnTableName = new global::System.Data.DataColumn("TableName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTableName);
                this.columnTableID = new global::System.Data.DataColumn("TableID", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTableID);
                // RowIndex is the only long column and Ordinal the only int column; all the others
                // are strings.
                this.columnRowIndex = new global::System.Data.DataColumn("RowIndex", typeof(long), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRowIndex);
                this.columnModuleDisplayName = new global::System.Data.DataColumn("ModuleDisplayName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnModuleDisplayName);
                this.columnModuleType = new global::System.Data.DataColumn("ModuleType", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnModuleType);
                this.columnDeviceType = new global::System.Data.DataColumn("DeviceType", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDeviceType);
                this.columnOrdinal = new global::System.Data.DataColumn("Ordinal", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOrdinal);
            }
            /// <summary>
            /// Each override calls the base first, so handlers on the untyped DataTable event run
            /// before the typed event. ?.Invoke skips the typed event when it has no subscriber.
            /// </summary>
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); this.SectionRowChanged?.Invoke(this, new SectionRowChangeEvent((SectionRow)e.Row, e.Action)); }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); this.SectionRowChanging?.Invoke(this, new SectionRowChangeEvent((SectionRow)e.Row, e.Action)); }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); this.SectionRowDeleted?.Invoke(this, new SectionRowChangeEvent((SectionRow)e.Row, e.Action)); }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); this.SectionRowDeleting?.Invoke(this, new SectionRowChangeEvent((SectionRow)e.Row, e.Action)); }
        }

        public partial class SectionRow : global::System.Data.DataRow {
            /// <summary>
            /// The table is cached in the constructor, so every accessor reaches the typed column
            /// properties without casting Table each time.
            /// </summary>
            private SectionDataTable tableSection;
            /// <summary>
            /// The cast holds because SectionDataTable.NewRowFromBuilder is where this row class is
            /// created.
            /// </summary>
            internal SectionRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableSection = (SectionDataTable)this.Table; }
            public string SectionName {
                // A DBNull value reads as null, so a null result cannot tell an unset column from
                // one set to DBNull; IsNull on the column can.
                get { return this.IsNull(this.tableSection.SectionNameColumn) ? default(string) : (string)this[this.tableSection.SectionNameColumn]; }
                set { this[this.tableSection.SectionNameColumn] = value; }
            }
            public string SectionID {
                get { return this.IsNull(this.tableSection.SectionIDColumn) ? default(string) : (string)this[this.tableSection.SectionIDColumn]; }
                set { this[this.tableSection.SectionIDColumn] = value; }
            }
            public string SectionType {
                get { return this.IsNull(this.tableSection.SectionTypeColumn) ? default(string) : (string)this[this.tableSection.SectionTypeColumn]; }
                set { this[this.tableSection.SectionTypeColumn] = value; }
            }
            public string ParentSectionName {
                get { return this.IsNull(this.tableSection.ParentSectionNameColumn) ? default(string) : (string)this[this.tableSection.ParentSectionNameColumn]; }
                set { this[this.tableSection.ParentSectionNameColumn] = value; }
            }
            public string ParentSectionID {
                get { return this.IsNull(this.tableSection.ParentSectionIDColumn) ? default(string) : (string)this[this.tableSection.ParentSectionIDColumn]; }
                set { this[this.tableSection.ParentSectionIDColumn] = value; }
            }
            public string ParameterName {
                get { return this.IsNull(this.tableSection.ParameterNameColumn) ? default(string) : (string)this[this.tableSection.ParameterNameColumn]; }
                set { this[this.tableSection.ParameterNameColumn] = value; }
            }
            public string ParameterID {
                get { return this.IsNull(this.tableSection.ParameterIDColumn) ? default(string) : (string)this[this.tableSection.ParameterIDColumn]; }
                set { this[this.tableSection.ParameterIDColumn] = value; }
            }
            public string ParameterValue {
                get { return this.IsNull(this.tableSection.ParameterValueColumn) ? default(string) : (string)this[this.tableSection.ParameterValueColumn]; }
                set { this[this.tableSection.ParameterValueColumn] = value; }
            }
            public string ParameterUnit {
                get { return this.IsNull(this.tableSection.ParameterUnitColumn) ? default(string) : (string)this[this.tableSection.ParameterUnitColumn]; }
                set { this[this.tableSection.ParameterUnitColumn] = value; }
            }
            public string TableName {
                get { return this.IsNull(this.tableSection.TableNameColumn) ? default(string) : (string)this[this.tableSection.TableNameColumn]; }
                set { this[this.tableSection.TableNameColumn] = value; }
            }
            public string TableID {
                get { return this.IsNull(this.tableSection.TableIDColumn) ? default(string) : (string)this[this.tableSection.TableIDColumn]; }
                set { this[this.tableSection.TableIDColumn] = value; }
            }
            public long RowIndex {
                // A DBNull RowIndex reads as 0, the same as a stored 0. For example, a new row
                // that was never given a RowIndex returns 0. To tell the two apart, call IsNull
                // with RowIndexColumn.
                get { return this.IsNull(this.tableSection.RowIndexColumn) ? default(long) : (long)this[this.tableSection.RowIndexColumn]; }
                set { this[this.tableSection.RowIndexColumn] = value; }
            }
            public string ModuleDisplayName {
                get { return this.IsNull(this.tableSection.ModuleDisplayNameColumn) ? default(string) : (string)this[this.tableSection.ModuleDisplayNameColumn]; }
                set { this[this.tableSection.ModuleDisplayNameColumn] = value; }
            }
            public string ModuleType {
                get { return this.IsNull(this.tableSection.ModuleTypeColumn) ? default(string) : (string)this[this.tableSection.ModuleTypeColumn]; }
                set { this[this.tableSection.ModuleTypeColumn] = value; }
            }
            public string DeviceType {
                get { return this.IsNull(this.tableSection.DeviceTypeColumn) ? default(string) : (string)this[this.tableSection.DeviceTypeColumn]; }
                set { this[this.tableSection.DeviceTypeColumn] = value; }
            }
            public int Ordinal {
                // Setting any of these properties raises the table's Changing and Changed events
                // only after the row has been added. While the row is detached, its values change
                // without events.
                get { return this.IsNull(this.tableSection.OrdinalColumn) ? default(int) : (int)this[this.tableSection.OrdinalColumn]; }
                set { this[this.tableSection.OrdinalColumn] = value; }
            }
        }

        public partial class SectionInfoDataTable : global::System.Data.TypedTableBase<SectionInfoRow> {
            /// <summary>
            /// The names here are generic (ID, Name, Value, Unit) where Section uses SectionName,
            /// ParameterValue and so on, so copying between the two tables has to map each column
            /// by hand.
            /// </summary>
            private global::System.Data.DataColumn columnID;
            private global::System.Data.DataColumn columnName;
            private global::System.Data.DataColumn columnValue;
            private global::System.Data.DataColumn columnUnit;
            private global::System.Data.DataColumn columnSectionType;
            private global::System.Data.DataColumn columnParentName;
            private global::System.Data.DataColumn columnParentID;
            private global::System.Data.DataColumn columnParentType;
            private global::System.Data.DataColumn columnRowIndex;
            private global::System.Data.DataColumn columnModuleDisplayName;
            private global::System.Data.DataColumn columnModuleType;
            private global::System.Data.DataColumn columnDeviceType;
            private global::System.Data.DataColumn columnOrdinal;
            private global::System.Data.DataColumn columnNameAlignment;
            private global::System.Data.DataColumn columnValueAlignment;

            public SectionInfoDataTable() { this.TableName = "SectionInfo"; this.BeginInit(); this.InitClass(); this.EndInit(); }

            public global::System.Data.DataColumn IDColumn { get { return this.columnID; } }
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            public global::System.Data.DataColumn ValueColumn { get { return this.columnValue; } }
            public global::System.Data.DataColumn UnitColumn { get { return this.columnUnit; } }
            public global::System.Data.DataColumn SectionTypeColumn { get { return this.columnSectionType; } }
            public global::System.Data.DataColumn ParentNameColumn { get { return this.columnParentName; } }
            public global::System.Data.DataColumn ParentIDColumn { get { return this.columnParentID; } }
            public global::System.Data.DataColumn ParentTypeColumn { get { return this.columnParentType; } }
            public global::System.Data.DataColumn RowIndexColumn { get { return this.columnRowIndex; } }
            public global::System.Data.DataColumn ModuleDisplayNameColumn { get { return this.columnModuleDisplayName; } }
            public global::System.Data.DataColumn ModuleTypeColumn { get { return this.columnModuleType; } }
            public global::System.Data.DataColumn DeviceTypeColumn { get { return this.columnDeviceType; } }
            public global::System.Data.DataColumn OrdinalColumn { get { return this.columnOrdinal; } }
            public global::System.Data.DataColumn NameAlignmentColumn { get { return this.columnNameAlignment; } }
            public global::System.Data.DataColumn ValueAlignmentColumn { get { return this.columnValueAlignment; } }
            public int Count { get { return this.Rows.Count; } }
            public SectionInfoRow this[int index] { get { return (SectionInfoRow)this.Rows[index]; } }
            public event SectionInfoRowChangeEventHandler SectionInfoRowChanging;
            public event SectionInfoRowChangeEventHandler SectionInfoRowChanged;
            public event SectionInfoRowChangeEventHandler SectionInfoRowDeleting;
            public event SectionInfoRowChangeEventHandler SectionInfoRowDeleted;
            public void AddSectionInfoRow(SectionInfoRow row) { this.Rows.Add(row); }
            public SectionInfoRow NewSectionInfoRow() { return (SectionInfoRow)this.NewRow(); }
            public void RemoveSectionInfoRow(SectionInfoRow row) { this.Rows.Remove(row); }
            /// <summary>
            /// The clone is rebound like the Section table. It belongs to no data set, so it
            /// carries none of the data set's relations.
            /// </summary>
            public override global::System.Data.DataTable Clone() { var cln = (SectionInfoDataTable)base.Clone(); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new SectionInfoDataTable(); }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new SectionInfoRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(SectionInfoRow); }
            /// <summary>
            /// There are fifteen lookups, and every name must match InitClass, including
            /// NameAlignment and ValueAlignment, which are added last.
            /// </summary>
            internal void InitVars() {
                this.columnID = base.Columns["ID"];
                this.columnName = base.Columns["Name"];
                this.columnValue = base.Columns["Value"];
                this.columnUnit = base.Columns["Unit"];
                this.columnSectionType = base.Columns["SectionType"];
                this.columnParentName = base.Columns["ParentName"];
                this.columnParentID = base.Columns["ParentID"];
                this.columnParentType = base.Columns["ParentType"];
                this.columnRowIndex = base.Columns["RowIndex"];
                this.columnModuleDisplayName = base.Columns["ModuleDisplayName"];
                this.columnModuleType = base.Columns["ModuleType"];
                this.columnDeviceType = base.Columns["DeviceType"];
                this.columnOrdinal = base.Columns["Ordinal"];
                this.columnNameAlignment = base.Columns["NameAlignment"];
                this.columnValueAlignment = base.Columns["ValueAlignment"];
            }
            private void InitClass() {
                // ID, Name, Value and Unit come first. ParentType, NameAlignment and
                // ValueAlignment have no counterpart in Section.
                this.columnID = new global::System.Data.DataColumn("ID", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnID);
                this.columnName = new global::System.Data.DataColumn("Name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnValue = new global::System.Data.DataColumn("Value", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnValue);
                this.columnUnit = new global::System.Data.DataColumn("Unit", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUnit);
                this.columnSectionType = new global::System.Data.DataColumn("SectionType", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSectionType);
                this.columnParentName = new global::System.Data.DataColumn("ParentName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnParentName);
                this.columnParentID = new global::System.Data.DataColumn("ParentID", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnParentID);
                this.columnParentType = new global::System.Data.DataColumn("ParentType", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnParentType);
                // RowIndex is long here too, so a value copied from Section's RowIndex needs no
                // conversion.
                this.columnRowIndex = new global::System.Data.DataColumn("RowIndex", typeof(long), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRowIndex);
                this.columnModuleDisplayName = new global::System.Data.DataColumn("ModuleDisplayName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnModuleDisplayName);
                this.columnModuleType = new global::System.Data.DataColumn("ModuleType", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnModuleType);
                this.columnDeviceType = new global::System.Data.DataColumn("DeviceType", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDeviceType);
                this.columnOrdinal = new global::System.Data.DataColumn("Ordinal", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOrdinal);
                // These columns are added after Ordinal, so NameAlignment and ValueAlignment take
                // ordinals 13 and 14 of 15 columns.
                this.columnNameAlignment = new global::System.Data.DataColumn("NameAlignment", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNameAlignment);
                this.columnValueAlignment = new global::System.Data.DataColumn("ValueAlignment", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnValueAlignment);
            }
            /// <summary>
            /// An exception thrown by a typed handler passes out of the row operation that raised
            /// it. Thrown during Changing, it stops the change.
            /// </summary>
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); this.SectionInfoRowChanged?.Invoke(this, new SectionInfoRowChangeEvent((SectionInfoRow)e.Row, e.Action)); }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); this.SectionInfoRowChanging?.Invoke(this, new SectionInfoRowChangeEvent((SectionInfoRow)e.Row, e.Action)); }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); this.SectionInfoRowDeleted?.Invoke(this, new SectionInfoRowChangeEvent((SectionInfoRow)e.Row, e.Action)); }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); this.SectionInfoRowDeleting?.Invoke(this, new SectionInfoRowChangeEvent((SectionInfoRow)e.Row, e.Action)); }
        }

        public partial class SectionInfoRow : global::System.Data.DataRow {
            private SectionInfoDataTable tableSectionInfo;
            /// <summary>
            /// Rows never move between tables, so the table cached here stays valid for the row's
            /// whole life.
            /// </summary>
            internal SectionInfoRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableSectionInfo = (SectionInfoDataTable)this.Table; }
            public string ID {
                // ID is a string column, so ids compare as text. In a sort, "10" comes before "9".
                get { return this.IsNull(this.tableSectionInfo.IDColumn) ? default(string) : (string)this[this.tableSectionInfo.IDColumn]; }
                set { this[this.tableSectionInfo.IDColumn] = value; }
            }
            public string Name {
                get { return this.IsNull(this.tableSectionInfo.NameColumn) ? default(string) : (string)this[this.tableSectionInfo.NameColumn]; }
                set { this[this.tableSectionInfo.NameColumn] = value; }
            }
            public string Value {
                get { return this.IsNull(this.tableSectionInfo.ValueColumn) ? default(string) : (string)this[this.tableSectionInfo.ValueColumn]; }
                set { this[this.tableSectionInfo.ValueColumn] = value; }
            }
            public string Unit {
                get { return this.IsNull(this.tableSectionInfo.UnitColumn) ? default(string) : (string)this[this.tableSectionInfo.UnitColumn]; }
                set { this[this.tableSectionInfo.UnitColumn] = value; }
            }
            public string SectionType {
                get { return this.IsNull(this.tableSectionInfo.SectionTypeColumn) ? default(string) : (string)this[this.tableSectionInfo.SectionTypeColumn]; }
                set { this[this.tableSectionInfo.SectionTypeColumn] = value; }
            }
            public string ParentName {
                get { return this.IsNull(this.tableSectionInfo.ParentNameColumn) ? default(string) : (string)this[this.tableSectionInfo.ParentNameColumn]; }
                set { this[this.tableSectionInfo.ParentNameColumn] = value; }
            }
            public string ParentID {
                get { return this.IsNull(this.tableSectionInfo.ParentIDColumn) ? default(string) : (string)this[this.tableSectionInfo.ParentIDColumn]; }
                set { this[this.tableSectionInfo.ParentIDColumn] = value; }
            }
            public string ParentType {
                get { return this.IsNull(this.tableSectionInfo.ParentTypeColumn) ? default(string) : (string)this[this.tableSectionInfo.ParentTypeColumn]; }
                set { this[this.tableSectionInfo.ParentTypeColumn] = value; }
            }
            public long RowIndex {
                // The long type lets RowIndex hold indices beyond int.MaxValue, and the setter
                // stores the long unchanged.
                get { return this.IsNull(this.tableSectionInfo.RowIndexColumn) ? default(long) : (long)this[this.tableSectionInfo.RowIndexColumn]; }
                set { this[this.tableSectionInfo.RowIndexColumn] = value; }
            }
            public string ModuleDisplayName {
                get { return this.IsNull(this.tableSectionInfo.ModuleDisplayNameColumn) ? default(string) : (string)this[this.tableSectionInfo.ModuleDisplayNameColumn]; }
                set { this[this.tableSectionInfo.ModuleDisplayNameColumn] = value; }
            }
            public string ModuleType {
                get { return this.IsNull(this.tableSectionInfo.ModuleTypeColumn) ? default(string) : (string)this[this.tableSectionInfo.ModuleTypeColumn]; }
                set { this[this.tableSectionInfo.ModuleTypeColumn] = value; }
            }
            public string DeviceType {
                get { return this.IsNull(this.tableSectionInfo.DeviceTypeColumn) ? default(string) : (string)this[this.tableSectionInfo.DeviceTypeColumn]; }
                set { this[this.tableSectionInfo.DeviceTypeColumn] = value; }
            }
            public int Ordinal {
                // This Ordinal is a value stored in the row, not the position of a column
                // (DataColumn.Ordinal). When unset it reads as 0.
                get { return this.IsNull(this.tableSectionInfo.OrdinalColumn) ? default(int) : (int)this[this.tableSectionInfo.OrdinalColumn]; }
                set { this[this.tableSectionInfo.OrdinalColumn] = value; }
            }
            public string NameAlignment {
                // The alignment properties read null when unset, so a reader needs its own default
                // alignment for that case.
                get { return this.IsNull(this.tableSectionInfo.NameAlignmentColumn) ? default(string) : (string)this[this.tableSectionInfo.NameAlignmentColumn]; }
                set { this[this.tableSectionInfo.NameAlignmentColumn] = value; }
            }
            public string ValueAlignment {
                get { return this.IsNull(this.tableSectionInfo.ValueAlignmentColumn) ? default(string) : (string)this[this.tableSectionInfo.ValueAlignmentColumn]; }
                set { this[this.tableSectionInfo.ValueAlignmentColumn] = value; }
            }
        }

        public partial class MethodInfoDataTable : global::System.Data.TypedTableBase<MethodInfoRow> {
            /// <summary>
            /// MethodInfo holds three string columns, all written as elements.
            /// </summary>
            private global::System.Data.DataColumn columnMethodName;
            private global::System.Data.DataColumn columnMethodPath;
            private global::System.Data.DataColumn columnMethodDescription;

            /// <summary>
            /// Same construction order as the other tables: the name first, then the columns inside
            /// BeginInit and EndInit.
            /// </summary>
            public MethodInfoDataTable() { this.TableName = "MethodInfo"; this.BeginInit(); this.InitClass(); this.EndInit(); }

            public global::System.Data.DataColumn MethodNameColumn { get { return this.columnMethodName; } }
            public global::System.Data.DataColumn MethodPathColumn { get { return this.columnMethodPath; } }
            public global::System.Data.DataColumn MethodDescriptionColumn { get { return this.columnMethodDescription; } }
            public int Count { get { return this.Rows.Count; } }
            public MethodInfoRow this[int index] { get { return (MethodInfoRow)this.Rows[index]; } }
            public event MethodInfoRowChangeEventHandler MethodInfoRowChanging;
            public event MethodInfoRowChangeEventHandler MethodInfoRowChanged;
            public event MethodInfoRowChangeEventHandler MethodInfoRowDeleting;
            public event MethodInfoRowChangeEventHandler MethodInfoRowDeleted;
            /// <summary>
            /// Nothing here limits MethodInfo to one row; a second row is added like the first.
            /// </summary>
            public void AddMethodInfoRow(MethodInfoRow row) { this.Rows.Add(row); }
            public MethodInfoRow NewMethodInfoRow() { return (MethodInfoRow)this.NewRow(); }
            public void RemoveMethodInfoRow(MethodInfoRow row) { this.Rows.Remove(row); }
            public override global::System.Data.DataTable Clone() { var cln = (MethodInfoDataTable)base.Clone(); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new MethodInfoDataTable(); }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new MethodInfoRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(MethodInfoRow); }
            /// <summary>
            /// Rebinds the three column fields by name, which Clone needs for the same reason as in
            /// the other tables.
            /// </summary>
            internal void InitVars() {
                this.columnMethodName = base.Columns["MethodName"];
                this.columnMethodPath = base.Columns["MethodPath"];
                this.columnMethodDescription = base.Columns["MethodDescription"];
            }
            private void InitClass() {
                // MethodName, MethodPath and MethodDescription take ordinals 0, 1 and 2.
                this.columnMethodName = new global::System.Data.DataColumn("MethodName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMethodName);
                this.columnMethodPath = new global::System.Data.DataColumn("MethodPath", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMethodPath);
                this.columnMethodDescription = new global::System.Data.DataColumn("MethodDescription", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMethodDescription);
            }
            /// <summary>
            /// These overrides run for every change to a row of this table even when there is no
            /// typed subscriber; only the Invoke is skipped.
            /// </summary>
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); this.MethodInfoRowChanged?.Invoke(this, new MethodInfoRowChangeEvent((MethodInfoRow)e.Row, e.Action)); }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); this.MethodInfoRowChanging?.Invoke(this, new MethodInfoRowChangeEvent((MethodInfoRow)e.Row, e.Action)); }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); this.MethodInfoRowDeleted?.Invoke(this, new MethodInfoRowChangeEvent((MethodInfoRow)e.Row, e.Action)); }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); this.MethodInfoRowDeleting?.Invoke(this, new MethodInfoRowChangeEvent((MethodInfoRow)e.Row, e.Action)); }
        }

        public partial class DeviceDataTable : global::System.Data.TypedTableBase<DeviceRow> {
            /// <summary>
            /// Device has a single column, Name.
            /// </summary>
            private global::System.Data.DataColumn columnName;

            public DeviceDataTable() { this.TableName = "Device"; this.BeginInit(); this.InitClass(); this.EndInit(); }

            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            public int Count { get { return this.Rows.Count; } }
            public DeviceRow this[int index] { get { return (DeviceRow)this.Rows[index]; } }
            public event DeviceRowChangeEventHandler DeviceRowChanging;
            public event DeviceRowChangeEventHandler DeviceRowChanged;
            public event DeviceRowChangeEventHandler DeviceRowDeleting;
            public event DeviceRowChangeEventHandler DeviceRowDeleted;
            /// <summary>
            /// No relation uses Device, so its rows are not linked to MSAcqMethod or to any other
            /// table.
            /// </summary>
            public void AddDeviceRow(DeviceRow row) { this.Rows.Add(row); }
            public DeviceRow NewDeviceRow() { return (DeviceRow)this.NewRow(); }
            public void RemoveDeviceRow(DeviceRow row) { this.Rows.Remove(row); }
            public override global::System.Data.DataTable Clone() { var cln = (DeviceDataTable)base.Clone(); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new DeviceDataTable(); }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new DeviceRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(DeviceRow); }
            internal void InitVars() {
                // With a single column, InitVars only has Name to rebind.
                this.columnName = base.Columns["Name"];
            }
            private void InitClass() {
                // Name has no default value, so a new Device row starts with DBNull in it.
                this.columnName = new global::System.Data.DataColumn("Name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
            }
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); this.DeviceRowChanged?.Invoke(this, new DeviceRowChangeEvent((DeviceRow)e.Row, e.Action)); }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); this.DeviceRowChanging?.Invoke(this, new DeviceRowChangeEvent((DeviceRow)e.Row, e.Action)); }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); this.DeviceRowDeleted?.Invoke(this, new DeviceRowChangeEvent((DeviceRow)e.Row, e.Action)); }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); this.DeviceRowDeleting?.Invoke(this, new DeviceRowChangeEvent((DeviceRow)e.Row, e.Action)); }
        }

        public partial class MSAcqMethodDataTable : global::System.Data.TypedTableBase<MSAcqMethodRow> {
            /// <summary>
            /// MSAcqMethod_Id is the key that all five child tables point at. The other eleven
            /// columns hold method settings.
            /// </summary>
            private global::System.Data.DataColumn columnMSAcqMethod_Id;
            private global::System.Data.DataColumn columnversion;
            private global::System.Data.DataColumn columnDeviceTypeID;
            private global::System.Data.DataColumn columnmsInstrument;
            private global::System.Data.DataColumn columnionSource;
            private global::System.Data.DataColumn columntuneFile;
            private global::System.Data.DataColumn columnstopMode;
            private global::System.Data.DataColumn columnstopTime;
            private global::System.Data.DataColumn columncollisionGasOn;
            private global::System.Data.DataColumn columnAPPILampOn;
            private global::System.Data.DataColumn columnisTimeFilterEnabled;
            private global::System.Data.DataColumn columntimeFilterPeakWidth;

            public MSAcqMethodDataTable() { this.TableName = "MSAcqMethod"; this.BeginInit(); this.InitClass(); this.EndInit(); }

            public global::System.Data.DataColumn MSAcqMethod_IdColumn { get { return this.columnMSAcqMethod_Id; } }
            public global::System.Data.DataColumn versionColumn { get { return this.columnversion; } }
            public global::System.Data.DataColumn DeviceTypeIDColumn { get { return this.columnDeviceTypeID; } }
            public global::System.Data.DataColumn msInstrumentColumn { get { return this.columnmsInstrument; } }
            public global::System.Data.DataColumn ionSourceColumn { get { return this.columnionSource; } }
            public global::System.Data.DataColumn tuneFileColumn { get { return this.columntuneFile; } }
            public global::System.Data.DataColumn stopModeColumn { get { return this.columnstopMode; } }
            public global::System.Data.DataColumn stopTimeColumn { get { return this.columnstopTime; } }
            public global::System.Data.DataColumn collisionGasOnColumn { get { return this.columncollisionGasOn; } }
            public global::System.Data.DataColumn APPILampOnColumn { get { return this.columnAPPILampOn; } }
            public global::System.Data.DataColumn isTimeFilterEnabledColumn { get { return this.columnisTimeFilterEnabled; } }
            public global::System.Data.DataColumn timeFilterPeakWidthColumn { get { return this.columntimeFilterPeakWidth; } }
            public int Count { get { return this.Rows.Count; } }
            /// <summary>
            /// Rows are returned by position, and positions shift when a row is removed.
            /// MSAcqMethod_Id stays with its row, so child rows link by id, never by index.
            /// </summary>
            public MSAcqMethodRow this[int index] { get { return (MSAcqMethodRow)this.Rows[index]; } }
            public event MSAcqMethodRowChangeEventHandler MSAcqMethodRowChanging;
            public event MSAcqMethodRowChangeEventHandler MSAcqMethodRowChanged;
            public event MSAcqMethodRowChangeEventHandler MSAcqMethodRowDeleting;
            public event MSAcqMethodRowChangeEventHandler MSAcqMethodRowDeleted;
            public void AddMSAcqMethodRow(MSAcqMethodRow row) { this.Rows.Add(row); }
            /// <summary>
            /// The auto-increment value of MSAcqMethod_Id is assigned when this creates the row,
            /// before it is added. A value set by hand afterwards replaces it.
            /// </summary>
            public MSAcqMethodRow NewMSAcqMethodRow() { return (MSAcqMethodRow)this.NewRow(); }
            public void RemoveMSAcqMethodRow(MSAcqMethodRow row) { this.Rows.Remove(row); }
            /// <summary>
            /// The clone keeps the column settings, including AutoIncrement and Unique on
            /// MSAcqMethod_Id, but no rows.
            /// </summary>
            public override global::System.Data.DataTable Clone() { var cln = (MSAcqMethodDataTable)base.Clone(); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new MSAcqMethodDataTable(); }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new MSAcqMethodRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(MSAcqMethodRow); }
            internal void InitVars() {
                // Lower-case names such as version and msInstrument should match InitClass
                // exactly. The lookup ignores case only when no exact match exists and the name is
                // unambiguous.
                this.columnMSAcqMethod_Id = base.Columns["MSAcqMethod_Id"];
                this.columnversion = base.Columns["version"];
                this.columnDeviceTypeID = base.Columns["DeviceTypeID"];
                this.columnmsInstrument = base.Columns["msInstrument"];
                this.columnionSource = base.Columns["ionSource"];
                this.columntuneFile = base.Columns["tuneFile"];
                this.columnstopMode = base.Columns["stopMode"];
                this.columnstopTime = base.Columns["stopTime"];
                this.columncollisionGasOn = base.Columns["collisionGasOn"];
                this.columnAPPILampOn = base.Columns["APPILampOn"];
                this.columnisTimeFilterEnabled = base.Columns["isTimeFilterEnabled"];
                this.columntimeFilterPeakWidth = base.Columns["timeFilterPeakWidth"];
            }
            private void InitClass() {
                // MappingType.Hidden keeps MSAcqMethod_Id out of written XML; the nesting of the
                // child rows carries the link instead.
                this.columnMSAcqMethod_Id = new global::System.Data.DataColumn("MSAcqMethod_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnMSAcqMethod_Id);
                // version is unsigned, so a negative value cannot be stored and setting one
                // throws.
                this.columnversion = new global::System.Data.DataColumn("version", typeof(uint), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnversion);
                this.columnDeviceTypeID = new global::System.Data.DataColumn("DeviceTypeID", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDeviceTypeID);
                this.columnmsInstrument = new global::System.Data.DataColumn("msInstrument", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnmsInstrument);
                this.columnionSource = new global::System.Data.DataColumn("ionSource", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnionSource);
                this.columntuneFile = new global::System.Data.DataColumn("tuneFile", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columntuneFile);
                this.columnstopMode = new global::System.Data.DataColumn("stopMode", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnstopMode);
                // stopTime and timeFilterPeakWidth are decimal, so fractional values read from
                // text are stored exactly.
                this.columnstopTime = new global::System.Data.DataColumn("stopTime", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnstopTime);
                // collisionGasOn, APPILampOn and isTimeFilterEnabled are bool columns, written to
                // XML as true or false.
                this.columncollisionGasOn = new global::System.Data.DataColumn("collisionGasOn", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columncollisionGasOn);
                this.columnAPPILampOn = new global::System.Data.DataColumn("APPILampOn", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAPPILampOn);
                this.columnisTimeFilterEnabled = new global::System.Data.DataColumn("isTimeFilterEnabled", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnisTimeFilterEnabled);
                this.columntimeFilterPeakWidth = new global::System.Data.DataColumn("timeFilterPeakWidth", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columntimeFilterPeakWidth);
                // AutoIncrement uses the default seed 0 and step 1, so the first three rows get
                // ids 0, 1 and 2. Children store these values in their own MSAcqMethod_Id.
                this.columnMSAcqMethod_Id.AutoIncrement = true;
                // Unique adds a unique constraint, so two rows with the same id throw
                // ConstraintException while constraints are enforced. The relations rely on
                // distinct ids to give each child a single parent.
                this.columnMSAcqMethod_Id.Unique = true;
            }
            /// <summary>
            /// These typed events fire for parent rows only; changes to child rows raise the events
            /// of their own tables.
            /// </summary>
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); this.MSAcqMethodRowChanged?.Invoke(this, new MSAcqMethodRowChangeEvent((MSAcqMethodRow)e.Row, e.Action)); }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); this.MSAcqMethodRowChanging?.Invoke(this, new MSAcqMethodRowChangeEvent((MSAcqMethodRow)e.Row, e.Action)); }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); this.MSAcqMethodRowDeleted?.Invoke(this, new MSAcqMethodRowChangeEvent((MSAcqMethodRow)e.Row, e.Action)); }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); this.MSAcqMethodRowDeleting?.Invoke(this, new MSAcqMethodRowChangeEvent((MSAcqMethodRow)e.Row, e.Action)); }
        }

        public partial class fragmentorRampDataTable : global::System.Data.TypedTableBase<fragmentorRampRow> {
            /// <summary>
            /// Six columns: the hidden parent key, a device type id, and four decimals.
            /// </summary>
            private global::System.Data.DataColumn columnMSAcqMethod_Id;
            private global::System.Data.DataColumn columnDeviceTypeID;
            private global::System.Data.DataColumn columnTimeSegmentId;
            private global::System.Data.DataColumn columnScanSegmentIndex;
            private global::System.Data.DataColumn columnmz;
            private global::System.Data.DataColumn columnvalue;

            public fragmentorRampDataTable() { this.TableName = "fragmentorRamp"; this.BeginInit(); this.InitClass(); this.EndInit(); }

            public global::System.Data.DataColumn MSAcqMethod_IdColumn { get { return this.columnMSAcqMethod_Id; } }
            public global::System.Data.DataColumn DeviceTypeIDColumn { get { return this.columnDeviceTypeID; } }
            public global::System.Data.DataColumn TimeSegmentIdColumn { get { return this.columnTimeSegmentId; } }
            public global::System.Data.DataColumn ScanSegmentIndexColumn { get { return this.columnScanSegmentIndex; } }
            public global::System.Data.DataColumn mzColumn { get { return this.columnmz; } }
            public global::System.Data.DataColumn valueColumn { get { return this.columnvalue; } }
            public int Count { get { return this.Rows.Count; } }
            public fragmentorRampRow this[int index] { get { return (fragmentorRampRow)this.Rows[index]; } }
            public event fragmentorRampRowChangeEventHandler fragmentorRampRowChanging;
            public event fragmentorRampRowChangeEventHandler fragmentorRampRowChanged;
            public event fragmentorRampRowChangeEventHandler fragmentorRampRowDeleting;
            public event fragmentorRampRowChangeEventHandler fragmentorRampRowDeleted;
            /// <summary>
            /// A row shows up under a parent only if its MSAcqMethod_Id equals that parent's id.
            /// Add does not check this.
            /// </summary>
            public void AddfragmentorRampRow(fragmentorRampRow row) { this.Rows.Add(row); }
            public fragmentorRampRow NewfragmentorRampRow() { return (fragmentorRampRow)this.NewRow(); }
            public void RemovefragmentorRampRow(fragmentorRampRow row) { this.Rows.Remove(row); }
            public override global::System.Data.DataTable Clone() { var cln = (fragmentorRampDataTable)base.Clone(); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new fragmentorRampDataTable(); }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new fragmentorRampRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(fragmentorRampRow); }
            internal void InitVars() {
                this.columnMSAcqMethod_Id = base.Columns["MSAcqMethod_Id"];
                this.columnDeviceTypeID = base.Columns["DeviceTypeID"];
                this.columnTimeSegmentId = base.Columns["TimeSegmentId"];
                this.columnScanSegmentIndex = base.Columns["ScanSegmentIndex"];
                this.columnmz = base.Columns["mz"];
                this.columnvalue = base.Columns["value"];
            }
            private void InitClass() {
                // Unlike the parent's column, this one has neither AutoIncrement nor Unique, so
                // many ramp rows can share the same id.
                this.columnMSAcqMethod_Id = new global::System.Data.DataColumn("MSAcqMethod_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnMSAcqMethod_Id);
                this.columnDeviceTypeID = new global::System.Data.DataColumn("DeviceTypeID", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDeviceTypeID);
                // TimeSegmentId and ScanSegmentIndex are decimal here but long in scanSegment, so
                // comparing them across the two tables needs a conversion, for example 2m against
                // 2L.
                this.columnTimeSegmentId = new global::System.Data.DataColumn("TimeSegmentId", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTimeSegmentId);
                this.columnScanSegmentIndex = new global::System.Data.DataColumn("ScanSegmentIndex", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnScanSegmentIndex);
                this.columnmz = new global::System.Data.DataColumn("mz", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnmz);
                this.columnvalue = new global::System.Data.DataColumn("value", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnvalue);
            }
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); this.fragmentorRampRowChanged?.Invoke(this, new fragmentorRampRowChangeEvent((fragmentorRampRow)e.Row, e.Action)); }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); this.fragmentorRampRowChanging?.Invoke(this, new fragmentorRampRowChangeEvent((fragmentorRampRow)e.Row, e.Action)); }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); this.fragmentorRampRowDeleted?.Invoke(this, new fragmentorRampRowChangeEvent((fragmentorRampRow)e.Row, e.Action)); }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); this.fragmentorRampRowDeleting?.Invoke(this, new fragmentorRampRowChangeEvent((fragmentorRampRow)e.Row, e.Action)); }
        }

        public partial class instrumentCurveDataTable : global::System.Data.TypedTableBase<instrumentCurveRow> {
            /// <summary>
            /// Four columns: the parent key, DeviceTypeID, samplingRate and actualID.
            /// </summary>
            private global::System.Data.DataColumn columnMSAcqMethod_Id;
            private global::System.Data.DataColumn columnDeviceTypeID;
            private global::System.Data.DataColumn columnsamplingRate;
            private global::System.Data.DataColumn columnactualID;

            public instrumentCurveDataTable() { this.TableName = "instrumentCurve"; this.BeginInit(); this.InitClass(); this.EndInit(); }

            public global::System.Data.DataColumn MSAcqMethod_IdColumn { get { return this.columnMSAcqMethod_Id; } }
            public global::System.Data.DataColumn DeviceTypeIDColumn { get { return this.columnDeviceTypeID; } }
            public global::System.Data.DataColumn samplingRateColumn { get { return this.columnsamplingRate; } }
            public global::System.Data.DataColumn actualIDColumn { get { return this.columnactualID; } }
            public int Count { get { return this.Rows.Count; } }
            public instrumentCurveRow this[int index] { get { return (instrumentCurveRow)this.Rows[index]; } }
            public event instrumentCurveRowChangeEventHandler instrumentCurveRowChanging;
            public event instrumentCurveRowChangeEventHandler instrumentCurveRowChanged;
            public event instrumentCurveRowChangeEventHandler instrumentCurveRowDeleting;
            public event instrumentCurveRowChangeEventHandler instrumentCurveRowDeleted;
            /// <summary>
            /// As in the other child tables, a row added with an id that matches no parent is kept
            /// and simply has no parent row.
            /// </summary>
            public void AddinstrumentCurveRow(instrumentCurveRow row) { this.Rows.Add(row); }
            public instrumentCurveRow NewinstrumentCurveRow() { return (instrumentCurveRow)this.NewRow(); }
            public void RemoveinstrumentCurveRow(instrumentCurveRow row) { this.Rows.Remove(row); }
            public override global::System.Data.DataTable Clone() { var cln = (instrumentCurveDataTable)base.Clone(); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new instrumentCurveDataTable(); }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new instrumentCurveRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(instrumentCurveRow); }
            internal void InitVars() {
                this.columnMSAcqMethod_Id = base.Columns["MSAcqMethod_Id"];
                this.columnDeviceTypeID = base.Columns["DeviceTypeID"];
                this.columnsamplingRate = base.Columns["samplingRate"];
                this.columnactualID = base.Columns["actualID"];
            }
            private void InitClass() {
                // The column is hidden and has no AutoIncrement, like every child copy of
                // MSAcqMethod_Id.
                this.columnMSAcqMethod_Id = new global::System.Data.DataColumn("MSAcqMethod_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnMSAcqMethod_Id);
                this.columnDeviceTypeID = new global::System.Data.DataColumn("DeviceTypeID", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDeviceTypeID);
                // samplingRate is decimal, while actualID is stored as a string.
                this.columnsamplingRate = new global::System.Data.DataColumn("samplingRate", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnsamplingRate);
                this.columnactualID = new global::System.Data.DataColumn("actualID", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnactualID);
            }
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); this.instrumentCurveRowChanged?.Invoke(this, new instrumentCurveRowChangeEvent((instrumentCurveRow)e.Row, e.Action)); }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); this.instrumentCurveRowChanging?.Invoke(this, new instrumentCurveRowChangeEvent((instrumentCurveRow)e.Row, e.Action)); }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); this.instrumentCurveRowDeleted?.Invoke(this, new instrumentCurveRowChangeEvent((instrumentCurveRow)e.Row, e.Action)); }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); this.instrumentCurveRowDeleting?.Invoke(this, new instrumentCurveRowChangeEvent((instrumentCurveRow)e.Row, e.Action)); }
        }

        public partial class chromatogramDataTable : global::System.Data.TypedTableBase<chromatogramRow> {
            /// <summary>
            /// chromatogram has only two id columns, and both are hidden.
            /// </summary>
            private global::System.Data.DataColumn columnchromatogram_Id;
            private global::System.Data.DataColumn columnMSAcqMethod_Id;

            public chromatogramDataTable() { this.TableName = "chromatogram"; this.BeginInit(); this.InitClass(); this.EndInit(); }

            public global::System.Data.DataColumn chromatogram_IdColumn { get { return this.columnchromatogram_Id; } }
            public global::System.Data.DataColumn MSAcqMethod_IdColumn { get { return this.columnMSAcqMethod_Id; } }
            public int Count { get { return this.Rows.Count; } }
            public chromatogramRow this[int index] { get { return (chromatogramRow)this.Rows[index]; } }
            public event chromatogramRowChangeEventHandler chromatogramRowChanging;
            public event chromatogramRowChangeEventHandler chromatogramRowChanged;
            public event chromatogramRowChangeEventHandler chromatogramRowDeleting;
            public event chromatogramRowChangeEventHandler chromatogramRowDeleted;
            public void AddchromatogramRow(chromatogramRow row) { this.Rows.Add(row); }
            public chromatogramRow NewchromatogramRow() { return (chromatogramRow)this.NewRow(); }
            public void RemovechromatogramRow(chromatogramRow row) { this.Rows.Remove(row); }
            public override global::System.Data.DataTable Clone() { var cln = (chromatogramDataTable)base.Clone(); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new chromatogramDataTable(); }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new chromatogramRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(chromatogramRow); }
            internal void InitVars() {
                this.columnchromatogram_Id = base.Columns["chromatogram_Id"];
                this.columnMSAcqMethod_Id = base.Columns["MSAcqMethod_Id"];
            }
            private void InitClass() {
                // chromatogram_Id is hidden as well, so a chromatogram row written as XML has no
                // child elements of its own.
                this.columnchromatogram_Id = new global::System.Data.DataColumn("chromatogram_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnchromatogram_Id);
                this.columnMSAcqMethod_Id = new global::System.Data.DataColumn("MSAcqMethod_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnMSAcqMethod_Id);
                // AutoIncrement numbers rows 0, 1, 2 across the whole table, not per parent.
                // Without Unique, the table does not reject a repeated id set by hand.
                this.columnchromatogram_Id.AutoIncrement = true;
            }
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); this.chromatogramRowChanged?.Invoke(this, new chromatogramRowChangeEvent((chromatogramRow)e.Row, e.Action)); }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); this.chromatogramRowChanging?.Invoke(this, new chromatogramRowChangeEvent((chromatogramRow)e.Row, e.Action)); }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); this.chromatogramRowDeleted?.Invoke(this, new chromatogramRowChangeEvent((chromatogramRow)e.Row, e.Action)); }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); this.chromatogramRowDeleting?.Invoke(this, new chromatogramRowChangeEvent((chromatogramRow)e.Row, e.Action)); }
        }

    }
}

namespace Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix.RdlReports {
    public partial class AcqMethodReport {
        /// <summary>The columns, constructor and row event fields of the source parameter table (its members are in AcqMethodReport.Designer.cs).</summary>
        public partial class sourceParameterDataTable {
            /// <summary>
            /// The time segment columns sit on every source parameter row, so rows of the same time
            /// segment repeat those values.
            /// </summary>
            private global::System.Data.DataColumn columnMSAcqMethod_Id;
            private global::System.Data.DataColumn columnDeviceTypeID;
            private global::System.Data.DataColumn columnTimeSegmentId;
            private global::System.Data.DataColumn columnTimeSegmentStartTime;
            private global::System.Data.DataColumn columnTimeSegmentDiverterValveState;
            private global::System.Data.DataColumn columnTimeSegmentIsDataSaved;
            private global::System.Data.DataColumn columnid;
            private global::System.Data.DataColumn columnposPolarityValue;
            private global::System.Data.DataColumn columnnegPolarityValue;
            private sourceParameterRowChangeEventHandler ar;
            private sourceParameterRowChangeEventHandler at;
            private sourceParameterRowChangeEventHandler au;
            private sourceParameterRowChangeEventHandler av;

            /// <summary>
            /// The constructor follows the same pattern as the other tables: the name first, then
            /// InitClass inside BeginInit and EndInit.
            /// </summary>
            public sourceParameterDataTable() { this.TableName = "sourceParameter"; this.BeginInit(); this.InitClass(); this.EndInit(); }

            /// <summary>
            /// MSAcqMethod_IdColumn is the column that the data set constructor passes to the
            /// MSAcqMethod_sourceParameter relation, so it must already exist when that relation is
            /// built.
            /// </summary>
            public global::System.Data.DataColumn MSAcqMethod_IdColumn { get { return this.columnMSAcqMethod_Id; } }
            public global::System.Data.DataColumn DeviceTypeIDColumn { get { return this.columnDeviceTypeID; } }
            public global::System.Data.DataColumn TimeSegmentIdColumn { get { return this.columnTimeSegmentId; } }
            public global::System.Data.DataColumn TimeSegmentStartTimeColumn { get { return this.columnTimeSegmentStartTime; } }
            public global::System.Data.DataColumn TimeSegmentDiverterValveStateColumn { get { return this.columnTimeSegmentDiverterValveState; } }
            public global::System.Data.DataColumn TimeSegmentIsDataSavedColumn { get { return this.columnTimeSegmentIsDataSaved; } }
        }
    }
}

namespace Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix.RdlReports {
    public partial class AcqMethodReport {
        /// <summary>The columns of the scan segment table (its other members are in AcqMethodReport.Designer.cs).</summary>
        public partial class scanSegmentDataTable {
            /// <summary>
            /// Columns are created in this order, which sets their ordinals. This runs from the
            /// table's constructor, before the data set's relation takes MSAcqMethod_IdColumn.
            /// </summary>
            private void InitClass() {
                this.columnMSAcqMethod_Id = new global::System.Data.DataColumn("MSAcqMethod_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnMSAcqMethod_Id);
                this.columnDeviceTypeID = new global::System.Data.DataColumn("DeviceTypeID", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDeviceTypeID);
                // TimeSegmentId is long and TimeSegmentStartTime is decimal.
                this.columnTimeSegmentId = new global::System.Data.DataColumn("TimeSegmentId", typeof(long), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTimeSegmentId);
                this.columnTimeSegmentStartTime = new global::System.Data.DataColumn("TimeSegmentStartTime", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTimeSegmentStartTime);
                this.columnTimeSegmentDiverterValveState = new global::System.Data.DataColumn("TimeSegmentDiverterValveState", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTimeSegmentDiverterValveState);
                // TimeSegmentDiverterValveState and TimeSegmentIsDataSaved are string columns,
                // unlike the bool columns of MSAcqMethod, so they store the text as given.
                this.columnTimeSegmentIsDataSaved = new global::System.Data.DataColumn("TimeSegmentIsDataSaved", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTimeSegmentIsDataSaved);
                this.columnScanSegmentIndex = new global::System.Data.DataColumn("ScanSegmentIndex", typeof(long), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnScanSegmentIndex);
                this.columnsegmentName = new global::System.Data.DataColumn("segmentName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnsegmentName);
                this.columnionMode = new global::System.Data.DataColumn("ionMode", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnionMode);
                this.columnionPolarity = new global::System.Data.DataColumn("ionPolarity", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnionPolarity);
                this.columnscanType = new global::System.Data.DataColumn("scanType", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnscanType);
                this.columnscanTime = new global::System.Data.DataColumn("scanTime", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnscanTime);
                this.columndataStorage = new global::System.Data.DataColumn("dataStorage", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columndataStorage);
                // threshold is long, so it holds whole numbers only.
                this.columnthreshold = new global::System.Data.DataColumn("threshold", typeof(long), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnthreshold);
                this.columnfragmentorMode = new global::System.Data.DataColumn("fragmentorMode", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnfragmentorMode);
                this.columnScanElementIndex = new global::System.Data.DataColumn("ScanElementIndex", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnScanElementIndex);
                this.columncompoundName = new global::System.Data.DataColumn("compoundName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columncompoundName);
                // isISTD is the only bool column in this table.
                this.columnisISTD = new global::System.Data.DataColumn("isISTD", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnisISTD);
                // The three ms2 columns and then the three ms1 columns are all decimal, at
                // ordinals 18 to 23.
                this.columnms2LowMz = new global::System.Data.DataColumn("ms2LowMz", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnms2LowMz);
                this.columnms2HighMz = new global::System.Data.DataColumn("ms2HighMz", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnms2HighMz);
                this.columnms2Stepsize = new global::System.Data.DataColumn("ms2Stepsize", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnms2Stepsize);
                this.columnms1LowMz = new global::System.Data.DataColumn("ms1LowMz", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnms1LowMz);
                this.columnms1HighMz = new global::System.Data.DataColumn("ms1HighMz", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnms1HighMz);
                this.columnms1Stepsize = new global::System.Data.DataColumn("ms1Stepsize", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnms1Stepsize);
                this.columnms2Res = new global::System.Data.DataColumn("ms2Res", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnms2Res);
                // dwell, fragmentor, deltaEMV and collisionEnergy are the last four of the 29
                // columns, at ordinals 25 to 28.
                this.columndwell = new global::System.Data.DataColumn("dwell", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columndwell);
                this.columnfragmentor = new global::System.Data.DataColumn("fragmentor", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnfragmentor);
                this.columndeltaEMV = new global::System.Data.DataColumn("deltaEMV", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columndeltaEMV);
                this.columncollisionEnergy = new global::System.Data.DataColumn("collisionEnergy", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columncollisionEnergy);
            }
        }
    }
}
