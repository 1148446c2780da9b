/*
 * Holds the live status of a chip cube module as a change-notifying business object and moves it
 * between three forms: another status instance (OnCopyFrom), a Serializer.ChipCubeStatus object
 * (OnCopyFromSerializer and OnCopyToSerializer), and display strings. Both constructors create the
 * chip tag and tip position offset against this root and register them, and the copy methods then
 * copy those parts along with the scalar fields. ChipTagSpecified is derived state: it is
 * recomputed from ChipLoadState whenever that property changes, and the serializer methods use it
 * to decide how the tag is read and written. Static helpers translate load states between the
 * firmware number, the serializer enum, the configuration chip state and localized text.
 */
using System;
using Agilent.DriverBase.DriverBaseBO;
using Agilent.LCDrivers.ChipCube.BusinessObjects.Resources;
using Agilent.LCDrivers.ChipCube.Serializer;
using Agilent.LCDrivers.LCBaseBO;

namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
	public sealed class ChipCubeStatus : LCStatusBaseType, IChipCubeStatus
	{
		/// <summary>
		/// Creates ChipCube status object initialized by default values.
		/// </summary>
        public ChipCubeStatus(ChipCubeConfig configuration)
			: base(configuration)
		{
			// The tag and offset parts take this instance as their root and are registered before
			// Init runs, so both nested objects exist when ChipTagSpecified is first computed.
			m_chipTag = new ChipTagType(this);
			m_tipPositionOffset = new ChipTipPositionOffset(this);
			RegisterNestedObject(m_chipTag);
			RegisterNestedObject(m_tipPositionOffset);
			// Init sets ChipTagSpecified from whatever load state is present once the base
			// constructor has run. Without this call the flag would stay false until ChipLoadState
			// first changes, because the flag is otherwise only refreshed from OnPropertyChanged.
			Init();
		}

		/// <summary>
		/// Creates instance of ChipCube status based on the given default data.
		/// </summary>
		/// <param name="defaultData">Predefined default status.</param>
		public ChipCubeStatus(ChipCubeConfig configuration, ChipCubeStatus defaultData)
			: base(configuration, defaultData)
		{
			// Repeats the part setup of the other constructor; both constructors must keep it,
			// because the tag and offset fields are readonly and are assigned only in
			// constructors.
			m_chipTag = new ChipTagType(this);
			m_tipPositionOffset = new ChipTipPositionOffset(this);
			RegisterNestedObject(m_chipTag);
			RegisterNestedObject(m_tipPositionOffset);
			Init();
		}

		private void Init()
		{
			UpdateChipTagSpecified();
		}

		/// <summary>
		/// Converts the serializer's load state into the status enum this object uses. Any value
		/// outside the three known members throws ArgumentOutOfRangeException instead of falling
		/// back to a default.
		/// </summary>
		private static StatusChipLoadStateEnum MapChipStateEnum(ChipLoadStateEnum chipLoadStateEnum)
		{
			switch (chipLoadStateEnum)
			{
				case ChipLoadStateEnum.Unload:    return StatusChipLoadStateEnum.Unload;
				case ChipLoadStateEnum.Standby:   return StatusChipLoadStateEnum.Standby;
				case ChipLoadStateEnum.Operate:   return StatusChipLoadStateEnum.Operate;
				default: throw new ArgumentOutOfRangeException("Received an unknown enum " + chipLoadStateEnum);
			}            
		}

        /// <summary>
        /// Reverse of the mapping above, used when writing to the serializer. The two switches list
        /// the same three members, so a state that is written and then read back comes out
        /// unchanged.
        /// </summary>
        private static ChipLoadStateEnum MapChipStateEnum(StatusChipLoadStateEnum chipLoadStateEnum)
        {
            switch (chipLoadStateEnum)
            {
                case StatusChipLoadStateEnum.Unload: return ChipLoadStateEnum.Unload;
                case StatusChipLoadStateEnum.Standby: return ChipLoadStateEnum.Standby;
                case StatusChipLoadStateEnum.Operate: return ChipLoadStateEnum.Operate;
                default: throw new ArgumentOutOfRangeException("Received an unknown enum " + chipLoadStateEnum);
            }
        }

		/// <summary>
		/// Derives the configuration chip state from a status load state plus the last known
		/// configuration state. Only Unload looks at the history: if the last state was Loaded or
		/// NoChipUseLastLoaded the result is NoChipUseLastLoaded, otherwise it is NoChip. Standby
		/// and Operate both give Loaded whatever the last state was. Example: Unload after Loaded
		/// gives NoChipUseLastLoaded, and a second Unload receives NoChipUseLastLoaded as its last
		/// state and keeps that value.
		/// </summary>
		public static ConfigChipStateEnum MapConfigChipStateEnum(StatusChipLoadStateEnum chipLoadStateEnum, ConfigChipStateEnum lastChipLoadState)
		{
			switch (chipLoadStateEnum)
			{
                case StatusChipLoadStateEnum.Unload:
					{
                        if (lastChipLoadState == ConfigChipStateEnum.Loaded || lastChipLoadState == ConfigChipStateEnum.NoChipUseLastLoaded)
                        {
                            return ConfigChipStateEnum.NoChipUseLastLoaded;
                        }
                        else
                        {
                        return ConfigChipStateEnum.NoChip;
						}
					}
                case StatusChipLoadStateEnum.Standby: return ConfigChipStateEnum.Loaded;
                case StatusChipLoadStateEnum.Operate: return ConfigChipStateEnum.Loaded;
                default: throw new ArgumentOutOfRangeException("Received an unknown enum " + chipLoadStateEnum);
			}            
		}

		/// <summary>
		/// Gets the instance of StatusChipLoadStateEnum corresponding to the
		/// number reported by the firmware.
		/// </summary>
		public static StatusChipLoadStateEnum GetChipStateEnum(int firmwareParameter)
		{
			// Firmware numbers map 0 to Unload, 1 to Standby and 2 to Operate. Any other number,
			// including a negative one, throws.
			switch (firmwareParameter)
			{
				case 0: return StatusChipLoadStateEnum.Unload;
				case 1: return StatusChipLoadStateEnum.Standby;
				case 2: return StatusChipLoadStateEnum.Operate;

				default: throw new ArgumentOutOfRangeException("Firmware parameter out of Range " + firmwareParameter);
			}
		}

		/// <summary>
		/// Returns the localized display text for a load state from ChipCubeStatusResources; an
		/// unknown value throws instead of returning empty text.
		/// </summary>
		public static string GetEnumValue(StatusChipLoadStateEnum chipLoadStateEnum)
		{
			switch (chipLoadStateEnum)
			{
				case StatusChipLoadStateEnum.Unload:  return Resources.ChipCubeStatusResources.Enum_StatusChipLoadStateEnum_Unload;
				case StatusChipLoadStateEnum.Standby: return Resources.ChipCubeStatusResources.Enum_StatusChipLoadStateEnum_Standby;
				case StatusChipLoadStateEnum.Operate: return Resources.ChipCubeStatusResources.Enum_StatusChipLoadStateEnum_Operate;
				default: throw new ArgumentOutOfRangeException("unknown chipLoadStateEnum " + chipLoadStateEnum);
			}
		}

		/// <summary>
		/// The tag counts as specified whenever the state is Standby or Operate and not when it is
		/// Unload. The value goes through the private setter, so a notification is raised only on
		/// an actual change.
		/// </summary>
		private void UpdateChipTagSpecified()
		{
			ChipTagSpecified = ChipLoadState != StatusChipLoadStateEnum.Unload;
		}

		private bool m_chipTagSpecified;
		/// <summary>
		/// A derived flag that cannot be set from outside. The serializer methods pass it along
		/// when they read or write the chip tag.
		/// </summary>
		public bool ChipTagSpecified
		{
			get
			{
				return m_chipTagSpecified;
			}
			private set
			{
				if (value != m_chipTagSpecified)
				{
					m_chipTagSpecified = value;
					OnPropertyChanged("ChipTagSpecified");
				}
			}
		}

        /// <summary>
        /// The explicit interface member returns the same tag instance as the public ChipTag
        /// property.
        /// </summary>
        IChipTagType IChipCubeStatus.ChipTag
        {
		    get { return ChipTag; }
        }

        public ChipTagType ChipTag { get { return m_chipTag; } }
        private readonly ChipTagType m_chipTag;

		string m_chipId;
		public string ChipId
		{
			get { return m_chipId; }
			set
			{
				if (value != m_chipId)
				{
				m_chipId = value;
					OnPropertyChanged("ChipId");
				}
			}
		}

        StatusChipLoadStateEnum m_chipLoadState;
		public StatusChipLoadStateEnum ChipLoadState
		{
			get { return m_chipLoadState; }
			// A new value passes through OnPropertyChanged, which also refreshes ChipTagSpecified.
			// Assigning the current value raises nothing and leaves the flag as it is.
			set
			{
				if (value != m_chipLoadState)
				{
				m_chipLoadState = value;
					OnPropertyChanged("ChipLoadState");
				}
			}
		}

        int m_innerValvePosition;
		/// <summary>
		/// A raw position index, where -1 is shown as not used by InnerValvePositionName. Each
		/// change also raises a notification for that name property.
		/// </summary>
		public int InnerValvePosition
		{
			get { return m_innerValvePosition; }
			set
			{
				if (value != m_innerValvePosition)
				{
				m_innerValvePosition = value;
					OnPropertyChanged("InnerValvePosition");
				}
			}
		}

		/// <summary>
		/// Resolves the name through the chip type in the configuration. An index of -1, or a chip
		/// type with no inner positions, gives the NotUsed resource; otherwise the definition looks
		/// up the name for the index. Example: position 2 on a chip type that lists inner positions
		/// returns that definition's name for 2.
		/// </summary>
		public string InnerValvePositionName
		{
			get
			{
				if (InnerValvePosition == -1)
				{
					return ChipCubeStatusResources.String_NotUsed;
				}
				IChipTypeDefinition definition = Configuration.ChipType;
				if (definition.InnerValvePositions.Count == 0)
				{
			        return ChipCubeStatusResources.String_NotUsed;
				}
				else
				{
					return definition.GetInnerValvePositionName(InnerValvePosition);
				}
			}
		}

        int m_outerValvePosition;
		public int OuterValvePosition
		{
			get { return m_outerValvePosition; }
			set
			{
				if (value != m_outerValvePosition)
				{
				m_outerValvePosition = value;
					OnPropertyChanged("OuterValvePosition");
				}
			}
		}

		/// <summary>
		/// The -1 check tests OuterValvePosition, so an outer position is shown as "not used"
		/// whenever the outer valve is at -1.
		/// </summary>
		public string OuterValvePositionName
		{
			get
			{
				if (OuterValvePosition == -1)
				{
					return ChipCubeStatusResources.String_NotUsed;
				}
                IChipTypeDefinition definition = Configuration.ChipType;
                // A chip type that defines no outer positions also gives NotUsed. The name lookup
                // is therefore reached only with an index other than -1 and a non-empty position
                // list.
                if (definition.OuterValvePositions.Count == 0)
                {
			        return ChipCubeStatusResources.String_NotUsed;
                }
                else
                {
                    return definition.GetOuterValvePositionName(OuterValvePosition);
                }
			}
		}

        double m_chipPositionDuration;
		public double ChipPositionDuration
		{
			get { return m_chipPositionDuration; }
			set
			{
				if (value != m_chipPositionDuration)
				{
				m_chipPositionDuration = value;
					OnPropertyChanged("ChipPositionDuration");
				}
			}
		}


		/// <summary>
		/// The unit, format string and input mask that go with ChipPositionDuration have private
		/// setters. In this class they are filled only by OnCopyFrom and do not take part in the
		/// serializer exchange.
		/// </summary>
		private string m_chipPositionDuration_UnitField;

		public string ChipPositionDuration_Unit
		{
            get
            {
                return m_chipPositionDuration_UnitField;
            }
            private set
            {
                if (value != m_chipPositionDuration_UnitField)
                {
                    m_chipPositionDuration_UnitField = value;
                    OnPropertyChanged("ChipPositionDuration_Unit");
                }
            }
		}

		private string m_chipPositionDuration_FormatStringField;

		public string ChipPositionDuration_FormatString
		{
            get
            {
                return m_chipPositionDuration_FormatStringField;
            }
            private set
            {
                if (value != m_chipPositionDuration_FormatStringField)
                {
                    m_chipPositionDuration_FormatStringField = value;
                    OnPropertyChanged("ChipPositionDuration_FormatString");
                }
            }
		}

		private string m_chipPositionDuration_InputMaskField;

		public string ChipPositionDuration_InputMask
		{
            get
            {
                return m_chipPositionDuration_InputMaskField;
            }
            private set
            {
                if (value != m_chipPositionDuration_InputMaskField)
                {
                    m_chipPositionDuration_InputMaskField = value;
                    OnPropertyChanged("ChipPositionDuration_InputMask");
                }
            }
		}

        double m_totalOperationTimeOfChip;
		public double TotalOperationTimeOfChip
		{
			get { return m_totalOperationTimeOfChip; }
			set
			{
				if (value != m_totalOperationTimeOfChip)
				{
				m_totalOperationTimeOfChip = value;
					OnPropertyChanged("TotalOperationTimeOfChip");
				}
			}
		}


		private string m_totalOperationTimeOfChip_UnitField;

		public string TotalOperationTimeOfChip_Unit
		{
            get
            {
                return m_totalOperationTimeOfChip_UnitField;
            }
            private set
            {
                if (value != m_totalOperationTimeOfChip_UnitField)
                {
                    m_totalOperationTimeOfChip_UnitField = value;
                    OnPropertyChanged("TotalOperationTimeOfChip_Unit");
                }
            }
		}

		private string m_totalOperationTimeOfChip_FormatStringField;

		public string TotalOperationTimeOfChip_FormatString
		{
            get
            {
                return m_totalOperationTimeOfChip_FormatStringField;
            }
            private set
            {
                if (value != m_totalOperationTimeOfChip_FormatStringField)
                {
                    m_totalOperationTimeOfChip_FormatStringField = value;
                    OnPropertyChanged("TotalOperationTimeOfChip_FormatString");
                }
            }
		}

		private string m_totalOperationTimeOfChip_InputMaskField;

		public string TotalOperationTimeOfChip_InputMask
		{
            get
            {
                return m_totalOperationTimeOfChip_InputMaskField;
            }
            private set
            {
                if (value != m_totalOperationTimeOfChip_InputMaskField)
                {
                    m_totalOperationTimeOfChip_InputMaskField = value;
                    OnPropertyChanged("TotalOperationTimeOfChip_InputMask");
                }
            }
		}

        /// <summary>
        /// Combines the value with its unit and format string through the shared
        /// ChipTypeDefinitions helper. The text is computed on every read and holds no state of its
        /// own.
        /// </summary>
        public string TotalOperationTimeOfChipWithUnit
        {
            get
            {
                return ChipTypeDefinitions.GetFormatedDisplayValue(TotalOperationTimeOfChip, TotalOperationTimeOfChip_Unit, TotalOperationTimeOfChip_FormatString);
            }
        }

        bool m_isTrappingInProgress;
        public bool IsTrappingInProgress
        {
            get
            {
                return m_isTrappingInProgress;
            }
            set
            {
                if (value != m_isTrappingInProgress)
                {
                    m_isTrappingInProgress = value;
                    OnPropertyChanged("IsTrappingInProgress");
                }
            }
        }

        double m_actualTrapVolume;
        public double ActualTrapVolume
        {
            get
            {
                return m_actualTrapVolume;
            }
            set
            {
                if (value != m_actualTrapVolume)
                {
                    m_actualTrapVolume = value;
                    OnPropertyChanged("ActualTrapVolume");
                }
            }
        }


        private string m_actualTrapVolume_UnitField;

        public string ActualTrapVolume_Unit
        {
            get
            {
                return m_actualTrapVolume_UnitField;
            }
            private set
            {
                if (value != m_actualTrapVolume_UnitField)
                {
                    m_actualTrapVolume_UnitField = value;
                    OnPropertyChanged("ActualTrapVolume_Unit");
                }
            }
        }

        private string m_actualTrapVolume_FormatStringField;

        public string ActualTrapVolume_FormatString
        {
            get
            {
                return m_actualTrapVolume_FormatStringField;
            }
            private set
            {
                if (value != m_actualTrapVolume_FormatStringField)
                {
                    m_actualTrapVolume_FormatStringField = value;
                    OnPropertyChanged("ActualTrapVolume_FormatString");
                }
            }
        }

        private string m_actualTrapVolume_InputMaskField;

        public string ActualTrapVolume_InputMask
        {
            get
            {
                return m_actualTrapVolume_InputMaskField;
            }
            private set
            {
                if (value != m_actualTrapVolume_InputMaskField)
                {
                    m_actualTrapVolume_InputMaskField = value;
                    OnPropertyChanged("ActualTrapVolume_InputMask");
                }
            }
        }
        /// <summary>
        /// The explicit interface member exposes the same offset instance as the public property.
        /// </summary>
        IChipTipPositionOffset IChipCubeStatus.TipPositionOffset
        {
            get { return TipPositionOffset; }
        }

        public ChipTipPositionOffset TipPositionOffset { get { return m_tipPositionOffset; } }
		private readonly ChipTipPositionOffset m_tipPositionOffset;

        /// <summary>
        /// Raises the base notification first, then any dependent ones. A valve position change
        /// also announces its name property, and a load state change recomputes ChipTagSpecified,
        /// which may raise a notification of its own. Each nested call re-enters this method with a
        /// name that matches no case, so the recursion stops after one level.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
            switch (propertyName)
            {
                case "InnerValvePosition":
                    {
                        OnPropertyChanged("InnerValvePositionName");
						break;
					}
				case "OuterValvePosition":
					{
                        OnPropertyChanged("OuterValvePositionName");
						break;
					}
                case "ChipLoadState":
                    UpdateChipTagSpecified();
                    break;
			}
		}

		protected override object CreateSerializerObject()
		{
			return new Serializer.ChipCubeStatus();
		}

		/// <summary>
		/// Copies every scalar, including the unit, format and mask strings, and hands the two
		/// nested parts to their own CopyFrom. The cast throws InvalidCastException if src is not a
		/// ChipCubeStatus.
		/// </summary>
		protected override void OnCopyFrom(IBusinessObject src)
		{
			base.OnCopyFrom(src);
			ChipCubeStatus otherStatus = (ChipCubeStatus)src;
            ChipId = otherStatus.ChipId;
            // ChipLoadState is assigned before the tag is copied, so ChipTagSpecified already
            // matches the source's load state when the tag contents arrive.
            ChipLoadState = otherStatus.ChipLoadState;ChipTag.CopyFrom(otherStatus.ChipTag);
            InnerValvePosition = otherStatus.InnerValvePosition;
            OuterValvePosition = otherStatus.OuterValvePosition;
            IsTrappingInProgress = otherStatus.IsTrappingInProgress;
            ChipPositionDuration = otherStatus.ChipPositionDuration;
            ChipPositionDuration_FormatString = otherStatus.ChipPositionDuration_FormatString;
            ChipPositionDuration_Unit = otherStatus.ChipPositionDuration_Unit;
            ChipPositionDuration_InputMask = otherStatus.ChipPositionDuration_InputMask;
            TotalOperationTimeOfChip = otherStatus.TotalOperationTimeOfChip;
            TotalOperationTimeOfChip_FormatString = otherStatus.TotalOperationTimeOfChip_FormatString;
            TotalOperationTimeOfChip_Unit = otherStatus.TotalOperationTimeOfChip_Unit;
            TotalOperationTimeOfChip_InputMask = otherStatus.TotalOperationTimeOfChip_InputMask;
            ActualTrapVolume = otherStatus.ActualTrapVolume;
            ActualTrapVolume_FormatString = otherStatus.ActualTrapVolume_FormatString;
            ActualTrapVolume_Unit = otherStatus.ActualTrapVolume_Unit;
            ActualTrapVolume_InputMask = otherStatus.ActualTrapVolume_InputMask;
            TipPositionOffset.CopyFrom(otherStatus.TipPositionOffset);

		}

		/// <summary>
		/// Reads a serializer object into this status. The load state is first converted by the
		/// private enum mapping and then passed through FromSerEnum.
		/// </summary>
		protected override void OnCopyFromSerializer(object serObj)
		{           
            base.OnCopyFromSerializer(serObj);

			Serializer.ChipCubeStatus serStatus = (Serializer.ChipCubeStatus)serObj;
            ChipId = FromSerString(serStatus.ChipId);
            // This assignment must come before the chip tag block, because it refreshes
            // ChipTagSpecified, which the branch below passes on.
            ChipLoadState = FromSerEnum(MapChipStateEnum(serStatus.ChipLoadState));
            ChipPositionDuration = FromSerDouble(serStatus.ChipPositionDuration);

			// With infrastructure data, the tag is read only when the serialized object carries
			// one; otherwise the current tag is kept. Without infrastructure data, the tag is read
			// together with the default status's tag and the specified flag.
			if ( ContainsInfrastructureData ) 
            { 
                if( serStatus.ChipTag != null)
                {

                    FromSerObject( ChipTag, serStatus.ChipTag);
                } 
			}
			else
			{
				FromSerObject( ChipTag, serStatus.ChipTag, ((ChipCubeStatus)Default).ChipTag, ChipTagSpecified);
			}

			InnerValvePosition = FromSerInt( serStatus.InnerValvePosition);

			OuterValvePosition = FromSerInt( serStatus.OuterValvePosition);

			TotalOperationTimeOfChip = FromSerDouble( serStatus.TotalOperationTimeOfChip);

            IsTrappingInProgress = FromSerBool(serStatus.IsTrappingInProgress);

            ActualTrapVolume = FromSerDouble(serStatus.ActualTrapVolume);
            FromSerObject( TipPositionOffset, serStatus.TipPositionOffset);
		}

		/// <summary>
		/// Writes the status back to the serializer object. The tag goes out through ToSerObject
		/// with ChipTagSpecified, while the duration, operation time and trap volume are copied as
		/// bare numbers without their unit, format or mask.
		/// </summary>
		protected override void OnCopyToSerializer(object serObj)
		{
			base.OnCopyToSerializer( serObj);

			Serializer.ChipCubeStatus serStatus = (Serializer.ChipCubeStatus)serObj;
			serStatus.ChipId = ToSerString( ChipId);
            serStatus.ChipLoadState = MapChipStateEnum(ChipLoadState);
             serStatus.ChipPositionDuration = ChipPositionDuration;

			serStatus.ChipTag = ToSerObject<Serializer.ChipTagType>( ChipTag, ChipTagSpecified);
            serStatus.InnerValvePosition = InnerValvePosition;
            serStatus.OuterValvePosition = OuterValvePosition;
            serStatus.TotalOperationTimeOfChip = TotalOperationTimeOfChip;
            serStatus.IsTrappingInProgress = IsTrappingInProgress;
            serStatus.ActualTrapVolume = ActualTrapVolume;
            serStatus.TipPositionOffset = ToSerObject<Serializer.ChipCubeStatusTipPositionOffset>(TipPositionOffset);
		}

		/// <summary>
		/// These members hide the base ones with typed versions; each cast throws if the base root
		/// or configuration is of another type.
		/// </summary>
		public new ChipCubeStatus Root { get { return (ChipCubeStatus)base.Root; } }
		public new ChipCubeConfig Configuration { get { return (ChipCubeConfig)(base.Configuration); } }
	}
}
