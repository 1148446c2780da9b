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
    public class ChipCubeConfig : Agilent.LCDrivers.LCBaseBO.Serializer.LCConfigBaseType {
        
        private ChipTypeDefinitionType chipTypeField;
        
        private bool isExternalContactsBoardInstalledField;
        
        private double injectionPathVolumeField;
        
        private System.Collections.Generic.List<Agilent.LCDrivers.LCBaseBO.Serializer.LCDeviceType> availableTrappingPumpsField;
        
        private System.Collections.Generic.List<Agilent.LCDrivers.LCBaseBO.Serializer.LCDeviceType> availableAnalyticalPumpsField;
        
        private Agilent.LCDrivers.LCBaseBO.Serializer.LCDeviceType selectedAnalyticalPumpField;
        
        private Agilent.LCDrivers.LCBaseBO.Serializer.LCDeviceType selectedTrappingPumpField;
        
        private CarryOverReductionTimeType carryOverReductionTimeField;
        
        /// <remarks/>
        public ChipTypeDefinitionType ChipType {
            get {
                return this.chipTypeField;
            }
            set {
                this.chipTypeField = value;
            }
        }
        
        /// <remarks/>
        public bool IsExternalContactsBoardInstalled {
            get {
                return this.isExternalContactsBoardInstalledField;
            }
            set {
                this.isExternalContactsBoardInstalledField = value;
            }
        }
        
        /// <remarks/>
        public double InjectionPathVolume {
            get {
                return this.injectionPathVolumeField;
            }
            set {
                this.injectionPathVolumeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AvailableTrappingPumps")]
        public System.Collections.Generic.List<Agilent.LCDrivers.LCBaseBO.Serializer.LCDeviceType> AvailableTrappingPumps {
            get {
                return this.availableTrappingPumpsField;
            }
            set {
                this.availableTrappingPumpsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AvailableAnalyticalPumps")]
        public System.Collections.Generic.List<Agilent.LCDrivers.LCBaseBO.Serializer.LCDeviceType> AvailableAnalyticalPumps {
            get {
                return this.availableAnalyticalPumpsField;
            }
            set {
                this.availableAnalyticalPumpsField = value;
            }
        }
        
        /// <remarks/>
        public Agilent.LCDrivers.LCBaseBO.Serializer.LCDeviceType SelectedAnalyticalPump {
            get {
                return this.selectedAnalyticalPumpField;
            }
            set {
                this.selectedAnalyticalPumpField = value;
            }
        }
        
        /// <remarks/>
        public Agilent.LCDrivers.LCBaseBO.Serializer.LCDeviceType SelectedTrappingPump {
            get {
                return this.selectedTrappingPumpField;
            }
            set {
                this.selectedTrappingPumpField = value;
            }
        }
        
        /// <remarks/>
        public CarryOverReductionTimeType CarryOverReductionTime {
            get {
                return this.carryOverReductionTimeField;
            }
            set {
                this.carryOverReductionTimeField = value;
            }
        }
    }
}
