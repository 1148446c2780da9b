namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    using Agilent.DriverBase.DriverBaseBO;
    using Ser = Agilent.LCDrivers.ChipCube.Serializer;

    /// <summary>
    /// Class for the analytical column
    /// </summary>
    public sealed class AnalyticalColumnType : ColumnDataType, IAnalyticalColumnType
    {
        /// <summary>
        /// The unit, format and mask fields for length and diameter start as null until they are
        /// assigned.
        /// </summary>
        private double m_length;
        private string m_lengthFormatString;
        private string m_lengthInputMask;
        private string m_lengthUnit;
        private double m_diameter;
        private string m_diameterFormatString;
        private string m_diameterInputMask;
        private string m_diameterUnit;

        /// <summary>
        /// Gets or sets the length of this column.
        /// </summary>
        public double Length
        {
            get
            {
                return this.m_length;
            }

            set
            {
                // Doubles are compared exactly; assigning NaN raises notification every time.
                if (this.m_length != value)
                {
                    this.m_length = value;
                    this.OnPropertyChanged("Length");
                }
            }
        }

        /// <summary>
        /// Gets the displayed value of the column length with unit and format string.
        /// </summary>
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public string LengthWithUnit
        {
            get 
            {
                // The display text is built on every read from the value, unit and format string;
                // nothing is cached.
                return ChipTypeDefinitions.GetFormatedDisplayValue(this.Length, this.Length_Unit, this.Length_FormatString);
            }
        }

        /// <summary>
        /// Gets or sets the unit of the column length.
        /// </summary>
        [NoLimitCheck(true)]
        [IncludeIntoReport(false)]
        public string Length_Unit
        {
            get
            {
                return this.m_lengthUnit;
            }
            set
            {
                if (this.m_lengthUnit != value)
                {
                    this.m_lengthUnit = value;
                    this.OnPropertyChanged("Length_Unit");
                }
            }
        }

        /// <summary>
        /// Gets or sets the format string of "Length"
        /// </summary>
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public string Length_FormatString
        {
            get
            {
                return this.m_lengthFormatString;
            }
            set
            {
                if (this.m_lengthFormatString != value)
                {
                    this.m_lengthFormatString = value;
                    this.OnPropertyChanged("Length_FormatString");
                }
            }
        }

        /// <summary>
        /// Gets or sets the input mask string of column length.
        /// </summary>
        [NoLimitCheck(true)]
        [IncludeIntoReport(false)]
        public string Length_InputMask
        {
            get
            {
                return this.m_lengthInputMask;
            }
            set
            {
                if (this.m_lengthInputMask != value)
                {
                    m_lengthInputMask = value;
                    this.OnPropertyChanged("Length_InputMask");
                }
            }
        }

        /// <summary>
        /// Gets or sets the current inner diameter of the inserted column.
        /// </summary>
        public double Diameter
        {
            get
            {
                return this.m_diameter;
            }

            set
            {
                // Doubles are compared exactly; assigning NaN raises notification every time.
                if (this.m_diameter != value)
                {
                    this.m_diameter = value;
                    this.OnPropertyChanged("Diameter");
                }
            }
        }

        /// <summary>
        /// Gets the displayed value of the column diameter with unit and format string.
        /// </summary>
        [NoLimitCheck(true)]
        [IncludeIntoReport(false)]
        public string DiameterWithUnit
        {
            get
            {
                // The display text is built on every read from the value, unit and format string;
                // nothing is cached.
                return ChipTypeDefinitions.GetFormatedDisplayValue(this.Diameter, this.Diameter_Unit, this.Diameter_FormatString);
            }
        }

        /// <summary>
        /// Gets or sets the unit of 'Diameter'.
        /// </summary>
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public string Diameter_Unit
        {
            get
            {
                return this.m_diameterUnit;
            }
            set
            {
                if (this.m_diameterUnit != value)
                {
                    this.m_diameterUnit = value;
                    this.OnPropertyChanged("Diameter_Unit");
                }
            }
        }

        /// <summary>
        /// Gets or sets the format string for 'Diameter'.
        /// </summary>
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public string Diameter_FormatString
        {
            get
            {
                return this.m_diameterFormatString;
            }
            set
            {
                if (this.m_diameterFormatString != value)
                {
                    this.m_diameterFormatString = value;
                    this.OnPropertyChanged("Diameter_FormatString");
                }
            }
        }

        /// <summary>
        /// Gets or sets the input mask string for 'Diameter'.
        /// </summary>
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public string Diameter_InputMask
        {
            get
            {
                return this.m_diameterInputMask;
            }
            set
            {
                if (this.m_diameterInputMask != value)
                {
                    this.m_diameterInputMask = value;
                    this.OnPropertyChanged("Diameter_InputMask");
                }
            }
        }

        /// <summary>
        /// Called when a property of this object has changed.
        /// </summary>
        /// <param name="propertyName">The name of the property that changed.</param>
        protected override void OnPropertyChanged(string propertyName)
        {
            // The base call first handles the shared particle size and pore size cases.
            base.OnPropertyChanged(propertyName);

            // Changing a unit raises only the unit property itself, not the matching WithUnit
            // property.
            switch (propertyName)
            {
                case "Diameter":
                case "Diameter_FormatString":
                    // This call re-enters this method, and no case matches "DiameterWithUnit", so
                    // the recursion stops after one level.
                    this.OnPropertyChanged("DiameterWithUnit");
                    break;
                case "Length":
                case "Length_FormatString":
                    this.OnPropertyChanged("LengthWithUnit");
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
            return new Ser.AnalyticalColumnType();
        }

        /// <summary>
        /// Copies source object to current object.
        /// </summary>
        /// <param name="src">Source object, to be copied</param>
        protected override void OnCopyFrom(IBusinessObject src)
        {
            // The source must be an AnalyticalColumnType, or the cast below throws.
            base.OnCopyFrom(src);
            var source = (AnalyticalColumnType)src;
            this.Length = source.Length;
            this.Length_FormatString = source.Length_FormatString;
            this.Length_InputMask = source.Length_InputMask;
            this.Length_Unit = source.Length_Unit;
            this.Diameter = source.Diameter;
            this.Diameter_FormatString = source.Diameter_FormatString;
            this.Diameter_InputMask = source.Diameter_InputMask;
            this.Diameter_Unit = source.Diameter_Unit;
        }

        /// <summary>
        /// Copies the content from the serialization object to this instance.
        /// </summary>
        /// <param name="serObj">The serialization object to copy from.</param>
        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            var ser = (Ser.AnalyticalColumnType)serObj;            
            // Only length and diameter are read here; their unit, format and mask keep their
            // current values.
            this.Length = FromSerDouble(ser.Length);
            this.Diameter = FromSerDouble(ser.Diameter);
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
            // The shared column fields are written first, then length and diameter.
            base.CopyToSerializer(serObj);
            var ser = (Ser.AnalyticalColumnType)serObj;
            ser.Length = this.Length;
            ser.Diameter = this.Diameter;
        }
    }
}
