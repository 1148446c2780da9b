/*
 * Defines the XML-serializable records that describe module and device types, the root and wrapper
 * classes that hold arrays of them, and Devices, an in-memory list of VoyModule objects keyed by
 * DevID. XmlSerializer maps each public property to an unqualified child element named exactly
 * after the property, and each version property to an attribute. RCModuleType and DeviceType share
 * several element names, including Name, DisplayName, Technique, Priority and the dashboard pair,
 * but carry different extra settings. InstrTypes holds repeated instrType elements directly, while
 * AllSCICDeviceTypes nests DeviceType items inside a DeviceTypes wrapper element. Devices has no
 * XML content of its own: callers add or replace entries with SetConfiguredModule, remove them
 * with RemoveConfiguredModule, and look them up with the two Find methods.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Reflection;
using VOYEXCEPTIONHANDLERLib;

using FensaVan;



#region "Voyager type related Class / Enumeration definitions"

namespace Agilent.MassSpectrometry.LCMSAcquisition.FensaVan
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class RCModuleType : IVoyRCModuleType, IVoyModuleType
        {
            
            /// <summary>
            /// Most settings are held as strings, so the serializer copies element text as it
            /// stands and does no type checking. An absent element leaves the field null, and
            /// callers that treat a string such as IsHidden or isSampler as a flag must parse it
            /// themselves.
            /// </summary>
            private string nameField;
            
            private string displayNameField;

            private string idField;

            private string descriptionField;

            private string autoConfigIDField;

            /// <summary>
            /// IsHidden and IsCombinedContainer are strings, not bools, so any text loads. For
            /// example, "yes", "True" and "1" all survive deserialization unchanged, and comparing
            /// them is up to the reader.
            /// </summary>
            private string isHiddenField;

            private string isCombinedContainerField;

            private string statusUIObjField;

            private string statusUIAsmField;

            /// <summary>
            /// From statusUIObjField through onlineConfigUIAsmField the fields come in Obj/Asm
            /// pairs. Each half is read and written on its own, and nothing in this class requires
            /// both halves of a pair to be present together.
            /// </summary>
            private string methodUIObjField;

            private string methodUIAsmField;

            private string configUIObjField;

            private string configUIAsmField;

            private string configIFObjField;

            private string configIFAsmField;

            private string processIFObjField;

            private string processIFAsmField;

            /// <summary>
            /// These two fields start with a capital letter, unlike their neighbours, but only the
            /// property names ControlIFObj and ControlIFAsm decide the element names.
            /// </summary>
            private string ControlIFObjField;

            private string ControlIFAsmField;

            private string unifiedControlIFObjField;

            private string unifiedControlIFAsmField;

            private string unifiedStatusUIObjField;

            private string unifiedStatusUIAsmField;

            private string pretreatmentUIObjField;

            private string pretreatmentUIAsmField;

            private string onlineConfigUIObjField;

            private string onlineConfigUIAsmField;

            
            /// <summary>
            /// The element for this field is named Priority after its property, not priorityID. It
            /// is text, so an ordering such as "10" versus "9" sorts as a string unless callers
            /// convert it to a number.
            /// </summary>
            private string priorityIDField;

            
            /// <summary>
            /// This field is exposed as isSampler, starting with a lowercase letter. XML names are
            /// case-sensitive, so a document that spells the element IsSampler leaves this field
            /// null.
            /// </summary>
            private string issamplerField;

            
            /// <summary>
            /// Unlike the string flags, this field is a bool. The serializer accepts only
            /// xsd:boolean text ("true", "false", "1" or "0") and throws on anything else, such as
            /// "yes". A missing isPump element leaves the field false.
            /// </summary>
            private bool isPumpField;

            /// <summary>
            /// Exposed through the property NoInjectionSupported, so the XML element uses that name
            /// rather than a name based on this field.
            /// </summary>
            private string supportsNoInjectionField;

            private string techniqueField;

            /// <summary>
            /// A bool like isPumpField, so a missing SupportsOffline element reads as false, not as
            /// unknown.
            /// </summary>
            private bool supportsOfflineField;

            private bool isRcDeviceField;
            
            /// <summary>
            /// Both of the last two fields are bools with lowercase element names (isRcDevice,
            /// isAutoConfigDevice), and they default to false when absent.
            /// </summary>
            private bool isAutoConfigDeviceField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DisplayName
        {
            get
            {
                return this.displayNameField;
            }
            set
            {
                this.displayNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ID
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string AutoConfigID
        {
            get
            {
                return this.autoConfigIDField;
            }
            set
            {
                this.autoConfigIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string IsHidden
        {
            get
            {
                return this.isHiddenField;
            }
            set
            {
                this.isHiddenField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string IsCombinedContainer
        {
            get
            {
                return this.isCombinedContainerField;
            }
            set
            {
                this.isCombinedContainerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string StatusUIObj
        {
            get
            {
                return this.statusUIObjField;
            }
            set
            {
                this.statusUIObjField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string StatusUIAsm
        {
            get
            {
                return this.statusUIAsmField;
            }
            set
            {
                this.statusUIAsmField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string MethodUIObj
        {
            get
            {
                return this.methodUIObjField;
            }
            set
            {
                this.methodUIObjField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string MethodUIAsm
        {
            get
            {
                return this.methodUIAsmField;
            }
            set
            {
                this.methodUIAsmField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ConfigUIObj
        {
            get
            {
                return this.configUIObjField;
            }
            set
            {
                this.configUIObjField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ConfigUIAsm
        {
            get
            {
                return this.configUIAsmField;
            }
            set
            {
                this.configUIAsmField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ConfigIFObj
        {
            get
            {
                return this.configIFObjField;
            }
            set
            {
                this.configIFObjField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ConfigIFAsm
        {
            get
            {
                return this.configIFAsmField;
            }
            set
            {
                this.configIFAsmField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ProcessIFObj
        {
            get
            {
                return this.processIFObjField;
            }
            set
            {
                this.processIFObjField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ProcessIFAsm
        {
            get
            {
                return this.processIFAsmField;
            }
            set
            {
                this.processIFAsmField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ControlIFObj
        {
            get
            {
                return this.ControlIFObjField;
            }
            set
            {
                this.ControlIFObjField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ControlIFAsm
        {
            get
            {
                return this.ControlIFAsmField;
            }
            set
            {
                this.ControlIFAsmField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string UnifiedControlIFObj
        {
            get
            {
                return this.unifiedControlIFObjField;
            }
            set
            {
                this.unifiedControlIFObjField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string UnifiedControlIFAsm
        {
            get
            {
                return this.unifiedControlIFAsmField;
            }
            set
            {
                this.unifiedControlIFAsmField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string UnifiedStatusUIObj
        {
            get
            {
                return this.unifiedStatusUIObjField;
            }
            set
            {
                this.unifiedStatusUIObjField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string UnifiedStatusUIAsm
        {
            get
            {
                return this.unifiedStatusUIAsmField;
            }
            set
            {
                this.unifiedStatusUIAsmField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PretreatmentUIObj
        {
            get
            {
                return this.pretreatmentUIObjField;
            }
            set
            {
                this.pretreatmentUIObjField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PretreatmentUIAsm
        {
            get
            {
                return this.pretreatmentUIAsmField;
            }
            set
            {
                this.pretreatmentUIAsmField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string OnlineConfigUIObj
        {
            get
            {
                return this.onlineConfigUIObjField;
            }
            set
            {
                this.onlineConfigUIObjField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string OnlineConfigUIAsm
        {
            get
            {
                return this.onlineConfigUIAsmField;
            }
            set
            {
                this.onlineConfigUIAsmField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DashboardPluginProviderAsm
        {
            // This property and the next are auto-properties with compiler-generated backing
            // fields, unlike the explicit fields above. They still serialize as ordinary
            // unqualified elements named DashboardPluginProviderAsm and
            // DashboardPluginProviderObj.
            get;
            set;
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DashboardPluginProviderObj
        {
            get;
            set;
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Priority
        {
            get
            {
                return this.priorityIDField;
            }
            set
            {
                this.priorityIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string isSampler
        {
            // Returns the raw string. An empty element gives "" and a missing one gives null, so
            // callers have to handle both cases.
            get
            {
                return this.issamplerField;
            }
            set
            {
                this.issamplerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool isPump
        {
            // Reads the bool that the serializer parsed. Writing false back out produces an isPump
            // element containing "false" rather than leaving the element out.
            get
            {
                return this.isPumpField;
            }
            set
            {
                this.isPumpField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NoInjectionSupported
        {
            get
            {
                return this.supportsNoInjectionField;
            }
            set
            {
                this.supportsNoInjectionField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Technique
        {
            get
            {
                return this.techniqueField;
            }
            set
            {
                this.techniqueField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool SupportsOffline
        {
            get
            {
                return this.supportsOfflineField;
            }
            set
            {
                this.supportsOfflineField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool isRcDevice
        {
            get
            {
                return this.isRcDeviceField;
            }
            set
            {
                this.isRcDeviceField = value;
            }
        }

        /// <summary>
        /// This attribute spells Form with spaces around the equals sign. That is only formatting,
        /// and it serializes the same way as the other unqualified elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool isAutoConfigDevice
        {
            get
            {
                return this.isAutoConfigDeviceField;
            }
            set
            {
                this.isAutoConfigDeviceField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class DeviceType : IVoySCICModuleType, IVoyModuleType
    {
        
        /// <summary>
        /// These are DeviceType's settings. Like RCModuleType, it keeps most values as strings and
        /// only SupportsOffline, isRcDevice and isAutoConfigDevice as bools.
        /// </summary>
        private string modelNumberField;
        
        private string displayNameField;

        private string nameField;

        private string descriptionField;

        private string techniqueField;

        /// <summary>
        /// The setpoint and device-driver values come in TypeID/ProgID pairs, and each half is
        /// serialized on its own element.
        /// </summary>
        private string setpointIMOTypeIDField;

        private string setpointIMOProgIDField;

        
        private string deviceDriverIMOTypeIDField;

        
        private string deviceDriverIMOProgIDField;

        /// <summary>
        /// PersistenceType and PersistenceFileExt are stored verbatim. This class does no check
        /// that the extension agrees with the type.
        /// </summary>
        private string persistenceTypeField;

        private string persistenceFileExtField;

        private string setpointUIProgIDField;

        /// <summary>
        /// License-key text is copied from the XML as it stands. The class neither checks nor
        /// changes it.
        /// </summary>
        private string setpointUILicenseKeyField;

        private string deviceImageUIProgIDField;

        private string deviceImageUILicenseKeyField;

        /// <summary>
        /// Width and height are strings, so the serializer accepts non-numeric text such as "abc".
        /// A caller that needs a number has to parse it and deal with the failure.
        /// </summary>
        private string deviceImageWidthField;

        private string deviceImageHeightField;

        private string groupIDField;

        private string priorityIDField;

        /// <summary>
        /// Has no Field suffix, unlike its neighbours, but is exposed through the AcqReportPlugIn
        /// property and element in the same way.
        /// </summary>
        private string acqReportPlugIn;

        private bool supportsOfflineField;

        /// <summary>
        /// As in RCModuleType, this maps to the element NoInjectionSupported and holds free text.
        /// </summary>
        private string supportsNoInjectionField;

        private string issamplerField;

        /// <summary>
        /// The isRcDevice property on this field has no XmlElementAttribute. XmlSerializer still
        /// writes it, because it is a public read/write property, as an element named isRcDevice. A
        /// missing element leaves it false.
        /// </summary>
        private bool isRcDeviceField;
        
        private bool isAutoConfigDeviceField;

        /// <summary>
        /// These two have explicit backing fields here, while RCModuleType uses auto-properties.
        /// The element names DashboardPluginProviderAsm and DashboardPluginProviderObj are the same
        /// in both classes.
        /// </summary>
        private string dashboardPluginProviderAsm;

        private string dashboardPluginProviderObj;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ModelNumber
        {
            get
            {
                return this.modelNumberField;
            }
            set
            {
                this.modelNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DisplayName
        {
            get
            {
                return this.displayNameField;
            }
            set
            {
                this.displayNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Technique
        {
            get
            {
                return this.techniqueField;
            }
            set
            {
                this.techniqueField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SetpointIMOTypeID
        {
            get
            {
                return this.setpointIMOTypeIDField;
            }
            set
            {
                this.setpointIMOTypeIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SetpointIMOProgID
        {
            get
            {
                return this.setpointIMOProgIDField;
            }
            set
            {
                this.setpointIMOProgIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DeviceDriverIMOTypeID
        {
            get
            {
                return this.deviceDriverIMOTypeIDField;
            }
            set
            {
                this.deviceDriverIMOTypeIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DeviceDriverIMOProgID
        {
            get
            {
                return this.deviceDriverIMOProgIDField;
            }
            set
            {
                this.deviceDriverIMOProgIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PersistenceType
        {
            get
            {
                return this.persistenceTypeField;
            }
            set
            {
                this.persistenceTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PersistenceFileExt
        {
            get
            {
                return this.persistenceFileExtField;
            }
            set
            {
                this.persistenceFileExtField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SetpointUIProgID
        {
            get
            {
                return this.setpointUIProgIDField;
            }
            set
            {
                this.setpointUIProgIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SetpointUILicenseKey
        {
            get
            {
                return this.setpointUILicenseKeyField;
            }
            set
            {
                this.setpointUILicenseKeyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DeviceImageUIProgID
        {
            get
            {
                return this.deviceImageUIProgIDField;
            }
            set
            {
                this.deviceImageUIProgIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DeviceImageUILicenseKey
        {
            get
            {
                return this.deviceImageUILicenseKeyField;
            }
            set
            {
                this.deviceImageUILicenseKeyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DeviceImageWidth
        {
            get
            {
                return this.deviceImageWidthField;
            }
            set
            {
                this.deviceImageWidthField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DeviceImageHeight
        {
            get
            {
                return this.deviceImageHeightField;
            }
            set
            {
                this.deviceImageHeightField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string GroupID
        {
            get
            {
                return this.groupIDField;
            }
            set
            {
                this.groupIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Priority
        {
            // Text, like the Priority of RCModuleType. Any comparison between the priorities of
            // the two kinds of type works on the raw strings unless callers convert them.
            get
            {
                return this.priorityIDField;
            }
            set
            {
                this.priorityIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string AcqReportPlugIn
        {
            get
            {
                return this.acqReportPlugIn;
            }
            set
            {
                this.acqReportPlugIn = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool SupportsOffline
        {
            get
            {
                return this.supportsOfflineField;
            }
            set
            {
                this.supportsOfflineField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NoInjectionSupported
        {
            get
            {
                return this.supportsNoInjectionField;
            }
            set
            {
                this.supportsNoInjectionField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string isSampler
        {
            get
            {
                return this.issamplerField;
            }
            set
            {
                this.issamplerField = value;
            }
        }
        
        /// <remarks/>
        public bool isRcDevice
        {
            get
            {
                return this.isRcDeviceField;
            }
            set
            {
                this.isRcDeviceField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool isAutoConfigDevice
        { 
            get 
            { 
                return this.isAutoConfigDeviceField; 
            } 
            set 
            { 
                this.isAutoConfigDeviceField = value; 
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DashboardPluginProviderAsm
        { 
            get 
            { 
                return this.dashboardPluginProviderAsm; 
            } 
            set 
            { 
                this.dashboardPluginProviderAsm = value; 
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DashboardPluginProviderObj
        { 
            get 
            { 
                return this.dashboardPluginProviderObj; 
            } 
            set 
            { 
                this.dashboardPluginProviderObj = value; 
            }
        }
    }
}
#endregion

namespace Agilent.MassSpectrometry.LCMSAcquisition.FensaVan
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class InstrTypes
    {
        
        /// <summary>
        /// Because XmlElementAttribute is placed on an array, the items appear as repeated
        /// instrType elements directly under InstrTypes, with no wrapper element. If none are
        /// present, the array stays null rather than empty.
        /// </summary>
        private InstrTypesInstrType[] instrTypeField;
        
        /// <summary>
        /// Serialized as an attribute on the InstrTypes root element, not as a child element, and
        /// kept as the raw string.
        /// </summary>
        private string versionField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("instrType", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public InstrTypesInstrType[] instrType
        {
            // Returns the array itself, not a copy, so changes to its elements are visible to
            // every holder of this InstrTypes.
            get
            {
                return this.instrTypeField;
            }
            set
            {
                this.instrTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string version
        {
            get
            {
                return this.versionField;
            }
            set
            {
                this.versionField = value;
            }
        }
    }
}


namespace Agilent.MassSpectrometry.LCMSAcquisition.FensaVan
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    internal class NewDataSet
    {
        
        /// <summary>
        /// Each InstrTypes element found directly under this wrapper becomes one entry of the
        /// array. The element name InstrTypes comes from the attribute, not from the property name
        /// Items.
        /// </summary>
        private InstrTypes[] itemsField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("InstrTypes")]
        internal InstrTypes[] Items
        {
            get
            {
                return this.itemsField;
            }
            set
            {
                this.itemsField = value;
            }
        }
    }
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class AllSCICDeviceTypes
    {
        
        /// <summary>
        /// Unlike InstrTypes, this array has a wrapper. XmlArrayAttribute writes a DeviceTypes
        /// element, and XmlArrayItemAttribute writes one DeviceType child inside it for each entry.
        /// IsNullable=false means a null entry is left out rather than written as a nil element.
        /// </summary>
        private DeviceType[] deviceTypesField;
        
        /// <summary>
        /// An XML attribute on the AllSCICDeviceTypes root, kept as the raw string.
        /// </summary>
        private string versionField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("DeviceType", typeof(DeviceType), Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public DeviceType[] DeviceTypes
        {
            get
            {
                return this.deviceTypesField;
            }
            set
            {
                this.deviceTypesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string version
        {
            get
            {
                return this.versionField;
            }
            set
            {
                this.versionField = value;
            }
        }
    }    
}

namespace Agilent.MassSpectrometry.LCMSAcquisition.FensaVan
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    internal class NewDataSetSCIC
    {
        
        /// <summary>
        /// Holds one AllSCICDeviceTypes entry for each AllSCICDeviceTypes element directly under
        /// this wrapper. The element name comes from the attribute on ItemsSCIC.
        /// </summary>
        private AllSCICDeviceTypes[] itemsFieldSCIC;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AllSCICDeviceTypes")]
        public AllSCICDeviceTypes[] ItemsSCIC
        {
            get
            {
                return this.itemsFieldSCIC;
            }
            set
            {
                this.itemsFieldSCIC = value;
            }
        }
    }
}

namespace Agilent.MassSpectrometry.LCMSAcquisition.FensaVan
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class Devices : ICloneable

    {
        /// <summary>
        /// This is the only state of Devices. The constructor replaces the null initializer with an
        /// empty list, so a new instance can be searched and changed straight away.
        /// </summary>
        List<VoyModule> m_VoyModuleList = null;
        /// <summary>
        /// Starting with an empty list means Count is 0. SetConfiguredModule then takes its
        /// append-only path, and both Find methods return null.
        /// </summary>
        public Devices()
        {
            m_VoyModuleList = new List<VoyModule>();
        }
        
        /// <summary>
        /// This function returns a specific module type that matches the given 
        /// search condition or null, if no match is found
        /// </summary>
        /// <param name="sModuleTypeName"></param>
        /// <returns></returns>
        public VoyModule FindRCRCDeviceByModuleType(string sModuleTypeName)
        {  
            // A linear scan that returns the first module whose DevID equals the argument, using
            // the == string operator (ordinal and case-sensitive). For example, with DevIDs [A, B,
            // A] a search for A returns the entry at index 0. A null argument matches a module
            // whose DevID is null.
            foreach (VoyModule rModule in m_VoyModuleList)
            {
                if (rModule.DevID == sModuleTypeName)   
                    return rModule;
            }
            
            return null;

        }
        /// <summary>
        /// This function returns a specific module type that matches the given 
        /// search condition or null, if no match is found
        /// </summary>
        /// <param name="sTypeIDName"></param>
        /// <returns></returns>
        public VoyModule FindSCICDeviceByModuleType(string sTypeIDName)
        {
            // Performs exactly the same scan as FindRCRCDeviceByModuleType over the same list. The
            // two methods give the same result for the same string, and neither filters by the
            // kind of module.
            foreach (VoyModule rModule in m_VoyModuleList)
            {
                if (rModule.DevID == sTypeIDName)
                    return rModule;
            }
            return null;
        }
        /// <summary>
        /// The setter replaces the list reference itself. Assigning null makes the Find methods,
        /// SetConfiguredModule and RemoveConfiguredModule throw NullReferenceException when they
        /// next touch the list.
        /// </summary>
        public List<VoyModule> VoyModuleList
        {
            get
            {
                return m_VoyModuleList;
            }
            set
            {
                m_VoyModuleList = value;
            }
        }

        #region ICloneable Members

        /// <summary>
        /// The copy gets the same List instance, not a new list. Adding to or removing from either
        /// Devices therefore changes what the other sees, although reassigning VoyModuleList on one
        /// of them detaches it.
        /// </summary>
        public object Clone()
        {
            Devices voy = new Devices();
            voy.m_VoyModuleList = VoyModuleList;
            return voy;
        }

        /// <summary>
        /// Set Configured Module (isCommunicating == true)
        /// </summary>
        /// <param name="devID"></param>
        /// <param name="iModel"></param>
        public void SetConfiguredModule(string devID, IVoyModule iModel)
        {

            // Count is read once, before any change. The later numOfModules == 0 test still sees
            // the old count, so a module appended in the non-empty branch is not added a second
            // time.
            int numOfModules = this.VoyModuleList.Count;
            bool existFlag = false;
            // addModule is only a working variable. It is overwritten from the list during the
            // scan and finally holds the module that was stored.
            VoyModule addModule = new VoyModule();
            try
            {
                if (numOfModules > 0)
                {
                    // Scans by index so that a match can be replaced in place, keeping its
                    // position. For example, with DevIDs [A, B] and devID "B", index 1 is
                    // overwritten and the count stays 2.
                    for (int i = 0; i < numOfModules; i++)
                    {
                        addModule = this.VoyModuleList[i];
                        // string.Equals here is ordinal and case-sensitive. An existing entry
                        // whose DevID is null throws NullReferenceException at this point, and the
                        // catch below rethrows it.
                        if (addModule.DevID.Equals(devID))
                        {
                            // The match is made on the devID parameter, not on iModel's own DevID.
                            // If the two differ, the stored module's DevID is no longer devID. The
                            // cast throws InvalidCastException when iModel is not a VoyModule, and
                            // a null iModel is stored as null.
                            addModule = (VoyModule)iModel;
                            this.VoyModuleList[i] = addModule;
                            existFlag = true;
                            break;
                        }
                    }
                    // When no entry matched, the module goes at the end. For example, with DevIDs
                    // [A, B] and devID "C" it becomes index 2.
                    if (!existFlag)
                    {
                        addModule = (VoyModule)iModel;
                        this.VoyModuleList.Add(addModule);
                    }
                }
                // An empty list needs no scan, so the module is added directly. This makes the
                // first configured module index 0.
                if (numOfModules == 0)
                {
                    addModule = (VoyModule)iModel;
                    this.VoyModuleList.Add(addModule);
                }
            }
            catch
            {
                // A bare throw rethrows the original exception with its stack trace, so any
                // failure reaches the caller unchanged. This includes a cast failure, or a null
                // DevID or null list.
                throw;
            }
        }

        /// <summary>
        /// Remove Configured Module (isCommunicating == false)
        /// </summary>
        /// <param name="deviceID"></param>
        public void RemoveConfiguredModule(string deviceID)
        {
            // The count is cached for the loop bound. This is why the loop must stop right after
            // RemoveAt, because the list has shrunk by then.
            int numOfModules = this.VoyModuleList.Count;
            try
            {
                if (numOfModules > 0)
                {
                    for(int i = 0; i < numOfModules; i++)
                    {
                        VoyModule delModule = this.VoyModuleList[i];
                        // Ordinal, case-sensitive comparison on each stored DevID. A null deviceID
                        // matches nothing, and a stored module with a null DevID throws
                        // NullReferenceException.
                        if (delModule.DevID.Equals(deviceID))
                        {
                            // Only the first matching entry is removed, so with DevIDs [A, B, A],
                            // removing "A" leaves [B, A]. The break matters: without it, the loop
                            // would keep indexing up to the old count and go past the end of the
                            // shorter list.
                            this.VoyModuleList.RemoveAt(i);
                            break;
                        }
                    }
                }
            }
            catch
            {
                // Rethrows unchanged. When no entry matches, the method returns normally and
                // leaves the list as it was.
                throw;
            }

        }
        #endregion
    }
}
