// Stand-in for the LC driver framework's configuration part base (outside code): knows its root configuration and its default.
namespace Agilent.DriverBase.DriverBaseBO
{
    /// <summary>
    /// Stores the root, default and infrastructure flag it is given; without a root, Root gives
    /// this object when it is a ConfigBaseType, else null.
    /// </summary>
    public abstract class ConfigPart : BusinessObject, IConfigPart, IBusinessObjectWithDefault, IBusinessObjectWithUnits
    {
        private readonly bool m_isInfrastructure;
        private readonly ConfigBaseType m_root;
        private readonly ConfigPart m_default;

        protected ConfigPart(bool isInfrastructure, ConfigBaseType root, ConfigPart defaultData)
        {
            m_isInfrastructure = isInfrastructure;
            m_root = root;
            m_default = defaultData;
        }

        public bool ContainsInfrastructureData
        {
            get { return m_isInfrastructure; }
        }

        public ConfigBaseType Root
        {
            get { return m_root ?? this as ConfigBaseType; }
        }

        public ConfigPart Default
        {
            get { return m_default; }
        }
    }
}
