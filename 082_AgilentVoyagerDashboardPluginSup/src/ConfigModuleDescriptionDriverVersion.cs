using System;
using Agilent.RapidControl.ConfigInterfaces;

using Agilent.RapidControl.KeyValueInterfaces;
using Agilent.RapidControl.Types;
using Agilent.RapidControl.DataInterfaces;

namespace Agilent.Voyager.DashboardPluginSupport
{
    /// <summary>
    /// DashboardPlugin Module Description base class
    /// In Addition to the IRCConfigDriverVersion base class,
    /// it carries the notify values when a single host drive
    /// has multiple devices( a disk drive with partitions)
    /// derive this class with and set the addtitional values, if
    /// you like to display them.
    /// </summary>
    public class ConfigModuleDescriptionDriverVersion :
        IRCConfigModuleDescriptionDriverVersion
    {
        /// <summary>
        /// All values are set only by the constructor; the parameterless constructor leaves every
        /// field null, including the connection info and the additional descriptions.
        /// </summary>
        private string _moduleID;
        private string _moduleDisplayName;
        private string _driverVersion;
        private string _firmwareRevision;
        private string _serialNumber;
        private string _vender;
        private ConnectionInfo _connectionInfo;
        private IRCKeyValueString[] _additionalDescriptions;

        /// <summary>
        /// Constructor
        /// </summary>
        public ConfigModuleDescriptionDriverVersion()
        {
        }

        /// <summary>
        /// Class Constructor
        /// </summary>
        /// <param name="moduleID"></param>
        /// <param name="moduleDisplayName"></param>
        /// <param name="driverVersion"></param>
        /// <param name="connectionInfo"></param>
        /// <param name="firmwareRevision"></param>
        /// <param name="serialNumber"></param>
        /// <param name="vendor"></param>
        /// <param name="additionalDescriptions"></param>
        public ConfigModuleDescriptionDriverVersion(String moduleID,
            String moduleDisplayName,
            String driverVersion,
            ConnectionInfo connectionInfo,
            String firmwareRevision,
            String serialNumber,
            String vendor,
            IRCKeyValueString[] additionalDescriptions)
        {
            _moduleID = moduleID;
            _moduleDisplayName = moduleDisplayName;
            _driverVersion = driverVersion;
            _firmwareRevision = firmwareRevision;
            _serialNumber = serialNumber;
            _vender = vendor;
            _connectionInfo = connectionInfo;
            // A null array becomes an empty one, so AdditionalDescriptions never returns null; the
            // other values are stored as given and may be null.
            _additionalDescriptions = additionalDescriptions ?? new IRCKeyValueString[0];

        }

        /// <summary>
        /// Driver Version
        /// </summary>
        public string DriverVersion
        {
            get { return _driverVersion; }
        }

        /// <summary>
        /// Additional Description
        /// </summary>
        public IRCKeyValueString[] AdditionalDescriptions
        {
            get { return _additionalDescriptions; }
        }

        /// <summary>
        /// Connection Information
        /// </summary>
        public IRCConnectionInfo ConnectionInfo
        {
            get
            {
                // Returns the ConnectionInfo instance passed in, so later changes made to that
                // object through its setters are seen here.
                return _connectionInfo;
            }
        }

        /// <summary>
        /// FirmwareRevision
        /// </summary>
        public string FirmwareRevision
        {
            get { return _firmwareRevision; }
        }

        /// <summary>
        /// Module DisplayName
        /// </summary>
        public string ModuleDisplayName
        {
            get { return _moduleDisplayName; }
        }

        /// <summary>
        /// Module ID
        /// </summary>
        public string ModuleID
        {
            get { return _moduleID; }
        }

        /// <summary>
        /// Serial Number
        /// </summary>
        public string SerialNumber
        {
            get { return _serialNumber; }
        }

        /// <summary>
        /// Vendor
        /// </summary>
        public string Vendor
        {
            get { return _vender; }
        }
    }
}
