namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    using Agilent.DriverBase.DriverBaseBO;
    using Ser = Agilent.LCDrivers.ChipCube.Serializer;

    /// <summary>
    /// Class for the enrichment column
    /// </summary>
    public sealed class EnrichmentColumnType : ColumnDataType, IEnrichmentColumnType
    {
        /// <summary>
        /// The unit, format and mask fields start as null until a copy or an assignment sets them.
        /// </summary>
        private double m_volume;
        private string m_volumeFormatString;
        private string m_volumeInputMask;
        private string m_volumeUnit;

        /// <summary>
        /// Gets or sets the volume of this enrichment column.
        /// </summary>
        public double Volume 
        {
            get
            {
                return this.m_volume;
            }
            set
            {
                // Doubles are compared exactly; assigning NaN raises notification every time.
                if (m_volume != value)
                {
                    m_volume = value;
                    this.OnPropertyChanged("Volume");
                }
            }
        }

        /// <summary>
        /// Gets the displayed value of the column volume with unit and format string.
        /// </summary>
        [NoLimitCheck(true)]
        [IncludeIntoReport(false)]
        public string VolumeWithUnit
        {
            get
            {
                // The display text is built on every read from the value, unit and format string;
                // nothing is cached.
                return ChipTypeDefinitions.GetFormatedDisplayValue(this.Volume, this.Volume_Unit, this.Volume_FormatString);
            }
        }

        /// <summary>
        /// Gets or sets the unit of the column volume.
        /// </summary>
        [NoLimitCheck(true)]
        [IncludeIntoReport(false)]
        public string Volume_Unit
        {
            get
            {
                return this.m_volumeUnit;
            }
            set
            {
                if (m_volumeUnit != value)
                {
                    m_volumeUnit = value;
                    this.OnPropertyChanged("Volume_Unit");
                }
            }
        }

        /// <summary>
        /// Gets or sets the format string of column volume.
        /// </summary>
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public string Volume_FormatString
        {
            get
            {
                return this.m_volumeFormatString;
            }
            set
            {
                if (m_volumeFormatString != value)
                {
                    m_volumeFormatString = value;
                    this.OnPropertyChanged("Volume_FormatString");
                }
            }
        }

        /// <summary>
        /// Gets or sets the input mask string of column volume.
        /// </summary>
        [NoLimitCheck(true)]
        [IncludeIntoReport(false)]
        public string Volume_InputMask
        {
            get
            {
                return this.m_volumeInputMask;
            }
            set
            {
                if (this.m_volumeInputMask != value)
                {
                    m_volumeInputMask = value;
                    this.OnPropertyChanged("Volume_InputMask");
                }
            }
        }

        /// <summary>
        /// Called when a property of this object has changed.
        /// </summary>
        /// <param name="propertyName">The name of the property that changed.</param>
        protected override void OnPropertyChanged(string propertyName)
        {
            // The base call first handles the particle size and pore size cases before the volume
            // case is handled here.
            base.OnPropertyChanged(propertyName);

            switch (propertyName)
            {
                case "Volume":
                case "Volume_FormatString":
                    // This call re-enters this method, and no case matches "VolumeWithUnit" here
                    // or in the base class, so the recursion stops.
                    this.OnPropertyChanged("VolumeWithUnit");
                    break;
            }
        }

        /// <summary>
        /// Called when the serialization object have to be created.
        /// </summary>
        /// <returns>
        /// The serialization object.
        /// </returns>
        /// <example>
        /// <code> return new Ser.MyClass(); </code>
        /// </example>
        protected override object CreateSerializerObject()
        {
            return new Ser.EnrichmentColumnType();
        }

        /// <summary>
        /// Copies source object to current object.
        /// </summary>
        /// <param name="src">Source object, to be copied</param>
        protected override void OnCopyFrom(IBusinessObject src)
        {
            // The base class copies the shared column fields first; the source must be an
            // EnrichmentColumnType or the cast throws.
            base.OnCopyFrom(src);
            var source = (EnrichmentColumnType)src;
            this.Volume = source.Volume;
            this.Volume_FormatString = source.Volume_FormatString;
            this.Volume_InputMask = source.Volume_InputMask;
            this.Volume_Unit = source.Volume_Unit;
        }

        /// <summary>
        /// Copies the content from the serialization object to this instance.
        /// </summary>
        /// <param name="serObj">The serialization object to copy from.</param>
        protected override void OnCopyFromSerializer(object serObj)
        {
            // The shared column fields are read by the base class; only the volume is added here,
            // and its unit, format and mask are left untouched.
            base.OnCopyFromSerializer(serObj);
            var ser = (Ser.EnrichmentColumnType)serObj;
            this.Volume = FromSerDouble(ser.Volume);
        }

        /// <summary>
        /// Copies this into to the serialization object.
        /// </summary>
        /// <param name="serObj">The serialization object to copy to.</param>
        protected override void OnCopyToSerializer(object serObj)
        {
            // The base call already reaches the virtual CopyToSerializer, so this override runs
            // from both calls.
            base.OnCopyToSerializer(serObj);
            this.CopyToSerializer(serObj);
        }

        internal override void CopyToSerializer(object serObj)
        {
            // The chain goes through the column fields and then the base serializer copy before
            // the volume is written.
            base.CopyToSerializer(serObj);
            // serObj must be a Ser.EnrichmentColumnType, or this cast throws.
            var ser = (Ser.EnrichmentColumnType)serObj;
            ser.Volume = this.Volume;
        }
    }
}
