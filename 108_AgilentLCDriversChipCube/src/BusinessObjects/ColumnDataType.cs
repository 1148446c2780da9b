namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    using Agilent.DriverBase.DriverBaseBO;
    using Ser = Agilent.LCDrivers.ChipCube.Serializer;

    /// <summary>
    /// The column data type class.
    /// </summary>
    /// <seealso cref="Agilent.DriverBase.DriverBaseBO.BusinessObject" />
    /// <seealso cref="IColumnDataType" />
    public abstract class ColumnDataType : BusinessObject, IColumnDataType
    {
        /// <summary>
        /// The unit, format string and input mask fields start as null; only the packing material
        /// is initialised, to an empty string.
        /// </summary>
        private double m_particalSize;
        private string m_particalSizeFormatString;
        private string m_particalSizeInputMask;
        private string m_particalSizeUnit;
        private double m_poreSize;
        private string m_poreSizeFormatString;
        private string m_poreSizeInputMask;
        private string m_poreSizeUnit;

        /// <summary>
        /// Called when a property of this object has changed.
        /// </summary>
        /// <param name="propertyName">The name of the property that changed.</param>
        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);

            // Each derived display property is raised again when its value or format string
            // changes; changing the unit raises only the unit property itself.
            switch (propertyName)
            {
                case "ParticalSize":
                case "ParticalSize_FormatString":
                    // This call re-enters this method with "ParticalSizeWithUnit", which matches
                    // no case, so the recursion ends after one level.
                    this.OnPropertyChanged("ParticalSizeWithUnit");
                    break;
                case "PoreSize":
                case "PoreSize_FormatString":
                    this.OnPropertyChanged("PoreSizeWithUnit");
                    break;
            }
        }

        /// <summary>
        /// Copies source object to current object.
        /// </summary>
        /// <param name="src">Source object, to be copied</param>
        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);
            // The source must be a ColumnDataType, or this cast throws InvalidCastException.
            var source = (ColumnDataType)src;
            // Every field is copied through its setter, so each one that differs raises its own
            // notification, and the derived WithUnit events fire as well.
            this.ParticalSize = source.ParticalSize;
            this.ParticalSize_FormatString = source.ParticalSize_FormatString;
            this.ParticalSize_InputMask = source.ParticalSize_InputMask;
            this.ParticalSize_Unit = source.ParticalSize_Unit;
            this.PackingMaterial = source.PackingMaterial;
            this.PoreSize = source.PoreSize;
            this.PoreSize_FormatString = source.PoreSize_FormatString;
            this.PoreSize_InputMask = source.PoreSize_InputMask;
            this.PoreSize_Unit = source.PoreSize_Unit;
        }

        /// <summary>
        /// Copies the content from the serialization object to this instance.
        /// </summary>
        /// <param name="serObj">The serialization object to copy from.</param>
        protected override void OnCopyFromSerializer(object serObj)
        {
            // Only pore size, packing material and particle size are read from the serializer; the
            // unit, format and mask fields keep their current values.
            base.OnCopyFromSerializer(serObj);
            Ser.ColumnDataType ser = (Ser.ColumnDataType)serObj;
            this.PoreSize = FromSerDouble(ser.PoreSize);
            this.PackingMaterial = FromSerString(ser.PackingMaterial);
            this.ParticalSize = FromSerDouble(ser.ParticalSize);
        }

        /// <summary>
        /// Copies this into to the serialization object.
        /// </summary>
        /// <param name="serObj">The serialization object to copy to.</param>
        protected override void OnCopyToSerializer(object serObj)
        {
            // CopyToSerializer is virtual, so this dispatches to the most derived override.
            this.CopyToSerializer(serObj);
        }

        /// <summary>
        /// Copies the column data into the serialization object.
        /// </summary>
        /// <param name="serObj">The serialization object to copy to.</param>
        internal virtual void CopyToSerializer(object serObj)
        {
            // The base serializer copy sits here so that an override chaining down through
            // base.CopyToSerializer still reaches it.
            base.OnCopyToSerializer(serObj);
            Ser.ColumnDataType ser = (Ser.ColumnDataType)serObj;
            ser.PoreSize = this.PoreSize;
            // The packing material is passed through ToSerString with the flag set to true before
            // it is stored.
            ser.PackingMaterial = ToSerString(this.PackingMaterial, true);
            ser.ParticalSize = this.ParticalSize;
        }

        /// <summary>
        /// Starting from an empty string means PackingMaterial is not null until a caller assigns
        /// null explicitly.
        /// </summary>
        private string m_packingMaterial = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="ColumnDataType" /> class.
        /// </summary>
        protected ColumnDataType()
        {
        }

        /// <summary>
        /// Gets or sets the diameter of the particals the column is filled with.
        /// </summary>
        public double ParticalSize
        {
            get
            {
                return this.m_particalSize;
            }

            set
            {
                // Doubles are compared exactly; any change, however small, raises notification,
                // while assigning NaN over NaN always counts as a change because NaN never equals
                // itself.
                if (this.m_particalSize != value)
                {
                    this.m_particalSize = value;
                    this.OnPropertyChanged("ParticalSize");
                }
            }
        }

        /// <summary>
        /// Gets the displayed value using "ParticalSize" with unit and formatstring.
        /// </summary>
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public string ParticalSizeWithUnit
        {
            get
            {
                // The display text is built on every read from the value, unit and format string;
                // nothing is cached.
                return ChipTypeDefinitions.GetFormatedDisplayValue(this.ParticalSize, this.ParticalSize_Unit, this.ParticalSize_FormatString);
            }
        }

        /// <summary>
        /// Gets or sets the unit of 'ParticalSize'.
        /// </summary>
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public string ParticalSize_Unit
        {
            get
            {
                return this.m_particalSizeUnit;
            }

            set
            {
                if (this.m_particalSizeUnit != value)
                {
                    this.m_particalSizeUnit = value;
                    this.OnPropertyChanged("ParticalSize_Unit");
                }
            }
        }

        /// <summary>
        /// Gets or sets the format string for 'ParticalSize'.
        /// </summary>
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public string ParticalSize_FormatString
        {
            get
            {
                return this.m_particalSizeFormatString;
            }

            set
            {
                if (this.m_particalSizeFormatString != value)
                {
                    this.m_particalSizeFormatString = value;
                    this.OnPropertyChanged("ParticalSize_FormatString");
                }
            }
        }

        /// <summary>
        /// Gets or sets the input mask string for 'ParticalSize'.
        /// </summary>
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public string ParticalSize_InputMask
        {
            get
            {
                return this.m_particalSizeInputMask;
            }

            set
            {
                if (this.m_particalSizeInputMask != value)
                {
                    this.m_particalSizeInputMask = value;
                    this.OnPropertyChanged("ParticalSize_InputMask");
                }
            }
        }

        /// <summary>
        /// Gets or sets the packing material.
        /// </summary>
        public string PackingMaterial
        {
            get
            {
                return this.m_packingMaterial;
            }

            set
            {
                // The comparison is ordinal string equality, so a change in letter case alone
                // counts as a change.
                if (this.m_packingMaterial != value)
                {
                    this.m_packingMaterial = value;
                    this.OnPropertyChanged("PackingMaterial");
                }
            }
        }

        /// <summary>
        /// Gets or sets the pore size of the particals within the column.
        /// </summary>
        public double PoreSize
        {
            get
            {
                return this.m_poreSize;
            }

            set
            {
                // Doubles are compared exactly; assigning NaN raises notification every time.
                if (this.m_poreSize != value)
                {
                    this.m_poreSize = value;
                    this.OnPropertyChanged("PoreSize");
                }
            }
        }

        /// <summary>
        /// Gets the displayed value using "PoreSize" with unit and formatstring.
        /// </summary>
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public string PoreSizeWithUnit
        {
            get
            {
                // The display text is built on every read from the value, unit and format string;
                // nothing is cached.
                return ChipTypeDefinitions.GetFormatedDisplayValue(this.PoreSize, this.PoreSize_Unit, this.PoreSize_FormatString);
            }
        }

        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public string PoreSize_Unit
        {
            get
            {
                return this.m_poreSizeUnit;
            }

            set
            {
                if (this.m_poreSizeUnit != value)
                {
                    this.m_poreSizeUnit = value;
                    this.OnPropertyChanged("PoreSize_Unit");
                }
            }
        }

        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public string PoreSize_FormatString
        {
            get
            {
                return this.m_poreSizeFormatString;
            }

            set
            {
                if (this.m_poreSizeFormatString != value)
                {
                    this.m_poreSizeFormatString = value;
                    this.OnPropertyChanged("PoreSize_FormatString");
                }
            }
        }

        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public string PoreSize_InputMask
        {
            get
            {
                return this.m_poreSizeInputMask;
            }

            set
            {
                if (this.m_poreSizeInputMask != value)
                {
                    this.m_poreSizeInputMask = value;
                    this.OnPropertyChanged("PoreSize_InputMask");
                }
            }
        }
    }
}
