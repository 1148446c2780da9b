#pragma warning disable 1591

namespace Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix.RdlReports {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class AcqMethodReport : global::System.Data.DataSet {

        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public partial class scanSegmentRow : global::System.Data.DataRow {
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal scanTime {
                get {
                    try {
                        return ((decimal)(this[this.tablescanSegment.scanTimeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'scanTime\' in table \'scanSegment\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablescanSegment.scanTimeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string dataStorage {
                get {
                    try {
                        return ((string)(this[this.tablescanSegment.dataStorageColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'dataStorage\' in table \'scanSegment\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablescanSegment.dataStorageColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public long threshold {
                get {
                    try {
                        return ((long)(this[this.tablescanSegment.thresholdColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'threshold\' in table \'scanSegment\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablescanSegment.thresholdColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string fragmentorMode {
                get {
                    try {
                        return ((string)(this[this.tablescanSegment.fragmentorModeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'fragmentorMode\' in table \'scanSegment\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablescanSegment.fragmentorModeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal ScanElementIndex {
                get {
                    try {
                        return ((decimal)(this[this.tablescanSegment.ScanElementIndexColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ScanElementIndex\' in table \'scanSegment\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablescanSegment.ScanElementIndexColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string compoundName {
                get {
                    try {
                        return ((string)(this[this.tablescanSegment.compoundNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'compoundName\' in table \'scanSegment\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablescanSegment.compoundNameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool isISTD {
                get {
                    try {
                        return ((bool)(this[this.tablescanSegment.isISTDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'isISTD\' in table \'scanSegment\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablescanSegment.isISTDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal ms2LowMz {
                get {
                    try {
                        return ((decimal)(this[this.tablescanSegment.ms2LowMzColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ms2LowMz\' in table \'scanSegment\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablescanSegment.ms2LowMzColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal ms2HighMz {
                get {
                    try {
                        return ((decimal)(this[this.tablescanSegment.ms2HighMzColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ms2HighMz\' in table \'scanSegment\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablescanSegment.ms2HighMzColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal ms2Stepsize {
                get {
                    try {
                        return ((decimal)(this[this.tablescanSegment.ms2StepsizeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ms2Stepsize\' in table \'scanSegment\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablescanSegment.ms2StepsizeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal ms1LowMz {
                get {
                    try {
                        return ((decimal)(this[this.tablescanSegment.ms1LowMzColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ms1LowMz\' in table \'scanSegment\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablescanSegment.ms1LowMzColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal ms1HighMz {
                get {
                    try {
                        return ((decimal)(this[this.tablescanSegment.ms1HighMzColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ms1HighMz\' in table \'scanSegment\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablescanSegment.ms1HighMzColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal ms1Stepsize {
                get {
                    try {
                        return ((decimal)(this[this.tablescanSegment.ms1StepsizeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ms1Stepsize\' in table \'scanSegment\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablescanSegment.ms1StepsizeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ms2Res {
                get {
                    try {
                        return ((string)(this[this.tablescanSegment.ms2ResColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ms2Res\' in table \'scanSegment\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablescanSegment.ms2ResColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal dwell {
                get {
                    try {
                        return ((decimal)(this[this.tablescanSegment.dwellColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'dwell\' in table \'scanSegment\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablescanSegment.dwellColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal fragmentor {
                get {
                    try {
                        return ((decimal)(this[this.tablescanSegment.fragmentorColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'fragmentor\' in table \'scanSegment\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablescanSegment.fragmentorColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal deltaEMV {
                get {
                    try {
                        return ((decimal)(this[this.tablescanSegment.deltaEMVColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'deltaEMV\' in table \'scanSegment\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablescanSegment.deltaEMVColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal collisionEnergy {
                get {
                    try {
                        return ((decimal)(this[this.tablescanSegment.collisionEnergyColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'collisionEnergy\' in table \'scanSegment\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablescanSegment.collisionEnergyColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public MSAcqMethodRow MSAcqMethodRow {
                get {
                    return ((MSAcqMethodRow)(this.GetParentRow(this.Table.ParentRelations["MSAcqMethod_scanSegment"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["MSAcqMethod_scanSegment"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMSAcqMethod_IdNull() {
                return this.IsNull(this.tablescanSegment.MSAcqMethod_IdColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMSAcqMethod_IdNull() {
                this[this.tablescanSegment.MSAcqMethod_IdColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDeviceTypeIDNull() {
                return this.IsNull(this.tablescanSegment.DeviceTypeIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDeviceTypeIDNull() {
                this[this.tablescanSegment.DeviceTypeIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTimeSegmentIdNull() {
                return this.IsNull(this.tablescanSegment.TimeSegmentIdColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTimeSegmentIdNull() {
                this[this.tablescanSegment.TimeSegmentIdColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTimeSegmentStartTimeNull() {
                return this.IsNull(this.tablescanSegment.TimeSegmentStartTimeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTimeSegmentStartTimeNull() {
                this[this.tablescanSegment.TimeSegmentStartTimeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTimeSegmentDiverterValveStateNull() {
                return this.IsNull(this.tablescanSegment.TimeSegmentDiverterValveStateColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTimeSegmentDiverterValveStateNull() {
                this[this.tablescanSegment.TimeSegmentDiverterValveStateColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTimeSegmentIsDataSavedNull() {
                return this.IsNull(this.tablescanSegment.TimeSegmentIsDataSavedColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTimeSegmentIsDataSavedNull() {
                this[this.tablescanSegment.TimeSegmentIsDataSavedColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsScanSegmentIndexNull() {
                return this.IsNull(this.tablescanSegment.ScanSegmentIndexColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetScanSegmentIndexNull() {
                this[this.tablescanSegment.ScanSegmentIndexColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IssegmentNameNull() {
                return this.IsNull(this.tablescanSegment.segmentNameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetsegmentNameNull() {
                this[this.tablescanSegment.segmentNameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsionModeNull() {
                return this.IsNull(this.tablescanSegment.ionModeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetionModeNull() {
                this[this.tablescanSegment.ionModeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsionPolarityNull() {
                return this.IsNull(this.tablescanSegment.ionPolarityColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetionPolarityNull() {
                this[this.tablescanSegment.ionPolarityColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsscanTypeNull() {
                return this.IsNull(this.tablescanSegment.scanTypeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetscanTypeNull() {
                this[this.tablescanSegment.scanTypeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsscanTimeNull() {
                return this.IsNull(this.tablescanSegment.scanTimeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetscanTimeNull() {
                this[this.tablescanSegment.scanTimeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsdataStorageNull() {
                return this.IsNull(this.tablescanSegment.dataStorageColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetdataStorageNull() {
                this[this.tablescanSegment.dataStorageColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsthresholdNull() {
                return this.IsNull(this.tablescanSegment.thresholdColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetthresholdNull() {
                this[this.tablescanSegment.thresholdColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsfragmentorModeNull() {
                return this.IsNull(this.tablescanSegment.fragmentorModeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetfragmentorModeNull() {
                this[this.tablescanSegment.fragmentorModeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsScanElementIndexNull() {
                return this.IsNull(this.tablescanSegment.ScanElementIndexColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetScanElementIndexNull() {
                this[this.tablescanSegment.ScanElementIndexColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IscompoundNameNull() {
                return this.IsNull(this.tablescanSegment.compoundNameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetcompoundNameNull() {
                this[this.tablescanSegment.compoundNameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsisISTDNull() {
                return this.IsNull(this.tablescanSegment.isISTDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetisISTDNull() {
                this[this.tablescanSegment.isISTDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isms2LowMzNull() {
                return this.IsNull(this.tablescanSegment.ms2LowMzColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setms2LowMzNull() {
                this[this.tablescanSegment.ms2LowMzColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isms2HighMzNull() {
                return this.IsNull(this.tablescanSegment.ms2HighMzColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setms2HighMzNull() {
                this[this.tablescanSegment.ms2HighMzColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isms2StepsizeNull() {
                return this.IsNull(this.tablescanSegment.ms2StepsizeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setms2StepsizeNull() {
                this[this.tablescanSegment.ms2StepsizeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isms1LowMzNull() {
                return this.IsNull(this.tablescanSegment.ms1LowMzColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setms1LowMzNull() {
                this[this.tablescanSegment.ms1LowMzColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isms1HighMzNull() {
                return this.IsNull(this.tablescanSegment.ms1HighMzColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setms1HighMzNull() {
                this[this.tablescanSegment.ms1HighMzColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isms1StepsizeNull() {
                return this.IsNull(this.tablescanSegment.ms1StepsizeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setms1StepsizeNull() {
                this[this.tablescanSegment.ms1StepsizeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isms2ResNull() {
                return this.IsNull(this.tablescanSegment.ms2ResColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setms2ResNull() {
                this[this.tablescanSegment.ms2ResColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsdwellNull() {
                return this.IsNull(this.tablescanSegment.dwellColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetdwellNull() {
                this[this.tablescanSegment.dwellColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsfragmentorNull() {
                return this.IsNull(this.tablescanSegment.fragmentorColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetfragmentorNull() {
                this[this.tablescanSegment.fragmentorColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsdeltaEMVNull() {
                return this.IsNull(this.tablescanSegment.deltaEMVColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetdeltaEMVNull() {
                this[this.tablescanSegment.deltaEMVColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IscollisionEnergyNull() {
                return this.IsNull(this.tablescanSegment.collisionEnergyColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetcollisionEnergyNull() {
                this[this.tablescanSegment.collisionEnergyColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class fragmentorRampRow : global::System.Data.DataRow {
            
            private fragmentorRampDataTable tablefragmentorRamp;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal fragmentorRampRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tablefragmentorRamp = ((fragmentorRampDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int MSAcqMethod_Id {
                get {
                    try {
                        return ((int)(this[this.tablefragmentorRamp.MSAcqMethod_IdColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'MSAcqMethod_Id\' in table \'fragmentorRamp\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablefragmentorRamp.MSAcqMethod_IdColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string DeviceTypeID {
                get {
                    try {
                        return ((string)(this[this.tablefragmentorRamp.DeviceTypeIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'DeviceTypeID\' in table \'fragmentorRamp\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablefragmentorRamp.DeviceTypeIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal TimeSegmentId {
                get {
                    try {
                        return ((decimal)(this[this.tablefragmentorRamp.TimeSegmentIdColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'TimeSegmentId\' in table \'fragmentorRamp\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablefragmentorRamp.TimeSegmentIdColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal ScanSegmentIndex {
                get {
                    try {
                        return ((decimal)(this[this.tablefragmentorRamp.ScanSegmentIndexColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ScanSegmentIndex\' in table \'fragmentorRamp\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablefragmentorRamp.ScanSegmentIndexColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal mz {
                get {
                    try {
                        return ((decimal)(this[this.tablefragmentorRamp.mzColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'mz\' in table \'fragmentorRamp\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablefragmentorRamp.mzColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal value {
                get {
                    try {
                        return ((decimal)(this[this.tablefragmentorRamp.valueColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'value\' in table \'fragmentorRamp\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablefragmentorRamp.valueColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public MSAcqMethodRow MSAcqMethodRow {
                get {
                    return ((MSAcqMethodRow)(this.GetParentRow(this.Table.ParentRelations["MSAcqMethod_fragmentorRamp"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["MSAcqMethod_fragmentorRamp"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMSAcqMethod_IdNull() {
                return this.IsNull(this.tablefragmentorRamp.MSAcqMethod_IdColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMSAcqMethod_IdNull() {
                this[this.tablefragmentorRamp.MSAcqMethod_IdColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDeviceTypeIDNull() {
                return this.IsNull(this.tablefragmentorRamp.DeviceTypeIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDeviceTypeIDNull() {
                this[this.tablefragmentorRamp.DeviceTypeIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTimeSegmentIdNull() {
                return this.IsNull(this.tablefragmentorRamp.TimeSegmentIdColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTimeSegmentIdNull() {
                this[this.tablefragmentorRamp.TimeSegmentIdColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsScanSegmentIndexNull() {
                return this.IsNull(this.tablefragmentorRamp.ScanSegmentIndexColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetScanSegmentIndexNull() {
                this[this.tablefragmentorRamp.ScanSegmentIndexColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsmzNull() {
                return this.IsNull(this.tablefragmentorRamp.mzColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetmzNull() {
                this[this.tablefragmentorRamp.mzColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsvalueNull() {
                return this.IsNull(this.tablefragmentorRamp.valueColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetvalueNull() {
                this[this.tablefragmentorRamp.valueColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class instrumentCurveRow : global::System.Data.DataRow {
            
            private instrumentCurveDataTable tableinstrumentCurve;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal instrumentCurveRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableinstrumentCurve = ((instrumentCurveDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int MSAcqMethod_Id {
                get {
                    try {
                        return ((int)(this[this.tableinstrumentCurve.MSAcqMethod_IdColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'MSAcqMethod_Id\' in table \'instrumentCurve\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableinstrumentCurve.MSAcqMethod_IdColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string DeviceTypeID {
                get {
                    try {
                        return ((string)(this[this.tableinstrumentCurve.DeviceTypeIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'DeviceTypeID\' in table \'instrumentCurve\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableinstrumentCurve.DeviceTypeIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal samplingRate {
                get {
                    try {
                        return ((decimal)(this[this.tableinstrumentCurve.samplingRateColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'samplingRate\' in table \'instrumentCurve\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableinstrumentCurve.samplingRateColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string actualID {
                get {
                    try {
                        return ((string)(this[this.tableinstrumentCurve.actualIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'actualID\' in table \'instrumentCurve\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableinstrumentCurve.actualIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public MSAcqMethodRow MSAcqMethodRow {
                get {
                    return ((MSAcqMethodRow)(this.GetParentRow(this.Table.ParentRelations["MSAcqMethod_instrumentCurve"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["MSAcqMethod_instrumentCurve"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMSAcqMethod_IdNull() {
                return this.IsNull(this.tableinstrumentCurve.MSAcqMethod_IdColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMSAcqMethod_IdNull() {
                this[this.tableinstrumentCurve.MSAcqMethod_IdColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDeviceTypeIDNull() {
                return this.IsNull(this.tableinstrumentCurve.DeviceTypeIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDeviceTypeIDNull() {
                this[this.tableinstrumentCurve.DeviceTypeIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IssamplingRateNull() {
                return this.IsNull(this.tableinstrumentCurve.samplingRateColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetsamplingRateNull() {
                this[this.tableinstrumentCurve.samplingRateColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsactualIDNull() {
                return this.IsNull(this.tableinstrumentCurve.actualIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetactualIDNull() {
                this[this.tableinstrumentCurve.actualIDColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class chromatogramRow : global::System.Data.DataRow {
            
            private chromatogramDataTable tablechromatogram;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal chromatogramRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tablechromatogram = ((chromatogramDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int chromatogram_Id {
                get {
                    return ((int)(this[this.tablechromatogram.chromatogram_IdColumn]));
                }
                set {
                    this[this.tablechromatogram.chromatogram_IdColumn] = value;
                }
            }
        }
    }
}

#pragma warning restore 1591
