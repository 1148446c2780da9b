/*
 * Exposes an analytical column's settings as a configuration part by wrapping a private
 * AnalyticalColumnType and forwarding to it. The wrapped object is handed to the abstract base
 * through ColumnType, so the shared particle, packing and pore properties and the length and
 * diameter properties here all read and write the same instance. Its PropertyChanged and
 * ObjectChanged events are relayed as this part's own, so listeners see edits made on the inner
 * object. Copy and serializer operations run the base step first, then delegate the column data to
 * the wrapped object.
 */
using Agilent.DriverBase.DriverBaseBO;
using Agilent.LCDrivers.ChipCube.Serializer;

namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
	public sealed class ConfigAnalyticalColumnType : ConfigColumnDataType, IAnalyticalColumnType
	{
        /// <summary>
        /// Created by a field initializer, which runs before the base constructor, so ColumnType is
        /// already non-null during base construction.
        /// </summary>
        private readonly AnalyticalColumnType m_analyticalColumnType = new AnalyticalColumnType();

        public ConfigAnalyticalColumnType(bool isInfrastructure, ChipCubeConfig root, ConfigAnalyticalColumnType defaultData)
            : base(isInfrastructure, root, defaultData)
        {
            m_analyticalColumnType.PropertyChanged += m_analyticalColumnType_PropertyChanged;
            m_analyticalColumnType.ObjectChanged += m_analyticalColumnType_ObjectChanged;
        }

		void m_analyticalColumnType_ObjectChanged(object sender, System.EventArgs e)
		{
			OnObjectChanged();
		}

		/// <summary>
		/// Re-raises the inner property name unchanged, so a change to Length surfaces here as
		/// "Length".
		/// </summary>
		void m_analyticalColumnType_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			OnPropertyChanged(e.PropertyName);
		}

        /// <summary>
        /// Feeds the base class's shared column properties and returns the same instance on every
        /// call.
        /// </summary>
        protected override ColumnDataType ColumnType { get { return m_analyticalColumnType; } }

		protected override object CreateSerializerObject()
		{
			return new Serializer.AnalyticalColumnType();
		}

        public double Length
        {
            get { return m_analyticalColumnType.Length; }
            set { m_analyticalColumnType.Length = value; }
        }
        /// <summary>
        /// Read-only; the text is produced by the wrapped object.
        /// </summary>
        [NoLimitCheck(true), IncludeIntoReport(false)]
        public string LengthWithUnit { get { return m_analyticalColumnType.LengthWithUnit; } }
        [NoLimitCheck(true), IncludeIntoReport(false)]
        public string Length_FormatString
        {
            get { return m_analyticalColumnType.Length_FormatString; }
            set { m_analyticalColumnType.Length_FormatString = value; }
        }
        [NoLimitCheck(true), IncludeIntoReport(false)]
        public string Length_InputMask
        {
            get { return m_analyticalColumnType.Length_InputMask; }
            set { m_analyticalColumnType.Length_InputMask = value; }
        }
        [NoLimitCheck(true), IncludeIntoReport(false)]
        public string Length_Unit
        {
            get { return m_analyticalColumnType.Length_Unit; }
            set { m_analyticalColumnType.Length_Unit = value; }
        }

        public double Diameter
        {
            get { return m_analyticalColumnType.Diameter; }
            set { m_analyticalColumnType.Diameter = value; }
        }

        [NoLimitCheck(true), IncludeIntoReport(false)]
        public string DiameterWithUnit { get { return m_analyticalColumnType.DiameterWithUnit; } }
        [NoLimitCheck(true), IncludeIntoReport(false)]
        public string Diameter_FormatString
        {
            get { return m_analyticalColumnType.Diameter_FormatString; }
            set { m_analyticalColumnType.Diameter_FormatString = value; }
        }
        [NoLimitCheck(true), IncludeIntoReport(false)]
        public string Diameter_InputMask
        {
            get { return m_analyticalColumnType.Diameter_InputMask; }
            set { m_analyticalColumnType.Diameter_InputMask = value; }
        }
        [NoLimitCheck(true), IncludeIntoReport(false)]
        public string Diameter_Unit
        {
            get { return m_analyticalColumnType.Diameter_Unit; }
            set { m_analyticalColumnType.Diameter_Unit = value; }
        }

        /// <summary>
        /// Fills the wrapped column from any IAnalyticalColumnType, unlike OnCopyFrom, which
        /// requires another ConfigAnalyticalColumnType.
        /// </summary>
        internal void CopyFromColumnType(IAnalyticalColumnType analyticalColumnType)
        {
            m_analyticalColumnType.CopyFrom(analyticalColumnType);
        }

        protected override void OnCopyFrom(DriverBase.DriverBaseBO.IBusinessObject src)
        {
            base.OnCopyFrom(src);

			ConfigAnalyticalColumnType castSrc = (ConfigAnalyticalColumnType)src;
            // Copies from the source's wrapped column, reached through its ColumnType, rather than
            // from the source part itself.
            m_analyticalColumnType.CopyFrom(castSrc.ColumnType);
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);

            // The same serializer object is read first by the base and then by the wrapped column.
            m_analyticalColumnType.FromSerializer(serObj);
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);
            m_analyticalColumnType.CopyToSerializer(serObj);
        }
	}
}
