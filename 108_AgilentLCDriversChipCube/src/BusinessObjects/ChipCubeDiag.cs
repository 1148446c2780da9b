/*
 * Models ChipCube diagnostic data: a ChipCubeDiag owns two RunStartStopType parts, one for run
 * start and one for run stop, each carrying a chip id, plus a flag per part telling whether it
 * holds data. NotifyRunStart and NotifyRunStop move those flags. The serialization overrides pass
 * the flags on when writing, and derive them when reading from whether the start or stop element
 * is present. Both nested parts are registered with the base type in each constructor, next to the
 * data the base class manages.
 */
using System;
using Agilent.DriverBase.DriverBaseBO;
using Agilent.LCDrivers.ChipCube.Serializer;
using Agilent.LCDrivers.LCBaseBO;

namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
	#region RunStart

	public sealed class RunStartStopType : DiagPart, IRunStartStop
	{


		public RunStartStopType(ChipCubeDiag root)
			: base(root)
		{

		}

		public RunStartStopType(ChipCubeDiag root, RunStartStopType defaultData)
			: base(root, defaultData)
		{
		}

		private string m_chipId;
		/// <summary>
		/// Raises a change notification only when the value really changes, so assigning the same
		/// id twice notifies once.
		/// </summary>
		public string ChipId
		{
			get { return m_chipId; }
			set
			{
				if (m_chipId != value)
				{
					m_chipId = value;
					OnPropertyChanged("ChipId");
				}
			}
		}

		protected override object CreateSerializerObject()
		{
			return new Agilent.LCDrivers.ChipCube.Serializer.RunStartStopType();
		}

		protected override void OnCopyFrom(IBusinessObject src)
		{

			base.OnCopyFrom(src);
			RunStartStopType inst = (RunStartStopType)src;
			this.ChipId = inst.ChipId;
		}

		protected override void OnCopyFromSerializer(System.Object serObj)
		{
			base.OnCopyFromSerializer(serObj);
			Serializer.RunStartStopType serDiag = (Serializer.RunStartStopType)serObj;
			ChipId = FromSerString(serDiag.ChipId);
		}

		protected override void OnCopyToSerializer(System.Object serObj)
		{

			base.OnCopyToSerializer(serObj);
			Serializer.RunStartStopType serDiag = (Serializer.RunStartStopType)serObj;
			serDiag.ChipId = ToSerString(ChipId);
		}
	}

	#endregion

	#region Diag
	public sealed class ChipCubeDiag : LCDiagBaseType, IChipCubeDiag
	{
		public ChipCubeDiag(ChipCubeConfig configuration)
			: base(configuration)
		{
			// Both constructors build fresh start and stop parts tied to this diag and register
			// them as nested objects; the defaultData overload passes defaults only to the base,
			// not to these parts.
			m_runStartField = new RunStartStopType(this);
			m_runStopField = new RunStartStopType(this);

			RegisterNestedObject(m_runStartField);
			RegisterNestedObject(m_runStopField);
		}

		public ChipCubeDiag(ChipCubeConfig configuration, ChipCubeDiag defaultData)
			: base(configuration, defaultData)
		{
			m_runStartField = new RunStartStopType(this);
			m_runStopField = new RunStartStopType(this);

			RegisterNestedObject(m_runStartField);
			RegisterNestedObject(m_runStopField);
		}

		#region RunStart

		private bool m_runStartValid = false;
		private readonly RunStartStopType m_runStartField;
		public RunStartStopType RunStart
		{
			get
			{				
				return m_runStartField;
			}
		}
		IRunStartStop IChipCubeDiag.RunStart
		{
			get
			{				
				return m_runStartField;
			}
		}


		/// <summary>
		/// The setter is private; only NotifyRunStart and the copy methods change this flag.
		/// </summary>
		public bool RunStartSpecified
		{
			get
			{
				return m_runStartValid;
			}
			private set
			{
				if (m_runStartValid != value)
				{
					m_runStartValid = value;
					OnPropertyChanged("RunStartSpecified");
				}
			}
		}

		#endregion

		#region RunStop

		private bool m_runStopValid = false;
		private readonly RunStartStopType m_runStopField;
		public RunStartStopType RunStop
		{
			get
			{				
				return m_runStopField;
			}
		}
		IRunStartStop IChipCubeDiag.RunStop
		{
			get
			{				
				return m_runStopField;
			}
		}


		/// <summary>
		/// The setter is private; NotifyRunStart, NotifyRunStop and the copy methods are what
		/// change this flag.
		/// </summary>
		public bool RunStopSpecified
		{
			get
			{
				return m_runStopValid;
			}
			private set
			{
				if (m_runStopValid != value)
				{
					m_runStopValid = value;
					OnPropertyChanged("RunStopSpecified");
				}
			}
		}

		#endregion

		#region Public interface for UI

		/// <summary>
		/// Starting a run clears the stop flag before setting the start flag, so after a finished
		/// run the flags go from start true and stop true to start true and stop false.
		/// </summary>
		public void NotifyRunStart()
		{
			this.RunStopSpecified = false;
			this.RunStartSpecified = true;
		}

		/// <summary>
		/// Leaves RunStartSpecified untouched, so after a complete start-stop sequence both flags
		/// are true.
		/// </summary>
		public void NotifyRunStop()
		{
			this.RunStopSpecified = true;
		}
		#endregion

		#region (De-)Serialization
		protected override System.Object CreateSerializerObject()
		{
			return new Agilent.LCDrivers.ChipCube.Serializer.ChipCubeDiag();
		}

		protected override void OnCopyFrom(IBusinessObject src)
		{
			base.OnCopyFrom(src);
			ChipCubeDiag inst = (ChipCubeDiag)src;

			// Flags are copied before the nested parts, and the parts are copied whatever the
			// flags say.
			RunStartSpecified = inst.RunStartSpecified;
			RunStopSpecified = inst.RunStopSpecified;
			RunStart.CopyFrom(inst.RunStart);
			RunStop.CopyFrom(inst.RunStop);

		}




		protected override void OnCopyFromSerializer(System.Object serObj)
		{
			base.OnCopyFromSerializer(serObj);
			Serializer.ChipCubeDiag serDiag = (Serializer.ChipCubeDiag)serObj;

			// A missing start or stop element in the serialized data clears the matching flag.
			// That flag then goes to FromSerObject together with the default diag's matching part,
			// so the flags must be set before these calls.
			RunStartSpecified = (serDiag.RunStart != null);
			RunStopSpecified = (serDiag.RunStop != null);
			FromSerObject(RunStart, serDiag.RunStart, ((ChipCubeDiag)this.Default).RunStart, RunStartSpecified);
			FromSerObject(RunStop, serDiag.RunStop, ((ChipCubeDiag)this.Default).RunStop, RunStopSpecified);
		}

		protected override void OnCopyToSerializer(System.Object serObj)
		{
			base.OnCopyToSerializer(serObj);

			Agilent.LCDrivers.ChipCube.Serializer.ChipCubeDiag serDiag = (Serializer.ChipCubeDiag)serObj;

			// Each part's Specified flag is handed to ToSerObject, mirroring the presence test
			// used when reading.
			serDiag.RunStart = ToSerObject<Agilent.LCDrivers.ChipCube.Serializer.RunStartStopType>(RunStart, this.RunStartSpecified);
			serDiag.RunStop = ToSerObject<Agilent.LCDrivers.ChipCube.Serializer.RunStartStopType>(RunStop, this.RunStopSpecified);
		}
		#endregion
	}
	#endregion
}
