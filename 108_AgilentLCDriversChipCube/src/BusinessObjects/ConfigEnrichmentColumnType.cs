/*
 * Exposes an enrichment column's settings as a configuration part by wrapping a private
 * EnrichmentColumnType, following the same pattern as ConfigAnalyticalColumnType but with Volume
 * in place of length and diameter. The wrapped object backs the base class through ColumnType, so
 * the shared properties and the volume properties all act on one instance. Its PropertyChanged and
 * ObjectChanged events are re-raised as this part's own. Copying and serializer transfer call the
 * base step first and then hand the column data to the wrapped object.
 */
using Agilent.DriverBase.DriverBaseBO;
using Agilent.LCDrivers.ChipCube.Serializer;

namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
	public sealed class ConfigEnrichmentColumnType : ConfigColumnDataType, IEnrichmentColumnType
	{
        /// <summary>
        /// Initialized before the base constructor runs and readonly, so ColumnType never returns
        /// null or a different object.
        /// </summary>
        private readonly EnrichmentColumnType m_enrichmentColumnType = new EnrichmentColumnType();

        public ConfigEnrichmentColumnType(bool isInfrastructure, ChipCubeConfig root, ConfigEnrichmentColumnType defaultData)
            : base(isInfrastructure, root, defaultData)
        {
            m_enrichmentColumnType.PropertyChanged += m_enrichmentColumnType_PropertyChanged;
            m_enrichmentColumnType.ObjectChanged += m_enrichmentColumnType_ObjectChanged;
        }

        /// <summary>
        /// Relays the inner object's whole-object change as a change of this part.
        /// </summary>
        void m_enrichmentColumnType_ObjectChanged(object sender, System.EventArgs e)
        {
            OnObjectChanged();
        }

        void m_enrichmentColumnType_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }

        protected override ColumnDataType ColumnType { get { return m_enrichmentColumnType; } }

		protected override object CreateSerializerObject()
		{
			return new Serializer.EnrichmentColumnType();
		}

        public double Volume
        {
            get { return m_enrichmentColumnType.Volume; }
            set { m_enrichmentColumnType.Volume = value; }
        }

        [NoLimitCheck(true), IncludeIntoReport(false)]
        public string VolumeWithUnit { get { return m_enrichmentColumnType.VolumeWithUnit; } }

        [NoLimitCheck(true), IncludeIntoReport(false)]
        public string Volume_FormatString
        {
            get { return m_enrichmentColumnType.Volume_FormatString; }
            set { m_enrichmentColumnType.Volume_FormatString = value; }
        }
        [NoLimitCheck(true), IncludeIntoReport(false)]
        public string Volume_InputMask
        {
            get { return m_enrichmentColumnType.Volume_InputMask; }
            set { m_enrichmentColumnType.Volume_InputMask = value; }
        }
        [NoLimitCheck(true), IncludeIntoReport(false)]
        public string Volume_Unit
        {
            get { return m_enrichmentColumnType.Volume_Unit; }
            set { m_enrichmentColumnType.Volume_Unit = value; }
        }

        /// <summary>
        /// Accepts any IEnrichmentColumnType, whereas OnCopyFrom requires the source to be a
        /// ConfigEnrichmentColumnType.
        /// </summary>
        internal void CopyFromColumnType(IEnrichmentColumnType column)
        {
           m_enrichmentColumnType.CopyFrom(column);
        }

        protected override void OnCopyFrom(DriverBase.DriverBaseBO.IBusinessObject src)
        {
            base.OnCopyFrom(src);

            ConfigEnrichmentColumnType castSrc = (ConfigEnrichmentColumnType)src;
            // The source's wrapped column is copied, not the source part, so base-level state
            // comes only from base.OnCopyFrom.
            m_enrichmentColumnType.CopyFrom(castSrc.ColumnType);
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            // Reads the same serializer object the base has just read.
            m_enrichmentColumnType.FromSerializer(serObj);
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);
            m_enrichmentColumnType.CopyToSerializer(serObj);
        }
	}
}
