#pragma warning disable 1591

namespace Agilent.LCDrivers.ChipCube.Serializer {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("ZalraLio", "1.0.2788.25655")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class AdjustChipDirectionType {
        
        private MovingModeEnum movingModeField;
        
        private int valueField;
        
        /// <remarks/>
        public MovingModeEnum MovingMode {
            get {
                return this.movingModeField;
            }
            set {
                this.movingModeField = value;
            }
        }
        
        /// <remarks/>
        public int Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
}

#pragma warning restore 1591
