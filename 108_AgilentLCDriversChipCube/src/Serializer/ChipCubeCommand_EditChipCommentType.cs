#pragma warning disable 1591

namespace Agilent.LCDrivers.ChipCube.Serializer {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("ZalraLio", "1.0.2788.25655")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ChipCubeCommand_EditChipCommentType : Agilent.DriverBase.DriverBaseBO.Serializer.CommandBaseType {
        
        private string commentField;
        
        /// <remarks/>
        public string Comment {
            get {
                return this.commentField;
            }
            set {
                this.commentField = value;
            }
        }
    }
}

#pragma warning restore 1591
