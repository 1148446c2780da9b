using System;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;

namespace Agilent.MassSpectrometry.LCMSAcquisition.MethodReportPlugin
{
    /// <summary>
    /// Relavent device data from method report xml.
    /// </summary>
    public class DeviceInfo : IEquatable<DeviceInfo>
    {
        private String _deviceID;
        private IVoyModuleType _moduleType;
        /// <summary>
        /// Could be null, if device is not added to instrument config.
        /// </summary>
        private IVoyModule _module;
        private Int32 _ordinal;

        /// <summary>
        /// Initializes a new instance of <see cref="DeviceInfo"/> class.
        /// </summary>
        /// <param name="deviceID"> Device ID. </param>
        /// <param name="moduleType"> Type of the module. </param>
        /// <param name="ordinal"> The ordinal of device in method xml. The default order is 0.  </param>
        public DeviceInfo(String deviceID, IVoyModuleType moduleType, Int32 ordinal)
        {
            if (moduleType == null)
                throw new ArgumentNullException("moduleType");
            // deviceID may be null. In that case equality falls back to comparing null ids, and
            // the hash code is 0.
            _deviceID = deviceID;
            _moduleType = moduleType;
            _ordinal = ordinal;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="DeviceInfo"/> class with the matching module.
        /// </summary>
        /// <param name="deviceID"> Device ID. </param>
        /// <param name="moduleType"> Type of the module. </param>
        /// <param name="ordinal"> The ordinal of device in method xml. The default order is 0.  </param>
        /// <param name="module"> Module from instrument configuration. </param>
        public DeviceInfo(String deviceID, IVoyModuleType moduleType, Int32 ordinal,IVoyModule module)
        {
            if (moduleType == null)
                throw new ArgumentNullException("moduleType");
            _deviceID = deviceID;
            _moduleType = moduleType;
            _ordinal = ordinal;
            _module = module;
        }

        /// <summary>
        /// Gets the device ID.
        /// </summary>
        public String DeviceID
        {
            get { return _deviceID; }
        }

        /// <summary>
        /// If device is found in instrument configuration module can be matched DisplayName is preferred otherwise description. Otherwise friendly name present in xml is used.
        /// </summary>
        public String DeviceName
        {
            get 
            {
                // With no configured module, the name comes from the type: its display name, or
                // its description if the display name is empty. Otherwise the name is the module's
                // display name, or its DevID if the display name is empty.
                if (_module == null)
                {
                    return String.IsNullOrEmpty(_moduleType.DisplayName) ? _moduleType.Description : _moduleType.DisplayName;
                }
                return string.IsNullOrEmpty(_module.DisplayName) ? _module.DevID : _module.DisplayName;
            }
        }

        /// <summary>
        /// In Datafile instrument configuration file, an instrument may have multiple devices of same type. In that case order in which device appears is used. By default 0.
        /// </summary>
        public Int32 Ordinal
        {
            get { return _ordinal; }
        }

        /// <summary>
        /// Determines whether this instance is RC device. Some device wont't have physical identification They are listed as <see cref="PretreatmentDevice"/>
        /// </summary>
        public Boolean IsRCDevice
        {
            get
            {
                return _moduleType.isRcDevice;
            }
        }

        /// <summary>
        /// Gets the module. <remarks>THIS MAY BE NULL!</remarks>
        /// </summary>
        public IVoyModule Module
        {
            get { return _module; }
        }

        /// <summary>
        /// Gets the module type.
        /// </summary>
        public IVoyModuleType ModuleType
        {
            get { return _moduleType; }
        }

        /// <summary>
        /// Gets or sets the device method xml.
        /// </summary>
        public string MethodXml { get; set; }

        /// <summary>
        /// Gets or sets the device pretreatment xml.
        /// </summary>
        public string PretreatXml { get; set; }
        
        /// <summary>
        /// Gets or sets the SPIMO object of the device.
        /// </summary>
        public object SPIMO { get; set; }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return DeviceName;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            // The hash uses only DeviceID, to match Equals. A null or empty id hashes to 0.
            if (!String.IsNullOrEmpty(DeviceID))
                return DeviceID.GetHashCode();
            return 0;
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object" /> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            var deviceInfo = obj as DeviceInfo;
            return Equals(deviceInfo);
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        /// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
        /// </returns>
        public bool Equals(DeviceInfo other)
        {
            if (other == null)
                return false;
            if (object.ReferenceEquals(this, other))
                return true;
            // Identity is only the device ID, compared ordinally and case-sensitively. Devices of
            // different types or ordinals with the same ID count as equal.
            return String.Equals(DeviceID, other.DeviceID, StringComparison.Ordinal);
        }       
    }
}
