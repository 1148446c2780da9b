namespace Agilent.LCDrivers.ChipCube.Serializer {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("TallalorCodeGen", "1.0.2788.25655")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    
    public class CarryOverReductionTimeType {
        
        private double cycleTimeField;
        
        private double overheadField;
        
        /// <remarks/>
        public double CycleTime {
            get {
                return this.cycleTimeField;
            }
            set {
                this.cycleTimeField = value;
            }
        }
        
        /// <remarks/>
        public double Overhead {
            get {
                return this.overheadField;
            }
            set {
                this.overheadField = value;
            }
        }
    }
}
