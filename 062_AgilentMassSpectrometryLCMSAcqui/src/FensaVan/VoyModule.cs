using System;

namespace Agilent.MassSpectrometry.LCMSAcquisition.FensaVan
{
    /// <summary>
    /// Also written by XmlSerializer as part of the module list, so property names are XML element
    /// names.
    /// </summary>
    [Serializable]
    public class VoyModule : IVoyModule, ICloneable
    {
        private string m_DevID=String.Empty;
        private string m_DevName;
        private string m_DisplayName;
        private int m_OrdinalNumber;
        private string m_ModelNumber;
        private string m_SerialNumber;
        private string m_FirmwareVersion;
        private string m_ConfigXML;
        private string m_ClusterDeviceID;
        private bool m_isRCDevice;
        private string m_ClusterParentID;

        public VoyModule()
        {
            m_DevID=String.Empty;
            m_DevName=String.Empty;
            m_DisplayName=String.Empty;
            // Ordinals default to 1.
            m_OrdinalNumber=1;
            m_ModelNumber=String.Empty;
            m_SerialNumber=String.Empty;
            m_FirmwareVersion=String.Empty;
            m_ConfigXML=String.Empty;
            m_ClusterDeviceID=String.Empty;
            // A new module counts as a rapid control device unless told otherwise.
            m_isRCDevice=true;
            m_ClusterParentID=String.Empty;
        }

        #region Properties

        /// <summary>
        /// Device ID
        /// </summary>
        public string DevID
        {
            get
            {
                return m_DevID;
            }
            set
            {
                m_DevID=value;
            }
        }
        /// <summary>
        /// Device Name
        /// </summary>
        public string DevName
        {
            get
            {
                return m_DevName;
            }
            set
            {
                m_DevName = value;
            }
        }
        /// <summary>
        /// Device DisplayName
        /// </summary>
        public string DisplayName
        {
            get
            {
                return m_DisplayName;
            }
            set
            {
                m_DisplayName = value;
            }
        }
        /// <summary>
        /// Order number for identical type of devices
        /// </summary>
        public int OrdinalNumber
        {
            get
            {
                return m_OrdinalNumber;
            }
            set
            {
                m_OrdinalNumber = value;
            }
        }
        /// <summary>
        /// ModelNumber
        /// </summary>
        public string ModelNumber
        {
            get
            {
                return m_ModelNumber;
            }
            set
            {
                m_ModelNumber = value;
            }
        }
        /// <summary>
        /// Serial Number
        /// </summary>
        public string SerialNumber
        {
            get
            {
                return m_SerialNumber;
            }
            set
            {
                m_SerialNumber = value;
            }
        }
        /// <summary>
        /// Firmware version
        /// </summary>
        public string FirmwareVersion
        {
            get
            {
                return m_FirmwareVersion;
            }
            set
            {
                m_FirmwareVersion = value;
            }
        }
        /// <summary>
        /// The device config xml
        /// </summary>
        public string ConfigXML
        {
            get
            {
                return m_ConfigXML;
            }
            set
            {
                m_ConfigXML = value;
            }
        }
        /// <summary>
        /// The cluster unit ID
        /// </summary>
        public string ClusterDeviceID
        {
            get
            {
                return m_ClusterDeviceID;
            }
            set
            {
                m_ClusterDeviceID = value;
            }
        }
        /// <summary>
        /// Determines if the device is rapid control device
        /// </summary>
        public bool isRCDevice
        {
            get
            {
                return m_isRCDevice;
            }
            set
            {
                m_isRCDevice = value;
            }
        }
        /// <summary>
        /// The device id of the parent.
        /// </summary>
        /// <remarks>
        /// To support a multi-path LC design, root modules are allowed to have a parent
        /// device to which they can forward commands they do not understand.  E.g. the 
        /// LC Cycle Composer module might send commands to the Nano pump it does not
        /// understand to the HiP ALS because it nows it has a configured HiP ALS as it's
        /// parent.
        /// </remarks>
        public string ClusterParentID
        {
            get
            {
                return m_ClusterParentID;
            }
            set
            {
                m_ClusterParentID = value;
            }
        }

        /// <summary>
        /// The module's configuration ID (empty unless the configuration file names one).
        /// </summary>
        public string ModuleConfigID { get; set; } = String.Empty;

        /// <summary>
        /// Prepares the module's capabilities for a caller: they are the catalog entries of its module type, read with
        /// the configuration, so there is nothing more to prepare.
        /// </summary>
        public void InitCapabilityProvider()
        {
        }

        #endregion //Properties

        #region ICloneable Members

        public object Clone()
        {
            // A field-by-field copy; all members are strings or value types, so nothing mutable is
            // shared. The private field can be set in the initializer because it is within the
            // same class.
            return new VoyModule
            {
                DevID = this.DevID,
                DevName = this.DevName,
                DisplayName = this.DisplayName,
                OrdinalNumber = this.OrdinalNumber,
                ModelNumber = this.ModelNumber,
                SerialNumber = this.SerialNumber,
                FirmwareVersion = this.FirmwareVersion,
                ConfigXML = this.ConfigXML,
                ClusterDeviceID = this.ClusterDeviceID,
                isRCDevice = this.isRCDevice,
                m_ClusterParentID = this.m_ClusterParentID,
                ModuleConfigID = this.ModuleConfigID
            };
        }

        #endregion
    }
    
}
