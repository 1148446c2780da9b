namespace Agilent.LCDrivers.ChipCube.Serializer
{
    using System.Xml.Serialization;
    using Agilent.LCDrivers.LCBaseBO.Serializer;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("TallalorCodeGen", "1.0.2788.25655")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class ChipCubeDiag : LCDiagBaseType {
        
        private RunStartStopType runStartField;
        
        private RunStartStopType runStopField;
        
        public RunStartStopType RunStart {
            get {
                return this.runStartField;
            }
            set {
                this.runStartField = value;
            }
        }
        
        public RunStartStopType RunStop {
            get {
                return this.runStopField;
            }
            set {
                this.runStopField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("TallalorCodeGen", "1.0.2788.25655")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RunStartStopType {
        
        private string chipIdField;
        
        public string ChipId {
            get {
                return this.chipIdField;
            }
            set {
                this.chipIdField = value;
            }
        }
    }
}
