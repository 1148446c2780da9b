/*
 * Worklist column tied to one device: it adds a required device id and the key identification its
 * values belong to, and converts typed text into a key value. Every constructor passes false to
 * the base, so device columns never allow multiple instances.
 */
using System;
using System.Runtime.InteropServices;
using Agilent.RapidControl.KeyValueIdentificationInterfaces;

namespace Agilent.MassSpectrometry.LCMSAcquisition.Worklist.Extensions
{
    [ComVisible(true)]
    [Guid("C5D0FE11-D6EE-4d65-B1B4-50E8BBAC9669")]
    public class DeviceColumn : WorklistColumn, IDeviceColumn
    {
        private string _deviceId;

        public DeviceColumn(string deviceId, string name, string displayName)
            : this(deviceId, name, displayName, ColumnDataType.String, null, null)
        { }
        public DeviceColumn(string deviceId, string name, string displayName, ColumnDataType columnDataType)
            : this(deviceId, name, displayName, columnDataType, null, null)
        { }
        public DeviceColumn(string deviceId, string name, string displayName, ColumnDataType columnDataType, IColumnValueValidator valueValidator)
            : this(deviceId, name, displayName, columnDataType, valueValidator, null)
        { }
        public DeviceColumn(string deviceId, string name, string displayName, ColumnDataType columnDataType, IColumnValueValidator valueValidator, IColumnInputControl inputControl)
            : base(name, displayName, columnDataType, false, valueValidator, inputControl)
        {
            // A null or empty device id throws before the field is set; the base constructor has
            // already checked the name and display name.
            ThrowHelper.ThrowIfNullOrEmpty(deviceId, "deviceId", "DeviceId cannot be null or empty.");
            _deviceId = deviceId;
        }

        public string DeviceId
        {
            get { return _deviceId; }
        }

        /// <summary>
        /// Set only from inside the assembly after construction, as DeviceColumnProvider does; it
        /// stays null until then.
        /// </summary>
        public IRCKeyIdentification KeyIdentification { get; internal set; }

        #region Interface implementation
        /// <summary>
        /// The conversion is left to Helper.TryCreateValue, given whatever KeyIdentification is set
        /// when this is called.
        /// </summary>
        public bool TryCreateValue(string stringValue, out RapidControl.KeyValueInterfaces.IRCKeyValue value, out string errorMessage)
        {
            return Helper.TryCreateValue(this.KeyIdentification, stringValue, out value, out errorMessage);
        }

        #endregion
    }
}
