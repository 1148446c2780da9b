namespace Agilent.LCDrivers.ChipCube.Serializer
{
    using System.Xml.Serialization;
    using Agilent.LCDrivers.LCBaseBO.Serializer;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("TallalorCodeGen", "1.0.2788.25655")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class ChipCubeDeviceSettings : DeviceSettingsBaseType {
        
        private bool atPowerOn_TurnOnUVLampField;
        
        private AnalogOutputRangeEnum output1Field;
        
        private ChipCubeLampTypeEnum lampTypeField;
        
        private bool temperatureControlOnField;
        
        private ChipCubeLampTagEnum lampTagField;
        
        private ChipCubeCellTagEnum cellTagField;
        
        public bool AtPowerOn_TurnOnUVLamp {
            get {
                return this.atPowerOn_TurnOnUVLampField;
            }
            set {
                this.atPowerOn_TurnOnUVLampField = value;
            }
        }
        
        public AnalogOutputRangeEnum Output1 {
            get {
                return this.output1Field;
            }
            set {
                this.output1Field = value;
            }
        }
        
        public ChipCubeLampTypeEnum LampType {
            get {
                return this.lampTypeField;
            }
            set {
                this.lampTypeField = value;
            }
        }
        
        public bool TemperatureControlOn {
            get {
                return this.temperatureControlOnField;
            }
            set {
                this.temperatureControlOnField = value;
            }
        }
        
        public ChipCubeLampTagEnum LampTag {
            get {
                return this.lampTagField;
            }
            set {
                this.lampTagField = value;
            }
        }
        
        public ChipCubeCellTagEnum CellTag {
            get {
                return this.cellTagField;
            }
            set {
                this.cellTagField = value;
            }
        }
    }
}
