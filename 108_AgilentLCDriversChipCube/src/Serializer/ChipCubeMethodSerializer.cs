namespace Agilent.LCDrivers.ChipCube.Serializer {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("TallalorCodeGen", "1.0.2788.25655")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    
    public class MethodChipTypeInformationType {
        
        private string chipTypeIDField;
        
        private string chipNameField;
        
        private int typeOfUseField;
        
        /// <remarks/>
        public string ChipTypeID {
            get {
                return this.chipTypeIDField;
            }
            set {
                this.chipTypeIDField = value;
            }
        }
        
        /// <remarks/>
        public string ChipName {
            get {
                return this.chipNameField;
            }
            set {
                this.chipNameField = value;
            }
        }
        
        /// <remarks/>
        public int TypeOfUse {
            get {
                return this.typeOfUseField;
            }
            set {
                this.typeOfUseField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("TallalorCodeGen", "1.0.2788.25655")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    
    public class SolventCompositionType {
        
        private int channelField;
        
        private double percentageField;
        
        private int selectedSolventChannelField;
        
        /// <remarks/>
        public int Channel {
            get {
                return this.channelField;
            }
            set {
                this.channelField = value;
            }
        }
        
        /// <remarks/>
        public double Percentage {
            get {
                return this.percentageField;
            }
            set {
                this.percentageField = value;
            }
        }
        
        /// <remarks/>
        public int SelectedSolventChannel {
            get {
                return this.selectedSolventChannelField;
            }
            set {
                this.selectedSolventChannelField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("TallalorCodeGen", "1.0.2788.25655")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    
    public class ChangeOuterValvePositionType : Agilent.DriverBase.DriverBaseBO.Serializer.TimeTableEntryBaseType {
        
        private int positionField;
        
        /// <remarks/>
        public int Position {
            get {
                return this.positionField;
            }
            set {
                this.positionField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("TallalorCodeGen", "1.0.2788.25655")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    
    public class ChangeInnerValvePositionType : Agilent.DriverBase.DriverBaseBO.Serializer.TimeTableEntryBaseType {
        
        private int positionField;
        
        /// <remarks/>
        public int Position {
            get {
                return this.positionField;
            }
            set {
                this.positionField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("TallalorCodeGen", "1.0.2788.25655")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class ChipCubeMethodCarryOverReduction {
        
        private bool enableCarryOverRedutionField;
        
        private int numberOfWashCyclesField;
        
        private System.Collections.Generic.List<SolventCompositionType> solventCompositionField;
        
        /// <remarks/>
        public bool EnableCarryOverRedution {
            get {
                return this.enableCarryOverRedutionField;
            }
            set {
                this.enableCarryOverRedutionField = value;
            }
        }
        
        /// <remarks/>
        public int NumberOfWashCycles {
            get {
                return this.numberOfWashCyclesField;
            }
            set {
                this.numberOfWashCyclesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SolventComposition")]
        public System.Collections.Generic.List<SolventCompositionType> SolventComposition {
            get {
                return this.solventCompositionField;
            }
            set {
                this.solventCompositionField = value;
            }
        }
    }
}
