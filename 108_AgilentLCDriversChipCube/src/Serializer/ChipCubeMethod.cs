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
    public class ChipCubeMethod : Agilent.LCDrivers.LCBaseBO.Serializer.LCMethodBaseType {
        
        private MethodChipTypeInformationType chipTypeField;
        
        private int innerValvePositionField;
        
        private bool innerValvePositionFieldSpecified;
        
        private int outerValvePositionField;
        
        private bool outerValvePositionFieldSpecified;
        
        private double sampleFlushVolumeField;
        
        private bool useGradientDelayReductionField;
        
        private ChipCubeMethodCarryOverReduction carryOverReductionField;
        
        /// <remarks/>
        public MethodChipTypeInformationType ChipType {
            get {
                return this.chipTypeField;
            }
            set {
                this.chipTypeField = value;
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
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InnerValvePositionSpecified {
            get {
                return this.innerValvePositionFieldSpecified;
            }
            set {
                this.innerValvePositionFieldSpecified = value;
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
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OuterValvePositionSpecified {
            get {
                return this.outerValvePositionFieldSpecified;
            }
            set {
                this.outerValvePositionFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public double SampleFlushVolume {
            get {
                return this.sampleFlushVolumeField;
            }
            set {
                this.sampleFlushVolumeField = value;
            }
        }
        
        /// <remarks/>
        public bool UseGradientDelayReduction {
            get {
                return this.useGradientDelayReductionField;
            }
            set {
                this.useGradientDelayReductionField = value;
            }
        }
        
        /// <remarks/>
        public ChipCubeMethodCarryOverReduction CarryOverReduction {
            get {
                return this.carryOverReductionField;
            }
            set {
                this.carryOverReductionField = value;
            }
        }
    }
}
