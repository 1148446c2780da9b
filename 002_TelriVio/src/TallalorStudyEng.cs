using System;
using System.Runtime.InteropServices;


namespace TelriVio
{
	/// <summary>
	/// Coclass interface: the default interface together with the engine's NotifyChanged event.
	/// Callers hold the engine under this type.
	/// </summary>
	[ComImport, Guid("285184CE-E3A7-4BC0-A80A-3111AC2B3477"), CoClass(typeof(TallalorStudyEngClass))]
	public interface TallalorStudyEng : ITallalorStudyEng, ITallalorStudyEngEvents_Event
	{
	}

	[ComEventInterface(typeof(ITallalorStudyEngEvents), typeof(ITallalorStudyEngEvents_EventProvider)), ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
	public interface ITallalorStudyEngEvents_Event
	{
		event ITallalorStudyEngEvents_NotifyChangedEventHandler NotifyChanged;
	}

	/// <summary>
	/// Callbacks the worklist engine makes on the study engine while it runs a study's worklist.
	/// </summary>
	public interface ITallalorStudyEngWorklistSink
	{
		void OnExecutionComplete([System.Runtime.InteropServices.In] EnumWklRunResultState enumRunState, [System.Runtime.InteropServices.In][MarshalAs(UnmanagedType.Struct)] object hrResultVal, [System.Runtime.InteropServices.In][MarshalAs(UnmanagedType.BStr)] string bstrErrorMsg);

		void OnJobRunStart([System.Runtime.InteropServices.In][MarshalAs(UnmanagedType.Struct)] object lWklBatchID, [System.Runtime.InteropServices.In] int lJobID, [System.Runtime.InteropServices.In] EnumJobType EnumJobType);

		void OnRunStart([System.Runtime.InteropServices.In][MarshalAs(UnmanagedType.Struct)] object lWklBatchID);

		void OnJobRunStartWithData([System.Runtime.InteropServices.In][MarshalAs(UnmanagedType.Struct)] object lWklBatchID, [System.Runtime.InteropServices.In][MarshalAs(UnmanagedType.Struct)] object varSWklCurrentJobData);
	}

	internal sealed partial class ITallalorStudyEngEvents_EventProvider
	{
		event ITallalorStudyEngEvents_NotifyChangedEventHandler ITallalorStudyEngEvents_Event.NotifyChanged
		{
			add { add_NotifyChanged(value); }
			remove { remove_NotifyChanged(value); }
		}

		/// <summary>
		/// Unadvises every sink still attached and releases the connection point; Dispose calls it.
		/// </summary>
		public void Finalize()
		{
			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					return;
				}
				foreach (ITallalorStudyEngEvents_SinkHelper helper in m_aEventSinkHelpers)
				{
					m_ConnectionPoint.Unadvise(helper.m_dwCookie);
				}
				Marshal.ReleaseComObject(m_ConnectionPoint);
				m_ConnectionPoint = null;
				m_aEventSinkHelpers = null;
			}
		}
	}
}
