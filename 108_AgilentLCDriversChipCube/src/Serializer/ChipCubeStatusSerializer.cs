namespace Agilent.LCDrivers.ChipCube.Serializer {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using Agilent.LCDrivers.LCBaseBO.Serializer;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("TallalorCodeGen", "1.0.2788.25655")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class ChipCubeStatus : Agilent.LCDrivers.LCBaseBO.Serializer.LCStatusBaseType {
        
        private ChipTagType chipTagField;
        
        private string chipIdField;
        
        private ChipLoadStateEnum chipLoadStateField;
        
        private int innerValvePositionField;
        
        private int outerValvePositionField;
        
        private double chipPositionDurationField;
        
        private double totalOperationTimeOfChipField;
        
        private bool isTrappingInProgressField;
        
        private double actualTrapVolumeField;
        
        private ChipCubeStatusTipPositionOffset tipPositionOffsetField;
        
        /// <remarks/>
        public ChipTagType ChipTag {
            get {
                return this.chipTagField;
            }
            set {
                this.chipTagField = value;
            }
        }
        
        /// <remarks/>
        public string ChipId {
            get {
                return this.chipIdField;
            }
            set {
                this.chipIdField = value;
            }
        }
        
        /// <remarks/>
        public ChipLoadStateEnum ChipLoadState {
            get {
                return this.chipLoadStateField;
            }
            set {
                this.chipLoadStateField = value;
            }
        }
        
        /// <remarks/>
        public int InnerValvePosition {
            get {
                return this.innerValvePositionField;
            }
            set {
                this.innerValvePositionField = value;
            }
        }
        
        /// <remarks/>
        public int OuterValvePosition {
            get {
                return this.outerValvePositionField;
            }
            set {
                this.outerValvePositionField = value;
            }
        }
        
        /// <remarks/>
        public double ChipPositionDuration {
            get {
                return this.chipPositionDurationField;
            }
            set {
                this.chipPositionDurationField = value;
            }
        }
        
        /// <remarks/>
        public double TotalOperationTimeOfChip {
            get {
                return this.totalOperationTimeOfChipField;
            }
            set {
                this.totalOperationTimeOfChipField = value;
            }
        }
        
        /// <remarks/>
        public bool IsTrappingInProgress {
            get {
                return this.isTrappingInProgressField;
            }
            set {
                this.isTrappingInProgressField = value;
            }
        }
        
        /// <remarks/>
        public double ActualTrapVolume {
            get {
                return this.actualTrapVolumeField;
            }
            set {
                this.actualTrapVolumeField = value;
            }
        }
        
        /// <remarks/>
        public ChipCubeStatusTipPositionOffset TipPositionOffset {
            get {
                return this.tipPositionOffsetField;
            }
            set {
                this.tipPositionOffsetField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("TallalorCodeGen", "1.0.2788.25655")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    
    public class ChipTagType {
        
        private string chipIdField;
        
        private string serialNumberField;
        
        private string revisionField;
        
        private int applicationKeyField;
        
        private int numberOfTipsField;
        
        private int numberOfTrappingColumnsField;
        
        private int numberOfAnalyticalColumnsField;
        
        private double maximumPressureField;
        
        private string commentField;
        
        private int numberOfInjectionsField;
        
        private System.DateTime timeOfFirstLoadField;
        
        private System.DateTime timeOfLastLoadField;
        
        /// <remarks/>
        public string ChipId {
            get {
                return this.chipIdField;
            }
            set {
                this.chipIdField = value;
            }
        }
        
        /// <remarks/>
        public string SerialNumber {
            get {
                return this.serialNumberField;
            }
            set {
                this.serialNumberField = value;
            }
        }
        
        /// <remarks/>
        public string Revision {
            get {
                return this.revisionField;
            }
            set {
                this.revisionField = value;
            }
        }
        
        /// <remarks/>
        public int ApplicationKey {
            get {
                return this.applicationKeyField;
            }
            set {
                this.applicationKeyField = value;
            }
        }
        
        /// <remarks/>
        public int NumberOfTips {
            get {
                return this.numberOfTipsField;
            }
            set {
                this.numberOfTipsField = value;
            }
        }
        
        /// <remarks/>
        public int NumberOfTrappingColumns {
            get {
                return this.numberOfTrappingColumnsField;
            }
            set {
                this.numberOfTrappingColumnsField = value;
            }
        }
        
        /// <remarks/>
        public int NumberOfAnalyticalColumns {
            get {
                return this.numberOfAnalyticalColumnsField;
            }
            set {
                this.numberOfAnalyticalColumnsField = value;
            }
        }
        
        /// <remarks/>
        public double MaximumPressure {
            get {
                return this.maximumPressureField;
            }
            set {
                this.maximumPressureField = value;
            }
        }
        
        /// <remarks/>
        public string Comment {
            get {
                return this.commentField;
            }
            set {
                this.commentField = value;
            }
        }
        
        /// <remarks/>
        public int NumberOfInjections {
            get {
                return this.numberOfInjectionsField;
            }
            set {
                this.numberOfInjectionsField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime TimeOfFirstLoad {
            get {
                return this.timeOfFirstLoadField;
            }
            set {
                this.timeOfFirstLoadField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime TimeOfLastLoad {
            get {
                return this.timeOfLastLoadField;
            }
            set {
                this.timeOfLastLoadField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("TallalorCodeGen", "1.0.2788.25655")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class ChipCubeStatusTipPositionOffset {
        
        private int xField;
        
        private int yField;
        
        /// <remarks/>
        public int X {
            get {
                return this.xField;
            }
            set {
                this.xField = value;
            }
        }
        
        /// <remarks/>
        public int Y {
            get {
                return this.yField;
            }
            set {
                this.yField = value;
            }
        }
    }
}
