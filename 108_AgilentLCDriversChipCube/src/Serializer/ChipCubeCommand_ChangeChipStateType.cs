#pragma warning disable 1591

namespace Agilent.LCDrivers.ChipCube.Serializer {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("ZalraLio", "1.0.2788.25655")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ChipCubeCommand_ChangeChipStateType : Agilent.DriverBase.DriverBaseBO.Serializer.CommandBaseType {
        
        private ChipLoadStateCommandEnum newChipStateField;
        
        /// <remarks/>
        public ChipLoadStateCommandEnum NewChipState {
            get {
                return this.newChipStateField;
            }
            set {
                this.newChipStateField = value;
            }
        }
    }
}

#pragma warning restore 1591
