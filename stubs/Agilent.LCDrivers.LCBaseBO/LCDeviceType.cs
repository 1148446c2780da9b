// Stand-in for the LC base business objects' linked device (outside code): a module identifier
// "ModuleType:SerialNumber" (empty when no module is linked), kept in XML as its two halves.
using System.Text.RegularExpressions;
using Agilent.DriverBase.DriverBaseBO;

namespace Agilent.LCDrivers.LCBaseBO
{
    public class LCDeviceType : ConfigPart, ILCDeviceType
    {
        private static readonly Regex s_identifierPattern = new Regex(@"^[A-Za-z0-9_\-]+:[A-Za-z0-9_\-]+$");
        private string m_moduleIdentifier = string.Empty;

        public LCDeviceType(bool isInfrastructure, ConfigBaseType root, LCDeviceType defaultData)
            : base(isInfrastructure, root, defaultData)
        {
            if (defaultData != null)
                m_moduleIdentifier = defaultData.ModuleIdentifier;
        }

        public string ModuleIdentifier
        {
            get { return m_moduleIdentifier; }
            set
            {
                value = value ?? string.Empty;
                if (m_moduleIdentifier != value)
                {
                    m_moduleIdentifier = value;
                    OnPropertyChanged("ModuleIdentifier");
                    OnPropertyChanged("ModuleIdentifierForDataBinding");
                }
            }
        }

        /// <summary>The identifier as a user edits it; checked with IsValid.</summary>
        public string ModuleIdentifierForDataBinding
        {
            get { return ModuleIdentifier; }
            set { ModuleIdentifier = value; }
        }

        /// <summary>An empty identifier (no module linked) or "ModuleType:SerialNumber".</summary>
        public static bool IsValid(string moduleIdentifier)
        {
            return string.IsNullOrEmpty(moduleIdentifier) || s_identifierPattern.IsMatch(moduleIdentifier);
        }

        protected override object CreateSerializerObject()
        {
            return new Serializer.LCDeviceType();
        }

        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);
            ModuleIdentifier = ((ILCDeviceType)src).ModuleIdentifier;
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            var ser = (Serializer.LCDeviceType)serObj;
            ModuleIdentifier = string.IsNullOrEmpty(ser.SerialNumber) ? (ser.ModuleType ?? string.Empty) : ser.ModuleType + ":" + ser.SerialNumber;
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);
            var ser = (Serializer.LCDeviceType)serObj;
            int colon = ModuleIdentifier.IndexOf(':');
            ser.ModuleType = colon < 0 ? ModuleIdentifier : ModuleIdentifier.Substring(0, colon);
            ser.SerialNumber = colon < 0 ? string.Empty : ModuleIdentifier.Substring(colon + 1);
        }
    }
}
