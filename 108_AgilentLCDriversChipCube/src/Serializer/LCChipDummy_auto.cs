namespace Agilent.LCDrivers.ChipCube.Serializer {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("TallalorCodeGen", "1.0.2788.25655")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class LCChipDummy {
        
        private ChipTypeDefinitionType lCChipDummyElement01Field;
        
        private ValvePositionType lCChipDummyElement02Field;
        
        private ColumnDataType lCChipDummyElement03Field;
        
        private AnalyticalColumnType lCChipDummyElement04Field;
        
        private EnrichmentColumnType lCChipDummyElement05Field;
        
        /// <remarks/>
        public ChipTypeDefinitionType LCChipDummyElement01 {
            get {
                return this.lCChipDummyElement01Field;
            }
            set {
                this.lCChipDummyElement01Field = value;
            }
        }
        
        /// <remarks/>
        public ValvePositionType LCChipDummyElement02 {
            get {
                return this.lCChipDummyElement02Field;
            }
            set {
                this.lCChipDummyElement02Field = value;
            }
        }
        
        /// <remarks/>
        public ColumnDataType LCChipDummyElement03 {
            get {
                return this.lCChipDummyElement03Field;
            }
            set {
                this.lCChipDummyElement03Field = value;
            }
        }
        
        /// <remarks/>
        public AnalyticalColumnType LCChipDummyElement04 {
            get {
                return this.lCChipDummyElement04Field;
            }
            set {
                this.lCChipDummyElement04Field = value;
            }
        }
        
        /// <remarks/>
        public EnrichmentColumnType LCChipDummyElement05 {
            get {
                return this.lCChipDummyElement05Field;
            }
            set {
                this.lCChipDummyElement05Field = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("TallalorCodeGen", "1.0.2788.25655")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ChipTypeDefinitionType {
        
        private string chipTypeIDField;
        
        private string chipNameField;
        
        private int typeOfUseField;
        
        private System.Collections.Generic.List<ValvePositionType> innerValvePositionsField;
        
        private System.Collections.Generic.List<ValvePositionType> outerValvePositionsField;
        
        private AnalyticalColumnType analyticalColumnField;
        
        private EnrichmentColumnType enrichmentColumnField;
        
        private bool supportsCarryOverReductionField;
        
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("InnerValvePositions")]
        public System.Collections.Generic.List<ValvePositionType> InnerValvePositions {
            get {
                return this.innerValvePositionsField;
            }
            set {
                this.innerValvePositionsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("OuterValvePositions")]
        public System.Collections.Generic.List<ValvePositionType> OuterValvePositions {
            get {
                return this.outerValvePositionsField;
            }
            set {
                this.outerValvePositionsField = value;
            }
        }
        
        /// <remarks/>
        public AnalyticalColumnType AnalyticalColumn {
            get {
                return this.analyticalColumnField;
            }
            set {
                this.analyticalColumnField = value;
            }
        }
        
        /// <remarks/>
        public EnrichmentColumnType EnrichmentColumn {
            get {
                return this.enrichmentColumnField;
            }
            set {
                this.enrichmentColumnField = value;
            }
        }
        
        /// <remarks/>
        public bool SupportsCarryOverReduction {
            get {
                return this.supportsCarryOverReductionField;
            }
            set {
                this.supportsCarryOverReductionField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("TallalorCodeGen", "1.0.2788.25655")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ValvePositionType {
        
        private int positionField;
        
        private string nameField;
        
        /// <remarks/>
        public int Position {
            get {
                return this.positionField;
            }
            set {
                this.positionField = value;
            }
        }
        
        /// <remarks/>
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnalyticalColumnType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EnrichmentColumnType))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("TallalorCodeGen", "1.0.2788.25655")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ColumnDataType {
        
        private double particalSizeField;
        
        private string packingMaterialField;
        
        private double poreSizeField;
        
        /// <remarks/>
        public double ParticalSize {
            get {
                return this.particalSizeField;
            }
            set {
                this.particalSizeField = value;
            }
        }
        
        /// <remarks/>
        public string PackingMaterial {
            get {
                return this.packingMaterialField;
            }
            set {
                this.packingMaterialField = value;
            }
        }
        
        /// <remarks/>
        public double PoreSize {
            get {
                return this.poreSizeField;
            }
            set {
                this.poreSizeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("TallalorCodeGen", "1.0.2788.25655")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class EnrichmentColumnType : ColumnDataType {
        
        private double volumeField;
        
        /// <remarks/>
        public double Volume {
            get {
                return this.volumeField;
            }
            set {
                this.volumeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("TallalorCodeGen", "1.0.2788.25655")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class AnalyticalColumnType : ColumnDataType {
        
        private double lengthField;
        
        private double diameterField;
        
        /// <remarks/>
        public double Length {
            get {
                return this.lengthField;
            }
            set {
                this.lengthField = value;
            }
        }
        
        /// <remarks/>
        public double Diameter {
            get {
                return this.diameterField;
            }
            set {
                this.diameterField = value;
            }
        }
    }
}
