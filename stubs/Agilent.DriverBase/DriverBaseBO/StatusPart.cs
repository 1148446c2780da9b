// Stand-in for the LC driver framework's status part base (outside code): knows its root status and its default.
namespace Agilent.DriverBase.DriverBaseBO
{
    public abstract class StatusPart : BusinessObject, IStatusPart, IBusinessObjectWithDefault, IBusinessObjectWithUnits
    {
        private readonly StatusBaseType m_root;
        private readonly StatusPart m_default;

        protected StatusPart(StatusBaseType root)
            : this(root, null)
        {
        }

        protected StatusPart(StatusBaseType root, StatusPart defaultData)
        {
            m_root = root;
            m_default = defaultData;
        }

        /// <summary>True for the default object of its kind, made from the driver's own data.</summary>
        public bool ContainsInfrastructureData
        {
            get { return Root == null || Root.IsInfrastructure; }
        }

        public StatusBaseType Root
        {
            get { return m_root ?? this as StatusBaseType; }
        }

        public StatusPart Default
        {
            get { return m_default; }
        }
    }
}
