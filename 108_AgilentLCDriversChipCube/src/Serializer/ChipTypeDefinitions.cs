#pragma warning disable 1591

namespace Agilent.LCDrivers.ChipCube.Serializer {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("ZalraLio", "1.0.2788.25655")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ChipTypeDefinitions {
        
        private System.Collections.Generic.List<ChipTypeDefinitionType> chipTypeArrayField;
        
        private string schemaVersionField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ChipTypeArray")]
        public System.Collections.Generic.List<ChipTypeDefinitionType> ChipTypeArray {
            get {
                return this.chipTypeArrayField;
            }
            set {
                this.chipTypeArrayField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string schemaVersion {
            get {
                return this.schemaVersionField;
            }
            set {
                this.schemaVersionField = value;
            }
        }
    }
}

#pragma warning restore 1591
