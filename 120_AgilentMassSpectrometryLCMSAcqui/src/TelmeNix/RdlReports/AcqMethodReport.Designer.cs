namespace Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix.RdlReports {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class AcqMethodReport : global::System.Data.DataSet {
        public partial class sourceParameterDataTable : global::System.Data.TypedTableBase<sourceParameterRow> {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn idColumn {
                get {
                    return this.columnid;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn posPolarityValueColumn {
                get {
                    return this.columnposPolarityValue;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn negPolarityValueColumn {
                get {
                    return this.columnnegPolarityValue;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public sourceParameterRow this[int index] {
                get {
                    return ((sourceParameterRow)(this.Rows[index]));
                }
            }

            public event sourceParameterRowChangeEventHandler sourceParameterRowChanging {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.ar += value;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.ar -= value;
                }
            }

            public event sourceParameterRowChangeEventHandler sourceParameterRowChanged {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.at += value;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.at -= value;
                }
            }

            public event sourceParameterRowChangeEventHandler sourceParameterRowDeleting {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.au += value;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.au -= value;
                }
            }

            public event sourceParameterRowChangeEventHandler sourceParameterRowDeleted {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.av += value;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.av -= value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddsourceParameterRow(sourceParameterRow row) {
                this.Rows.Add(row);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public sourceParameterRow AddsourceParameterRow(MSAcqMethodRow parentMSAcqMethodRowByMSAcqMethod_sourceParameter, string DeviceTypeID, decimal TimeSegmentId, decimal TimeSegmentStartTime, string TimeSegmentDiverterValveState, string TimeSegmentIsDataSaved, string id, decimal posPolarityValue, decimal negPolarityValue) {
                sourceParameterRow rowsourceParameterRow = ((sourceParameterRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        null,
                        DeviceTypeID,
                        TimeSegmentId,
                        TimeSegmentStartTime,
                        TimeSegmentDiverterValveState,
                        TimeSegmentIsDataSaved,
                        id,
                        posPolarityValue,
                        negPolarityValue};
                if ((parentMSAcqMethodRowByMSAcqMethod_sourceParameter != null)) {
                    columnValuesArray[0] = parentMSAcqMethodRowByMSAcqMethod_sourceParameter[0];
                }
                rowsourceParameterRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowsourceParameterRow);
                return rowsourceParameterRow;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                sourceParameterDataTable cln = ((sourceParameterDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() {
                return new sourceParameterDataTable();
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnMSAcqMethod_Id = base.Columns["MSAcqMethod_Id"];
                this.columnDeviceTypeID = base.Columns["DeviceTypeID"];
                this.columnTimeSegmentId = base.Columns["TimeSegmentId"];
                this.columnTimeSegmentStartTime = base.Columns["TimeSegmentStartTime"];
                this.columnTimeSegmentDiverterValveState = base.Columns["TimeSegmentDiverterValveState"];
                this.columnTimeSegmentIsDataSaved = base.Columns["TimeSegmentIsDataSaved"];
                this.columnid = base.Columns["id"];
                this.columnposPolarityValue = base.Columns["posPolarityValue"];
                this.columnnegPolarityValue = base.Columns["negPolarityValue"];
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnMSAcqMethod_Id = new global::System.Data.DataColumn("MSAcqMethod_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnMSAcqMethod_Id);
                this.columnDeviceTypeID = new global::System.Data.DataColumn("DeviceTypeID", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDeviceTypeID);
                this.columnTimeSegmentId = new global::System.Data.DataColumn("TimeSegmentId", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTimeSegmentId);
                this.columnTimeSegmentStartTime = new global::System.Data.DataColumn("TimeSegmentStartTime", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTimeSegmentStartTime);
                this.columnTimeSegmentDiverterValveState = new global::System.Data.DataColumn("TimeSegmentDiverterValveState", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTimeSegmentDiverterValveState);
                this.columnTimeSegmentIsDataSaved = new global::System.Data.DataColumn("TimeSegmentIsDataSaved", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTimeSegmentIsDataSaved);
                this.columnid = new global::System.Data.DataColumn("id", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnid);
                this.columnposPolarityValue = new global::System.Data.DataColumn("posPolarityValue", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnposPolarityValue);
                this.columnnegPolarityValue = new global::System.Data.DataColumn("negPolarityValue", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnnegPolarityValue);
                this.columnMSAcqMethod_Id.Namespace = "http://tempuri.org/AcqMethodReport.xsd";
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public sourceParameterRow NewsourceParameterRow() {
                return ((sourceParameterRow)(this.NewRow()));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new sourceParameterRow(builder);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() {
                return typeof(sourceParameterRow);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.at != null)) {
                    this.at(this, new sourceParameterRowChangeEvent(((sourceParameterRow)(e.Row)), e.Action));
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.ar != null)) {
                    this.ar(this, new sourceParameterRowChangeEvent(((sourceParameterRow)(e.Row)), e.Action));
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.av != null)) {
                    this.av(this, new sourceParameterRowChangeEvent(((sourceParameterRow)(e.Row)), e.Action));
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.au != null)) {
                    this.au(this, new sourceParameterRowChangeEvent(((sourceParameterRow)(e.Row)), e.Action));
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemovesourceParameterRow(sourceParameterRow row) {
                this.Rows.Remove(row);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                AcqMethodReport ds = new AcqMethodReport();
                global::System.Xml.Schema.XmlSchemaAny any1 = new global::System.Xml.Schema.XmlSchemaAny();
                any1.Namespace = "http://www.w3.org/2001/XMLSchema";
                any1.MinOccurs = new decimal(0);
                any1.MaxOccurs = decimal.MaxValue;
                any1.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any1);
                global::System.Xml.Schema.XmlSchemaAny any2 = new global::System.Xml.Schema.XmlSchemaAny();
                any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
                any2.MinOccurs = new decimal(1);
                any2.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any2);
                global::System.Xml.Schema.XmlSchemaAttribute attribute1 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute1.Name = "namespace";
                attribute1.FixedValue = ds.Namespace;
                type.Attributes.Add(attribute1);
                global::System.Xml.Schema.XmlSchemaAttribute attribute2 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute2.Name = "tableTypeName";
                attribute2.FixedValue = "sourceParameterDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (xs.Contains(dsSchema.TargetNamespace)) {
                    global::System.IO.MemoryStream s1 = new global::System.IO.MemoryStream();
                    global::System.IO.MemoryStream s2 = new global::System.IO.MemoryStream();
                    try {
                        global::System.Xml.Schema.XmlSchema schema = null;
                        dsSchema.Write(s1);
                        for (global::System.Collections.IEnumerator schemas = xs.Schemas(dsSchema.TargetNamespace).GetEnumerator(); schemas.MoveNext(); ) {
                            schema = ((global::System.Xml.Schema.XmlSchema)(schemas.Current));
                            s2.SetLength(0);
                            schema.Write(s2);
                            if ((s1.Length == s2.Length)) {
                                s1.Position = 0;
                                s2.Position = 0;
                                for (; ((s1.Position != s1.Length) 
                                            && (s1.ReadByte() == s2.ReadByte())); ) {
                                    ;
                                }
                                if ((s1.Position == s1.Length)) {
                                    return type;
                                }
                            }
                        }
                    }
                    finally {
                        if ((s1 != null)) {
                            s1.Close();
                        }
                        if ((s2 != null)) {
                            s2.Close();
                        }
                    }
                }
                xs.Add(dsSchema);
                return type;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class scanSegmentDataTable : global::System.Data.TypedTableBase<scanSegmentRow> {
            private global::System.Data.DataColumn columnMSAcqMethod_Id;

            private global::System.Data.DataColumn columnDeviceTypeID;

            private global::System.Data.DataColumn columnTimeSegmentId;

            private global::System.Data.DataColumn columnTimeSegmentStartTime;

            private global::System.Data.DataColumn columnTimeSegmentDiverterValveState;

            private global::System.Data.DataColumn columnTimeSegmentIsDataSaved;

            private global::System.Data.DataColumn columnScanSegmentIndex;

            private global::System.Data.DataColumn columnsegmentName;

            private global::System.Data.DataColumn columnionMode;

            private global::System.Data.DataColumn columnionPolarity;

            private global::System.Data.DataColumn columnscanType;

            private global::System.Data.DataColumn columnscanTime;

            private global::System.Data.DataColumn columndataStorage;

            private global::System.Data.DataColumn columnthreshold;

            private global::System.Data.DataColumn columnfragmentorMode;

            private global::System.Data.DataColumn columnScanElementIndex;

            private global::System.Data.DataColumn columncompoundName;

            private global::System.Data.DataColumn columnisISTD;

            private global::System.Data.DataColumn columnms2LowMz;

            private global::System.Data.DataColumn columnms2HighMz;

            private global::System.Data.DataColumn columnms2Stepsize;

            private global::System.Data.DataColumn columnms1LowMz;

            private global::System.Data.DataColumn columnms1HighMz;

            private global::System.Data.DataColumn columnms1Stepsize;

            private global::System.Data.DataColumn columnms2Res;

            private global::System.Data.DataColumn columndwell;

            private global::System.Data.DataColumn columnfragmentor;

            private global::System.Data.DataColumn columndeltaEMV;

            private global::System.Data.DataColumn columncollisionEnergy;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public scanSegmentDataTable() {
                this.TableName = "scanSegment";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal scanSegmentDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected scanSegmentDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn MSAcqMethod_IdColumn {
                get {
                    return this.columnMSAcqMethod_Id;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn DeviceTypeIDColumn {
                get {
                    return this.columnDeviceTypeID;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn TimeSegmentIdColumn {
                get {
                    return this.columnTimeSegmentId;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn TimeSegmentStartTimeColumn {
                get {
                    return this.columnTimeSegmentStartTime;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn TimeSegmentDiverterValveStateColumn {
                get {
                    return this.columnTimeSegmentDiverterValveState;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn TimeSegmentIsDataSavedColumn {
                get {
                    return this.columnTimeSegmentIsDataSaved;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ScanSegmentIndexColumn {
                get {
                    return this.columnScanSegmentIndex;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn segmentNameColumn {
                get {
                    return this.columnsegmentName;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ionModeColumn {
                get {
                    return this.columnionMode;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ionPolarityColumn {
                get {
                    return this.columnionPolarity;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn scanTypeColumn {
                get {
                    return this.columnscanType;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn scanTimeColumn {
                get {
                    return this.columnscanTime;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn dataStorageColumn {
                get {
                    return this.columndataStorage;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn thresholdColumn {
                get {
                    return this.columnthreshold;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn fragmentorModeColumn {
                get {
                    return this.columnfragmentorMode;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ScanElementIndexColumn {
                get {
                    return this.columnScanElementIndex;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn compoundNameColumn {
                get {
                    return this.columncompoundName;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn isISTDColumn {
                get {
                    return this.columnisISTD;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ms2LowMzColumn {
                get {
                    return this.columnms2LowMz;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ms2HighMzColumn {
                get {
                    return this.columnms2HighMz;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ms2StepsizeColumn {
                get {
                    return this.columnms2Stepsize;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ms1LowMzColumn {
                get {
                    return this.columnms1LowMz;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ms1HighMzColumn {
                get {
                    return this.columnms1HighMz;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ms1StepsizeColumn {
                get {
                    return this.columnms1Stepsize;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ms2ResColumn {
                get {
                    return this.columnms2Res;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn dwellColumn {
                get {
                    return this.columndwell;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn fragmentorColumn {
                get {
                    return this.columnfragmentor;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn deltaEMVColumn {
                get {
                    return this.columndeltaEMV;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn collisionEnergyColumn {
                get {
                    return this.columncollisionEnergy;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public scanSegmentRow this[int index] {
                get {
                    return ((scanSegmentRow)(this.Rows[index]));
                }
            }

            [method: global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            public event scanSegmentRowChangeEventHandler scanSegmentRowChanging;

            [method: global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            public event scanSegmentRowChangeEventHandler scanSegmentRowChanged;

            [method: global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            public event scanSegmentRowChangeEventHandler scanSegmentRowDeleting;

            [method: global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            public event scanSegmentRowChangeEventHandler scanSegmentRowDeleted;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddscanSegmentRow(scanSegmentRow row) {
                this.Rows.Add(row);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public scanSegmentRow AddscanSegmentRow(MSAcqMethodRow parentMSAcqMethodRowByMSAcqMethod_scanSegment, string DeviceTypeID, long TimeSegmentId, decimal TimeSegmentStartTime, string TimeSegmentDiverterValveState, string TimeSegmentIsDataSaved, long ScanSegmentIndex, string segmentName, string ionMode, string ionPolarity, string scanType, decimal scanTime, string dataStorage, long threshold, string fragmentorMode, decimal ScanElementIndex, string compoundName, bool isISTD, decimal ms2LowMz, decimal ms2HighMz, decimal ms2Stepsize, decimal ms1LowMz, decimal ms1HighMz, decimal ms1Stepsize, string ms2Res, decimal dwell, decimal fragmentor, decimal deltaEMV, decimal collisionEnergy) {
                scanSegmentRow rowscanSegmentRow = ((scanSegmentRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        null,
                        DeviceTypeID,
                        TimeSegmentId,
                        TimeSegmentStartTime,
                        TimeSegmentDiverterValveState,
                        TimeSegmentIsDataSaved,
                        ScanSegmentIndex,
                        segmentName,
                        ionMode,
                        ionPolarity,
                        scanType,
                        scanTime,
                        dataStorage,
                        threshold,
                        fragmentorMode,
                        ScanElementIndex,
                        compoundName,
                        isISTD,
                        ms2LowMz,
                        ms2HighMz,
                        ms2Stepsize,
                        ms1LowMz,
                        ms1HighMz,
                        ms1Stepsize,
                        ms2Res,
                        dwell,
                        fragmentor,
                        deltaEMV,
                        collisionEnergy};
                if ((parentMSAcqMethodRowByMSAcqMethod_scanSegment != null)) {
                    columnValuesArray[0] = parentMSAcqMethodRowByMSAcqMethod_scanSegment[0];
                }
                rowscanSegmentRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowscanSegmentRow);
                return rowscanSegmentRow;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                scanSegmentDataTable cln = ((scanSegmentDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() {
                return new scanSegmentDataTable();
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnMSAcqMethod_Id = base.Columns["MSAcqMethod_Id"];
                this.columnDeviceTypeID = base.Columns["DeviceTypeID"];
                this.columnTimeSegmentId = base.Columns["TimeSegmentId"];
                this.columnTimeSegmentStartTime = base.Columns["TimeSegmentStartTime"];
                this.columnTimeSegmentDiverterValveState = base.Columns["TimeSegmentDiverterValveState"];
                this.columnTimeSegmentIsDataSaved = base.Columns["TimeSegmentIsDataSaved"];
                this.columnScanSegmentIndex = base.Columns["ScanSegmentIndex"];
                this.columnsegmentName = base.Columns["segmentName"];
                this.columnionMode = base.Columns["ionMode"];
                this.columnionPolarity = base.Columns["ionPolarity"];
                this.columnscanType = base.Columns["scanType"];
                this.columnscanTime = base.Columns["scanTime"];
                this.columndataStorage = base.Columns["dataStorage"];
                this.columnthreshold = base.Columns["threshold"];
                this.columnfragmentorMode = base.Columns["fragmentorMode"];
                this.columnScanElementIndex = base.Columns["ScanElementIndex"];
                this.columncompoundName = base.Columns["compoundName"];
                this.columnisISTD = base.Columns["isISTD"];
                this.columnms2LowMz = base.Columns["ms2LowMz"];
                this.columnms2HighMz = base.Columns["ms2HighMz"];
                this.columnms2Stepsize = base.Columns["ms2Stepsize"];
                this.columnms1LowMz = base.Columns["ms1LowMz"];
                this.columnms1HighMz = base.Columns["ms1HighMz"];
                this.columnms1Stepsize = base.Columns["ms1Stepsize"];
                this.columnms2Res = base.Columns["ms2Res"];
                this.columndwell = base.Columns["dwell"];
                this.columnfragmentor = base.Columns["fragmentor"];
                this.columndeltaEMV = base.Columns["deltaEMV"];
                this.columncollisionEnergy = base.Columns["collisionEnergy"];
            }
        }
    }
}
