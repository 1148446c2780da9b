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
    
    public class SupportedChipCubeCapabilitiesType {
        
        private int maxNumberOfInnerValvePositionsField;
        
        private int maxNumberOfOuterValvePositionsField;
        
        /// <remarks/>
        public int MaxNumberOfInnerValvePositions {
            get {
                return this.maxNumberOfInnerValvePositionsField;
            }
            set {
                this.maxNumberOfInnerValvePositionsField = value;
            }
        }
        
        /// <remarks/>
        public int MaxNumberOfOuterValvePositions {
            get {
                return this.maxNumberOfOuterValvePositionsField;
            }
            set {
                this.maxNumberOfOuterValvePositionsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("TallalorCodeGen", "1.0.2788.25655")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    
    public class ChipCubeDeviceCapabilityType : Agilent.LCDrivers.LCBaseBO.Serializer.LCDeviceCapabilityBaseType {
        
        private SupportedChipCubeCapabilitiesType supportedChipCubeCapabilitiesField;
        
        /// <remarks/>
        public SupportedChipCubeCapabilitiesType SupportedChipCubeCapabilities {
            get {
                return this.supportedChipCubeCapabilitiesField;
            }
            set {
                this.supportedChipCubeCapabilitiesField = value;
            }
        }
    }
}
