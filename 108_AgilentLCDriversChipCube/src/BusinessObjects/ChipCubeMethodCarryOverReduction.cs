/*
 * Defines the carry-over reduction part of a ChipCube method: MethodCarryOverReduction holds an
 * on/off switch, a wash cycle count, a list of SolventCompositionElement entries and a run time
 * computed from the configuration. Changes flow through the OnPropertyChanged override, which fans
 * one property change out into notifications for dependent values. OnObjectChanged rebalances the
 * first solvent entry so the percentages add up to 100 where the others leave room. Both classes
 * copy to and from other instances and serializer classes; new list elements are tied by index to
 * the matching elements of the lower, upper, default and full-default objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Agilent.DriverBase.DriverBaseBO;
using Agilent.DriverBase.DriverLibrary;
using Agilent.DriverBase.DriverLibrary.DataBindingHelper;
using Agilent.LCDrivers.ChipCube.BusinessObjects.Resources;
using Agilent.LCDrivers.ChipCube.Serializer;

namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
	#region SolventCompositionElement

	public sealed class SolventCompositionElement
		: MethodPart, ISolventCompositionElement
	{
		public SolventCompositionElement(ChipCubeMethod root, DataType type)
			: base(root, type)
		{
		}

		public SolventCompositionElement(ChipCubeMethod root, SolventCompositionElement lower, SolventCompositionElement upper, SolventCompositionElement fullDefault, SolventCompositionElement defaultData)
			: base(root, lower, upper, fullDefault, defaultData)
		{
		}

		/// <summary>
		/// Maps a channel index to its display name: 0 gives the channel A string, 1 the channel B
		/// string, and any other value, such as -1 or 2, throws ArgumentOutOfRangeException.
		/// </summary>
		static internal string GetChannelName(int channel)
		{
			switch (channel)
			{
				case 0:
					{
						return ChipCubeMethodResources.String_PrimaryChannel_ChannelA;
					}
				case 1:
					{
						return ChipCubeMethodResources.String_PrimaryChannel_ChannelB;
					}
				default:
					{
						throw new ArgumentOutOfRangeException(
						string.Format("channel {0} out of range", channel));
					}
			}
		}
		private int m_channel = 0;
		public int Channel
		{
			get { return m_channel; }
			set
			{
				if (m_channel != value)
				{
					m_channel = value;
					OnPropertyChanged("Channel");
				}
			}
		}

		private double m_percentage;
		public double Percentage
		{
			get
			{
				return m_percentage;
			}
			set
			{
				if (m_percentage != value)
				{
					m_percentage = value;
					OnPropertyChanged("Percentage");
				}
			}
		}

		/// <summary>
		/// Unit, format string and input mask are display values: OnCopyFrom copies them between
		/// instances, but the serializer methods neither read nor write them.
		/// </summary>
		private string m_percentageUnit;
		[IncludeIntoReport(false)]
		[NoLimitCheck(true)]
		public string Percentage_Unit
		{
			get { return m_percentageUnit; }
			set
			{
				if (m_percentageUnit != value)
				{
					m_percentageUnit = value;
					OnPropertyChanged("Percentage_Unit");
				}
			}
		}

		private string m_percentageFormatString;
		[NoLimitCheck(true)]
		[IncludeIntoReport(false)]
		public string Percentage_FormatString
		{
			get { return m_percentageFormatString; }
			set
			{
				if (m_percentageFormatString != value)
				{
					m_percentageFormatString = value;
					OnPropertyChanged("Percentage_FormatString");
				}
			}
		}

		private string m_percentageInputMask;
		[IncludeIntoReport(false)]
		[NoLimitCheck(true)]
		public string Percentage_InputMask
		{
			get { return m_percentageInputMask; }
			set
			{
				if (m_percentageInputMask != value)
				{
					m_percentageInputMask = value;
					OnPropertyChanged("Percentage_InputMask");
				}
			}
		}

		private int m_selectedSolventChannel = 0;
		public int SelectedSolventChannel
		{
			get { return m_selectedSolventChannel; }
			set
			{
				if (m_selectedSolventChannel != value)
				{
					m_selectedSolventChannel = value;
					OnPropertyChanged("SelectedSolventChannel");
				}
			}
		}

		/// <summary>
		/// Elements serialize as SolventCompositionType, the same item type that OnCopyToSerializer
		/// of the parent list uses.
		/// </summary>
		protected override System.Object CreateSerializerObject()
		{
			return new Agilent.LCDrivers.ChipCube.Serializer.SolventCompositionType();
		}

		protected override void OnCopyFrom(IBusinessObject src)
		{
			base.OnCopyFrom(src);
			SolventCompositionElement srcInst = (SolventCompositionElement)src;
			this.Channel = srcInst.Channel;
			this.Percentage = srcInst.Percentage;
			this.SelectedSolventChannel = srcInst.SelectedSolventChannel;
			this.Percentage_FormatString = srcInst.Percentage_FormatString;
			this.Percentage_InputMask = srcInst.Percentage_InputMask;
			this.Percentage_Unit = srcInst.Percentage_Unit;
		}

		protected override void OnCopyFromSerializer(System.Object serObj)
		{
			base.OnCopyFromSerializer(serObj);
			Serializer.SolventCompositionType serMethod = (Serializer.SolventCompositionType)serObj;
			this.Channel = FromSerInt(serMethod.Channel);
			this.Percentage = FromSerDouble(serMethod.Percentage);
			this.SelectedSolventChannel = FromSerInt(serMethod.SelectedSolventChannel);
		}

		protected override void OnCopyToSerializer(System.Object serObj)
		{
			base.OnCopyToSerializer(serObj);
			Serializer.SolventCompositionType serMethod = (Serializer.SolventCompositionType)serObj;
			serMethod.Channel = this.Channel;
			serMethod.Percentage = this.Percentage;
			serMethod.SelectedSolventChannel = this.SelectedSolventChannel;
		}
	}

	#endregion

	#region Method

	/// <seealso cref="../Serializer/ChipCubeMethodCarryOverReduction.cs"/>
	/// <remarks>
	/// UI ready.
	/// </remarks>
	public sealed class MethodCarryOverReduction
		: MethodPart, IMethodCarryOverReduction
	{

		/// <summary>
		/// Wraps the solvent list so the class exposes a mutable BindingList through
		/// SolventComposition and a read-only view through the interface; both constructors
		/// register it as a nested list.
		/// </summary>
		private readonly BindingListWithReadOnlyInterface<SolventCompositionElement, ISolventCompositionElement> m_solventComposition =
			new BindingListWithReadOnlyInterface<SolventCompositionElement, ISolventCompositionElement>();

		/// <summary>
		/// Builds a new list on each call with two entries, pairing the localized short names with
		/// SelectedSolventChannelEnum.Channel1 and Channel2.
		/// </summary>
		public static System.Collections.Generic.List<EnumerationValue> GetSelectedSolventChannelEnumStringList()
		{
			return
				new System.Collections.Generic.List<EnumerationValue>(new EnumerationValue[]{				
				new EnumerationValue(
					ChipCubeMethodResources.Enum_ShortNameSelectedSolventChannelEnum_Channel1,     SelectedSolventChannelEnum.Channel1),
				new EnumerationValue(
					ChipCubeMethodResources.Enum_ShortNameSelectedSolventChannelEnum_Channel2,     SelectedSolventChannelEnum.Channel2),

					});
		}


		public MethodCarryOverReduction(ChipCubeMethod root, DataType type)
			: base(root, type)
		{
			RegisterNestedObjectList(m_solventComposition);
		}

		public MethodCarryOverReduction(ChipCubeMethod root, MethodCarryOverReduction lower, MethodCarryOverReduction upper, MethodCarryOverReduction fullDefault, MethodCarryOverReduction defaultData)
			: base(root, lower, upper, fullDefault, defaultData)
		{
			RegisterNestedObjectList(m_solventComposition);
		}

		#region Config-dependency

		/// <summary>
		/// After a configuration change, recomputes the run time from the new cycle and overhead
		/// values and refreshes the specified flag from the configuration.
		/// </summary>
		protected override void OnConfigChange()
		{
			base.OnConfigChange();
			UpdateCarryOverReductionTime();
			UpdateCarryOverReductionTimeSpecified();
		}

		#endregion

		#region OnObjectChanged

		protected override void OnObjectChanged()
		{
			base.OnObjectChanged();
			UpdatePercentageA();
		}

		/// <summary>
		/// Gives the first solvent entry the remainder: percentageA starts at 100 and each later
		/// entry's percentage is subtracted. For example, entries of 30 and 20 leave 50 for entry
		/// 0, while 70 and 40 give -10, which is clamped to 0. Skipped when
		/// ContainsInfrastructureData is true and when the list is empty.
		/// </summary>
		private void UpdatePercentageA()
		{
			if (ContainsInfrastructureData)
				return;

			if (this.SolventComposition.Count == 0)
				return;

			double percentageA = 100.0;

			for (int counter = 1; counter < this.SolventComposition.Count; counter++)
			{
				percentageA -= this.SolventComposition[counter].Percentage;
			}
			this.SolventComposition[0].Percentage = ((percentageA > 0)? percentageA: 0.0);
		}

		#endregion

		#region CarryOverReduction Property

		private bool m_enableCarryOverRedution;
		public bool Enabled
		{
			get
			{
				return m_enableCarryOverRedution;
			}
			set
			{
				if (m_enableCarryOverRedution != value)
				{
					m_enableCarryOverRedution = value;
					// The notification name differs from the property name; OnPropertyChanged
					// handles it together with the "Enabled" case.
					OnPropertyChanged("EnableCarryOverRedution");
				}
			}
		}

		#endregion
		#region Wash Cycle Count

		private int m_numberOfWashCycles;
		public int NumberOfWashCycles
		{
			get
			{
				return m_numberOfWashCycles;
			}
			set
			{
				if (m_numberOfWashCycles != value)
				{
					m_numberOfWashCycles = value;
					OnPropertyChanged("NumberOfWashCycles");
				}

			}
		}

		/// <summary>
		/// The wash cycle count and the solvent list count as specified only while carry-over
		/// reduction is enabled; OnPropertyChanged raises notifications for both when Enabled
		/// changes.
		/// </summary>
		public bool NumberOfWashCyclesSpecified
		{
			get { return Enabled; }
		}
		#endregion

		#region SolventComposition

		public BindingList<SolventCompositionElement> SolventComposition
		{
			get
			{
				return this.m_solventComposition.InnerList;
			}
		}
		IReadOnlyBindingList<ISolventCompositionElement> IMethodCarryOverReduction.SolventComposition
		{
			get
			{
				return this.m_solventComposition;
			}
		}

		public bool SolventCompositionSpecified
		{
			get { return Enabled; }
		}

		#endregion
		
		#region Other Dependencies

		#region Specified Attributes
		/// <summary>
		/// Backing field written by the private setter of CarryOverReductionTimeSpecified. The
		/// getter reads the configuration instead, so this field only decides when a change
		/// notification is raised.
		/// </summary>
		private bool m_carryOverReductionTimeSpecified;
		#endregion
		
		#region Doubles
		#region Carry Over Reduction Time
		private double m_carryOverReductionTime;
		[IncludeIntoReport(false)]
		[NoLimitCheck(true)]
		public double CarryOverReductionTime
		{
			get
			{
				return m_carryOverReductionTime;
			}
			private set
			{
				if (m_carryOverReductionTime != value)
				{
					m_carryOverReductionTime = value;
					OnPropertyChanged("CarryOverReductionTime");
				}
			}
		}


		[NoLimitCheck(true)]
		[IncludeIntoReport(false)]
		public string CarryOverReductionTimeDisplay
		{
			// Formats the time in the current culture with CarryOverReductionTime_FormatString,
			// followed by a space and the unit; with format 0.00, a value of 3 becomes 3.00 plus
			// the unit. Without a specified time it shows the not-available resource string.
			get
			{
				if (CarryOverReductionTimeSpecified)
				{
					return string.Format(CultureInfo.CurrentCulture, "{0:" + CarryOverReductionTime_FormatString + "} {1}", CarryOverReductionTime, CarryOverReductionTime_Unit);
				}
				else
				{
					return ChipCubeMethodResources.String_NotAvailable;
				}
			}
		}
		private string m_carryOverReductionTimeUnit;
		[IncludeIntoReport(false)]
		[NoLimitCheck(true)]
		public string CarryOverReductionTime_Unit
		{
			get { return m_carryOverReductionTimeUnit; }
			set
			{
				if (m_carryOverReductionTimeUnit != value)
				{
					m_carryOverReductionTimeUnit = value;
					OnPropertyChanged("CarryOverReductionTime_Unit");
				}
			}
		}
		private string m_carryOverReductionTimeFormatString;
		[NoLimitCheck(true)]
		[IncludeIntoReport(false)]
		public string CarryOverReductionTime_FormatString
		{
			get { return m_carryOverReductionTimeFormatString; }
			set
			{
				if (m_carryOverReductionTimeFormatString != value)
				{
					m_carryOverReductionTimeFormatString = value;
					OnPropertyChanged("CarryOverReductionTime_FormatString");
				}
			}
		}
		private string m_carryOverReductionTimeInputMask;
		[IncludeIntoReport(false)]
		[NoLimitCheck(true)]
		public string CarryOverReductionTime_InputMask
		{
			get { return m_carryOverReductionTimeInputMask; }
			set
			{
				if (m_carryOverReductionTimeInputMask != value)
				{
					m_carryOverReductionTimeInputMask = value;
					OnPropertyChanged("CarryOverReductionTime_InputMask");
				}
			}
		}
		#endregion
		#endregion
		#endregion

		#region CarryOverReductionTime


		/// <summary>
		/// Run time is (cycle time × wash cycles + overhead) / 60, with cycle time and overhead
		/// taken from the configuration. For example, cycle time 30, 4 cycles and overhead 60 give
		/// (120 + 60) / 60 = 3. Called on config changes and whenever NumberOfWashCycles changes.
		/// </summary>
		private void UpdateCarryOverReductionTime()
		{
			double cycleTime = ((ChipCubeConfig)this.Root.Configuration).CarryOverReductionTime.CycleTime;
			double overheadTime = ((ChipCubeConfig)this.Root.Configuration).CarryOverReductionTime.Overhead;

			CarryOverReductionTime = (cycleTime * NumberOfWashCycles + overheadTime)/60.0;
		}

		public bool CarryOverReductionTimeSpecified
		{
			get
			{
				return ((ChipCubeConfig)this.Root.Configuration).CarryOverReductionTimeSpecified;                    
			}
			private set
			{
				if (value != m_carryOverReductionTimeSpecified)
				{
					m_carryOverReductionTimeSpecified = value;
					OnPropertyChanged("CarryOverReductionTimeSpecified");
				}
			}
		}
		/// <summary>
		/// Copies the configuration flag into the backing field so that listeners get a
		/// CarryOverReductionTimeSpecified notification when the configuration toggles it.
		/// </summary>
		private void UpdateCarryOverReductionTimeSpecified()
		{
			CarryOverReductionTimeSpecified = ((ChipCubeConfig)this.Root.Configuration).CarryOverReductionTimeSpecified;
		}

		#endregion

		#region On Property Changed

		/// <summary>
		/// The base notification is raised first, then the dependents: toggling Enabled notifies
		/// both Specified properties, a new wash cycle count recomputes the time, and a change to
		/// the time, unit or format notifies CarryOverReductionTimeDisplay. The nested calls
		/// re-enter this override but fall into the default branch, so they do not loop.
		/// </summary>
		protected override void OnPropertyChanged(string propertyName)
		{
			base.OnPropertyChanged(propertyName);
			switch (propertyName)
			{
				case "Enabled":
				case "EnableCarryOverRedution":
					this.OnPropertyChanged("NumberOfWashCyclesSpecified");
					this.OnPropertyChanged("SolventCompositionSpecified");
					break;
				case "NumberOfWashCycles":
					// The recomputed time's setter in turn raises CarryOverReductionTime, which
					// chains on to CarryOverReductionTimeDisplay.
					UpdateCarryOverReductionTime();
					break;
				case "CarryOverReductionTime_FormatString":
				case "CarryOverReductionTime":
				case "CarryOverReductionTime_Unit":
					OnPropertyChanged("CarryOverReductionTimeDisplay");
					break;
				default:

					break;
			}
		}

		#endregion

		protected override System.Object CreateSerializerObject()
		{
			return new Agilent.LCDrivers.ChipCube.Serializer.ChipCubeMethodCarryOverReduction();
		}

		#region Serializer

		/// <summary>
		/// Factory handed to ListHelper for creating list elements. With ContainsInfrastructureData
		/// set, it returns a plain element of this object's data type. Otherwise it takes the
		/// element at the same index from the lower, upper, default and full-default objects, using
		/// a fresh element of the matching DataType where a list is shorter. For example, index 3
		/// against a two-entry upper list gets a new Upper element.
		/// </summary>
		private SolventCompositionElement CreateSolventElement(Type type, int index)
		{
			if (this.ContainsInfrastructureData)
				return new SolventCompositionElement((ChipCubeMethod)this.Root, this.TypeOfData);

			else
			{
				SolventCompositionElement solventLowerLimit
					= (index >= 0 && index < ((MethodCarryOverReduction)this.LowerLimit).SolventComposition.Count) ? ((MethodCarryOverReduction)this.LowerLimit).SolventComposition[index]
					: new SolventCompositionElement((ChipCubeMethod)this.Root, DataType.Lower);
				SolventCompositionElement solventUpperLimit
					= (index >= 0 && index < ((MethodCarryOverReduction)this.UpperLimit).SolventComposition.Count) ? ((MethodCarryOverReduction)this.UpperLimit).SolventComposition[index]
					: new SolventCompositionElement((ChipCubeMethod)this.Root, DataType.Upper);
				SolventCompositionElement solventDefaultLimit
					= (index >= 0 && index < ((MethodCarryOverReduction)this.Default).SolventComposition.Count) ? ((MethodCarryOverReduction)this.Default).SolventComposition[index]
					: new SolventCompositionElement((ChipCubeMethod)this.Root, DataType.Default);
				SolventCompositionElement solventFullDefaultLimit
					= (index >= 0 && index < ((MethodCarryOverReduction)this.FullDefault).SolventComposition.Count) ? ((MethodCarryOverReduction)this.FullDefault).SolventComposition[index]
					: new SolventCompositionElement((ChipCubeMethod)this.Root, DataType.FullDefault);



				// The argument order follows the constructor: lower, upper, full default, then
				// default.
				return new SolventCompositionElement((ChipCubeMethod)this.Root, solventLowerLimit, solventUpperLimit, solventFullDefaultLimit, solventDefaultLimit);
			}
		}

		protected override void OnCopyFrom(Agilent.DriverBase.DriverBaseBO.IBusinessObject src)
		{
			base.OnCopyFrom(src);

			MethodCarryOverReduction source = (MethodCarryOverReduction)src;
			// Setting NumberOfWashCycles recomputes the time from the configuration; the source's
			// time then overwrites it only when the configuration marks the time as specified.
			this.Enabled = source.Enabled;
			this.NumberOfWashCycles = source.NumberOfWashCycles;

			if (CarryOverReductionTimeSpecified)
			{
				CarryOverReductionTime = source.CarryOverReductionTime;
			}
			CarryOverReductionTime_Unit = source.CarryOverReductionTime_Unit;
			CarryOverReductionTime_FormatString = source.CarryOverReductionTime_FormatString;
			CarryOverReductionTime_InputMask = source.CarryOverReductionTime_InputMask;

			// Solvent elements are copied through ListHelper, with CreateSolventElement supplying
			// any new elements, matched by index to the limit and default lists.
			ListHelper.CopyFrom<SolventCompositionElement>(this.SolventComposition,
				source.SolventComposition, this.CreateSolventElement);
		}

		protected override void OnCopyFromSerializer(System.Object serObj)
		{
			base.OnCopyFromSerializer(serObj);

			Serializer.ChipCubeMethodCarryOverReduction serMethod = (Serializer.ChipCubeMethodCarryOverReduction)serObj;

			// Only the enabled flag, wash cycle count and solvent list are read; the run time
			// follows from NumberOfWashCycles through OnPropertyChanged rather than from stored
			// data.
			this.Enabled = FromSerBool(serMethod.EnableCarryOverRedution);
			this.NumberOfWashCycles = FromSerInt(serMethod.NumberOfWashCycles);

			ListHelper.CopyFromSerializer(SolventComposition, serMethod.SolventComposition,
				this.CreateSolventElement);
		}

		protected override void OnCopyToSerializer(System.Object serObj)
		{
			base.OnCopyToSerializer(serObj);

			Serializer.ChipCubeMethodCarryOverReduction serMethod = (Serializer.ChipCubeMethodCarryOverReduction)serObj;

			// The run time and its display values are not written; they are rebuilt from the
			// configuration and the wash cycle count.
			serMethod.EnableCarryOverRedution = this.Enabled;
			serMethod.NumberOfWashCycles = this.NumberOfWashCycles;
			serMethod.SolventComposition = ListHelper.CopyToSerializer<SolventCompositionElement, SolventCompositionType>(this.SolventComposition, true);

		}
		#endregion
	}
	#endregion
}
