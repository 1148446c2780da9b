namespace Agilent.MassSpectrometry.OEM {
    using System.Xml.Serialization;

    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    public enum DeviceType {
        
        /// <remarks/>
        IonSource=0,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("OEMDeviceInfo", Namespace="", IsNullable=false)]
    public class OEMDeviceInformation {
        
        private OEMDeviceInformationOEMDevices oEMDevicesField;
        
        /// <remarks/>
        public OEMDeviceInformationOEMDevices OEMDevices {
            get {
                return this.oEMDevicesField;
            }
            set {
                this.oEMDevicesField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class OEMDeviceInformationOEMDevices {
        
        private OEMDevice[] oEMDeviceField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("OEMDevice")]
        public OEMDevice[] OEMDevice {
            get {
                return this.oEMDeviceField;
            }
            set {
                this.oEMDeviceField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class OEMDevice {
        
        private long deviceIdField;
        
        private DeviceType deviceTypeField;

        private long ibuttonField;

        private string nameField;
        
        private CompatibleInst compatibleInstField;
        
        private string setpointPlugInField;
        
        private string driverPlugInField;
        
        private string deviceInfoField;
        
        private bool loggingField;
        
        private bool loggingFieldSpecified;
        
        /// <remarks/>
        public long deviceId {
            get {
                return this.deviceIdField;
            }
            set {
                this.deviceIdField = value;
            }
        }
        
        /// <remarks/>
        public DeviceType deviceType {
            get {
                return this.deviceTypeField;
            }
            set {
                this.deviceTypeField = value;
            }
        }
        
        /// <remarks/>
        public long ibutton {
            get {
                return this.ibuttonField;
            }
            set {
                this.ibuttonField = value;
            }
        }
        
        /// <remarks/>
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public CompatibleInst compatibleInst {
            get {
                return this.compatibleInstField;
            }
            set {
                this.compatibleInstField = value;
            }
        }
        
        /// <remarks/>
        public string setpointPlugIn {
            get {
                return this.setpointPlugInField;
            }
            set {
                this.setpointPlugInField = value;
            }
        }
        
        /// <remarks/>
        public string driverPlugIn {
            get {
                return this.driverPlugInField;
            }
            set {
                this.driverPlugInField = value;
            }
        }
        
        /// <remarks/>
        public string deviceInfo {
            get {
                return this.deviceInfoField;
            }
            set {
                this.deviceInfoField = value;
            }
        }
        
        /// <remarks/>
        public bool logging {
            get {
                return this.loggingField;
            }
            set {
                this.loggingField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool loggingSpecified {
            get {
                return this.loggingFieldSpecified;
            }
            set {
                this.loggingFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CompatibleInst {
        
        private string[] msTypeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("msType")]
        public string[] msType {
            get {
                return this.msTypeField;
            }
            set {
                this.msTypeField = value;
            }
        }
    }
}
