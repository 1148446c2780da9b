#pragma warning disable 1591

namespace Agilent.LCDrivers.ChipCube.Serializer {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("ZalraLio", "1.0.2788.25655")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ChipCubeCommand_AdjustChipTipType : Agilent.DriverBase.DriverBaseBO.Serializer.CommandBaseType {
        private AdjustChipDirectionType xField;
        
        private AdjustChipDirectionType yField;
        
        /// <remarks/>
        public AdjustChipDirectionType X {
            get {
                return this.xField;
            }
            set {
                this.xField = value;
            }
        }
        
        /// <remarks/>
        public AdjustChipDirectionType Y {
            get {
                return this.yField;
            }
            set {
                this.yField = value;
            }
        }
    }
}

#pragma warning restore 1591
