/*
 * Holds the data read from a chip's tag as a nested part of a ChipCubeStatus root: identity,
 * revision, column and tip counts, maximum pressure, injection count and load times. Each setter
 * raises a notification only when the value changes, and a change of MaximumPressure also
 * announces the formatted pressure text. The contents are copied from another tag through
 * OnCopyFrom and exchanged with Serializer.ChipTagType through the serializer pair. The pressure
 * unit, format string and input mask travel only through OnCopyFrom.
 */
using System;

using Agilent.DriverBase.DriverBaseBO;

namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    public sealed class ChipTagType: StatusPart, IChipTagType
    {
		/// <summary>
		/// A part is built against its owning status, which ChipCubeStatus supplies from its
		/// constructors. The second overload also passes a default tag to the base.
		/// </summary>
		public ChipTagType( ChipCubeStatus root) : base( root) 
		{
		}

		public ChipTagType( ChipCubeStatus root, ChipTagType defaultData) : base( root, defaultData)
		{
		}

		String m_chipId;
		public string ChipId 
		{ 
			get{ return m_chipId;} 
			set
			{
				if ( m_chipId != value) 
				{
					m_chipId = value;
					OnPropertyChanged( "ChipId");
				}
			}
		}

		String m_serialNumber;
		public string SerialNumber 
		{ 
			get{ return m_serialNumber;} 
			set
			{
				if ( m_serialNumber != value) 
				{
					m_serialNumber = value;
					OnPropertyChanged( "SerialNumber");
				}
			}
		}

		String m_revision;
		public string Revision 
		{ 
			get{ return m_revision;} 
			set
			{
				if ( m_revision != value) 
				{
					m_revision = value;
					OnPropertyChanged( "Revision");
				}
			}
		}

		int m_applicationKey;
		public int ApplicationKey 
		{ 
			get{ return m_applicationKey;} 
			set
			{
				if ( m_applicationKey != value) 
				{
					m_applicationKey = value;
					OnPropertyChanged( "ApplicationKey");
				}
			}
		}

		int m_numberOfTips;
		public int NumberOfTips 
		{ 
			get{ return m_numberOfTips;} 
			set
			{
				if ( m_numberOfTips != value) 
				{
					m_numberOfTips = value;
					OnPropertyChanged( "NumberOfTips");
				}
			}
		}

		int m_numberOfTrappingColumns;
		public int NumberOfTrappingColumns
		{
			get { return m_numberOfTrappingColumns; }
			set
			{
				if (m_numberOfTrappingColumns != value)
				{
					m_numberOfTrappingColumns = value;
					OnPropertyChanged("NumberOfTrappingColumns");
				}
			}
		}

		int m_numberOfAnalyticalColumns;
		public int NumberOfAnalyticalColumns
		{
			get { return m_numberOfAnalyticalColumns; }
			set
			{
				if (m_numberOfAnalyticalColumns != value)
				{
					m_numberOfAnalyticalColumns = value;
					OnPropertyChanged("NumberOfAnalyticalColumns");
				}
			}
		}

		double m_maximumPressure;
		public double MaximumPressure 
		{ 
			get{ return m_maximumPressure;} 
			set
			{
				if ( m_maximumPressure != value) 
				{
					m_maximumPressure = value;
					OnPropertyChanged( "MaximumPressure");
				}
			}
		}

		/// <summary>
		/// These three pressure strings have private setters and are assigned only in OnCopyFrom
		/// within this class. Neither serializer method reads or writes them.
		/// </summary>
		private string m_maximumPressureUnit;

		public string MaximumPressure_Unit
		{
			get
			{
				return m_maximumPressureUnit;
			}
			private set
			{
				if (value != m_maximumPressureUnit)
				{
					m_maximumPressureUnit = value;
					OnPropertyChanged("MaximumPressure_Unit");
				}
			}
		}

		private string m_maximumPressureFormatString;

		public string MaximumPressure_FormatString
		{
			get
			{
				return m_maximumPressureFormatString;
			}
			private set
			{
				if (value != m_maximumPressureFormatString)
				{
					m_maximumPressureFormatString = value;
					OnPropertyChanged("MaximumPressure_FormatString");
				}
			}
		}

		private string m_maximumPressureInputMask;

		public string MaximumPressure_InputMask
		{
			get
			{
				return m_maximumPressureInputMask;
			}
			private set
			{
				if (value != m_maximumPressureInputMask)
				{
					m_maximumPressureInputMask = value;
					OnPropertyChanged("MaximumPressure_InputMask");
				}
			}
		}

		/// <summary>
		/// Formats the pressure with its unit and format string through ChipTypeDefinitions on
		/// every read. OnPropertyChanged announces this property whenever MaximumPressure changes.
		/// </summary>
		[IncludeIntoReport(false)]
		[NoLimitCheck(true)]
		public string MaximumPressureWithUnit
		{
			get
			{
                return ChipTypeDefinitions.GetFormatedDisplayValue(MaximumPressure, MaximumPressure_Unit, MaximumPressure_FormatString);
			}
		}

		String m_comment;
		public string Comment 
		{ 
			get{ return m_comment;} 
			set
			{
				if ( m_comment != value) 
				{
					m_comment = value;
					OnPropertyChanged( "Comment");
				}
			}
		}

		int m_numberOfInjections;
		public int NumberOfInjections 
		{ 
			get{ return m_numberOfInjections;} 
			set
			{
				if ( m_numberOfInjections != value) 
				{
					m_numberOfInjections = value;
					OnPropertyChanged( "NumberOfInjections");
				}
			}
		}

        /// <summary>
        /// DateTime compares by value, so setting the same instant again raises no notification.
        /// </summary>
        System.DateTime m_timeOfFirstLoad;
		public System.DateTime TimeOfFirstLoad 
		{ 
			get{ return m_timeOfFirstLoad;} 
			set
			{
				if ( m_timeOfFirstLoad != value) 
				{
					m_timeOfFirstLoad = value;
					OnPropertyChanged( "TimeOfFirstLoad");
				}
			}
		}

        System.DateTime m_timeOfLastLoad;
		public System.DateTime TimeOfLastLoad 
		{ 
			get{ return m_timeOfLastLoad;} 
			set{ if ( m_timeOfLastLoad != value) {
				m_timeOfLastLoad = value;
				OnPropertyChanged( "TimeOfLastLoad");
			}}
		}

        /// <summary>
        /// Raises the base notification first, then the derived pressure text. The nested call
        /// matches no case, so it stops after one level.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
            switch (propertyName)
			{
				case "MaximumPressure":
                    OnPropertyChanged("MaximumPressureWithUnit");
					break;
			}
        }

		protected override object CreateSerializerObject()
		{
			return new Agilent.LCDrivers.ChipCube.Serializer.ChipTagType( );
		}

		/// <summary>
		/// The cast throws if src is not a ChipTagType. Every field is copied, including the three
		/// pressure display strings that the serializer path does not carry.
		/// </summary>
		protected override void OnCopyFrom(IBusinessObject src)
		{
			base.OnCopyFrom(src);
			ChipTagType otherStatus = (ChipTagType)src;
			ChipId = otherStatus.ChipId;
			SerialNumber = otherStatus.SerialNumber;
			Revision = otherStatus.Revision;
			ApplicationKey = otherStatus.ApplicationKey;
			NumberOfTips = otherStatus.NumberOfTips;
			NumberOfTrappingColumns = otherStatus.NumberOfTrappingColumns;
			NumberOfAnalyticalColumns = otherStatus.NumberOfAnalyticalColumns;
			MaximumPressure = otherStatus.MaximumPressure;
			Comment = otherStatus.Comment;
			NumberOfInjections = otherStatus.NumberOfInjections;
			TimeOfFirstLoad = otherStatus.TimeOfFirstLoad;
			TimeOfLastLoad = otherStatus.TimeOfLastLoad;
			MaximumPressure_FormatString = otherStatus.MaximumPressure_FormatString;
			MaximumPressure_Unit = otherStatus.MaximumPressure_Unit;
			MaximumPressure_InputMask = otherStatus.MaximumPressure_InputMask;
		}

		/// <summary>
		/// Strings and numbers go through the FromSer helpers, while the two load times are taken
		/// directly from the serializer object.
		/// </summary>
		protected override void OnCopyFromSerializer(object serObj)
		{
			base.OnCopyFromSerializer( serObj);

            Agilent.LCDrivers.ChipCube.Serializer.ChipTagType serStatus = (Agilent.LCDrivers.ChipCube.Serializer.ChipTagType)serObj;
			ChipId = FromSerString( serStatus.ChipId);
			SerialNumber = FromSerString( serStatus.SerialNumber);
			Revision = FromSerString( serStatus.Revision);
			ApplicationKey = FromSerInt( serStatus.ApplicationKey);
			NumberOfTips = FromSerInt( serStatus.NumberOfTips);
			NumberOfTrappingColumns = FromSerInt(serStatus.NumberOfTrappingColumns);
			NumberOfAnalyticalColumns = FromSerInt(serStatus.NumberOfAnalyticalColumns);
			MaximumPressure = FromSerDouble( serStatus.MaximumPressure);
			Comment = FromSerString( serStatus.Comment);
			NumberOfInjections = FromSerInt( serStatus.NumberOfInjections);
            TimeOfFirstLoad = serStatus.TimeOfFirstLoad;
            TimeOfLastLoad = serStatus.TimeOfLastLoad;
		}

		/// <summary>
		/// Writes the property values directly, without ToSer helpers. The pressure unit, format
		/// and mask are not written.
		/// </summary>
		protected override void OnCopyToSerializer(object serObj)
		{
			base.OnCopyToSerializer( serObj);

            Agilent.LCDrivers.ChipCube.Serializer.ChipTagType serStatus = (Agilent.LCDrivers.ChipCube.Serializer.ChipTagType)serObj;
			serStatus.ChipId = ChipId;
			serStatus.SerialNumber = SerialNumber;
			serStatus.Revision = Revision;
			serStatus.ApplicationKey = ApplicationKey;
			serStatus.NumberOfTips = NumberOfTips;
			serStatus.NumberOfTrappingColumns = NumberOfTrappingColumns;
			serStatus.NumberOfAnalyticalColumns = NumberOfAnalyticalColumns;
			serStatus.MaximumPressure = MaximumPressure;
			serStatus.Comment = Comment;
			serStatus.NumberOfInjections = NumberOfInjections;
			serStatus.TimeOfFirstLoad = TimeOfFirstLoad;
			serStatus.TimeOfLastLoad = TimeOfLastLoad;
		}
    }
}
