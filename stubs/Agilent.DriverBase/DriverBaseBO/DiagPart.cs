// Stand-in for the LC driver framework's diagnosis part base (outside code): knows its root diagnosis object and its default.
namespace Agilent.DriverBase.DriverBaseBO
{
    public abstract class DiagPart : BusinessObject, IDiagPart, IBusinessObjectWithDefault, IBusinessObjectWithUnits
    {
        private readonly DiagBaseType m_root;
        private readonly DiagPart m_default;

        protected DiagPart(DiagBaseType root)
            : this(root, null)
        {
        }

        protected DiagPart(DiagBaseType root, DiagPart defaultData)
        {
            m_root = root;
            m_default = defaultData;
        }

        /// <summary>True for the default object of its kind, made from the driver's own data.</summary>
        public bool ContainsInfrastructureData
        {
            get { return Root == null || Root.IsInfrastructure; }
        }

        public DiagBaseType Root
        {
            get { return m_root ?? this as DiagBaseType; }
        }

        public DiagPart Default
        {
            get { return m_default; }
        }
    }
}
