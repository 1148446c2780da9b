using System.Xml.Serialization;

namespace Agilent.MassSpectrometry.LCMSAcquisition.FensaVan
{
    /// <summary>
    /// One instrument type of the RC device catalog (InstrTypes/instrType): its name and the
    /// module groups it holds.
    /// </summary>
    [System.SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    public class InstrTypesInstrType
    {
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Name { get; set; }

        [XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [XmlArrayItemAttribute("DeviceModuleType", typeof(DeviceModuleType), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public DeviceModuleType[] DeviceModuleTypes { get; set; }
    }

    /// <summary>
    /// A module group (the DevID prefix, e.g. "Pump" for "Pump_1") and its module types.
    /// </summary>
    [System.SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    public class DeviceModuleType
    {
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Name { get; set; }

        [XmlElementAttribute("ModuleType", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RCModuleType[] ModuleType { get; set; }
    }
}
