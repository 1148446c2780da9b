/*
 * Declares the managed COM interop surface for a study engine: its IDispatch event interface, a
 * sink and an event provider that connect managed handlers to the engine's connection point, enums
 * for queue, stop, start and run-result values, the dual control interface, and a COM-imported
 * class whose members are all extern. Subscribing a handler creates a sink, advises it on the
 * connection point found through the container, and records the cookie. Unsubscribing finds the
 * sink by delegate equality and unadvises it. The provider finds the connection point on the first
 * subscription and releases it when the last sink is removed, so a later subscription looks it up
 * again.
 */
using System;
using System.Runtime.InteropServices;


namespace TelriVio
{
	/// <summary>
	/// Handlers of this type receive the status XML that the engine passes to NotifyChanged;
	/// ComVisible(false) keeps the delegate type out of what is exposed to COM.
	/// </summary>
	[ComVisibleAttribute(false)]
	public delegate void ITallalorStudyEngEvents_NotifyChangedEventHandler([System.Runtime.InteropServices.In][MarshalAs(UnmanagedType.BStr)] string bstrStatusXML);

	/// <summary>
	/// InterfaceIsIDispatch means the engine calls this source interface through IDispatch.Invoke,
	/// so the call is matched by DispId 1 rather than by vtable slot; the provider's sinks
	/// implement it.
	/// </summary>
	[ComImport, Guid("DED19CFA-C768-4A99-BF20-56D3ECCB3DA7"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
	public interface ITallalorStudyEngEvents
	{
		[DispId(1)]
		void NotifyChanged([System.Runtime.InteropServices.In][MarshalAs(UnmanagedType.BStr)] string bstrStatusXML);
	}
    
	/// <summary>
	/// FHidden hides the class in type library browsers, and ClassInterfaceType.None means COM sees
	/// only ITallalorStudyEngEvents, not a generated class interface.
	/// </summary>
	[System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class ITallalorStudyEngEvents_SinkHelper : ITallalorStudyEngEvents
	{
		/// <summary>
		/// The managed handler this sink forwards to; while it is null, incoming calls are dropped.
		/// </summary>
		public ITallalorStudyEngEvents_NotifyChangedEventHandler m_NotifyChangedDelegate;
		/// <summary>
		/// Cookie returned by IConnectionPoint.Advise for this sink; Unadvise needs the same value
		/// to detach it.
		/// </summary>
		public int m_dwCookie;

		/// <summary>
		/// Called by the engine through the connection point; forwards the XML unchanged to the one
		/// delegate stored on this sink.
		/// </summary>
		public void NotifyChanged([System.Runtime.InteropServices.In][MarshalAs(UnmanagedType.BStr)] string bstrStatusXML)
		{
			if (m_NotifyChangedDelegate != null)
			{
				m_NotifyChangedDelegate(bstrStatusXML);
				return;
			}
		}
    
		/// <summary>
		/// Internal, so sinks are created only inside this assembly; the cookie stays 0 until the
		/// provider stores the Advise result.
		/// </summary>
		internal ITallalorStudyEngEvents_SinkHelper()
		{
			m_dwCookie=0;
			m_NotifyChangedDelegate=null;
		}
	}   
    
	internal sealed partial class ITallalorStudyEngEvents_EventProvider : ITallalorStudyEngEvents_Event, IDisposable
	{
		/// <summary>
		/// Set by the constructor; Init asks it for the connection point.
		/// </summary>
		private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
		/// <summary>
		/// One sink per subscription, in subscription order; null before the first add and after
		/// the last remove.
		/// </summary>
		private System.Collections.ArrayList m_aEventSinkHelpers;
		/// <summary>
		/// Null until Init runs, and null again after the last sink is removed; add uses the null
		/// to decide whether to call Init.
		/// </summary>
		private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

		/// <summary>
		/// Looks up the connection point and starts a new empty sink list; add calls it whenever
		/// the connection point is null, so it also rebuilds state after the last removal.
		/// </summary>
		private void Init()
		{
			System.Runtime.InteropServices.ComTypes.IConnectionPoint pCP = null;
			// The GUID built from these bytes selects which connection point the container
			// returns.
			Guid g = new Guid(new byte[]{250,156,209,222,104,199,153,74,191,32,86,211,236,203,61,167});
			// A failed lookup surfaces as an exception, and then neither field is updated.
			m_ConnectionPointContainer.FindConnectionPoint(ref g, out pCP);
			m_ConnectionPoint = pCP;
			m_aEventSinkHelpers = new System.Collections.ArrayList();
		}

		/// <summary>
		/// Each call advises a new sink, even for a delegate already added, so adding the same
		/// handler twice makes the engine call it twice per event.
		/// </summary>
		public void add_NotifyChanged(ITallalorStudyEngEvents_NotifyChangedEventHandler h)
		{        
			// Locking on the provider serializes add and remove, so Init and the list changes do
			// not interleave.
			lock(this)
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				ITallalorStudyEngEvents_SinkHelper helper = new ITallalorStudyEngEvents_SinkHelper();
				int cookie = 0;
				// Advise runs before the delegate is stored on the helper; an event delivered in
				// that gap finds a null delegate and is dropped by the sink's check. If Advise
				// throws, the helper is never added to the list.
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_NotifyChangedDelegate = h;
				m_aEventSinkHelpers.Add(helper);
			}
		}
    
		/// <summary>
		/// Removes at most one sink per call: the first, in list order, whose delegate equals h.
		/// Delegate Equals compares target and method, so a new delegate wrapping the same method
		/// on the same object still matches. Example: after adding h twice the list holds A (cookie
		/// c1) and B (c2); the first remove unadvises c1 and keeps the connection point, the second
		/// unadvises c2 and, with count 1, releases it.
		/// </summary>
		public void remove_NotifyChanged(ITallalorStudyEngEvents_NotifyChangedEventHandler h)
		{
			lock (this)
			{
				// The list is null before any add and after the last removal, so a remove at those
				// times does nothing.
				if (m_aEventSinkHelpers!=null)
				{
					// count is read before RemoveAt; the loop breaks right after removing, so the
					// old bound is never used to index past the end, and count == 1 means the list
					// is now empty.
					int count = m_aEventSinkHelpers.Count;
					for (int i=0; i<count; i++)
					{
						ITallalorStudyEngEvents_SinkHelper helper = (ITallalorStudyEngEvents_SinkHelper) m_aEventSinkHelpers[i];
						if (helper.m_NotifyChangedDelegate!=null && helper.m_NotifyChangedDelegate.Equals(h))
						{
							m_aEventSinkHelpers.RemoveAt(i);
							// The helper leaves the list before Unadvise runs, so an exception
							// from Unadvise still leaves it out of the list.
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								// Releasing the connection point and nulling both fields returns
								// the provider to its starting state; the next add calls Init
								// again.
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
    
		/// <summary>
		/// The cast throws InvalidCastException if the object does not implement
		/// IConnectionPointContainer; a null argument passes the cast and fails only when Init uses
		/// it.
		/// </summary>
		public ITallalorStudyEngEvents_EventProvider(Object ConnectionPointContainer)
		{
			m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer) ConnectionPointContainer;
		}

		/// <summary>
		/// SuppressFinalize after the explicit Finalize call keeps the garbage collector from
		/// running the finalizer again for this object.
		/// </summary>
		public void Dispose()
		{
			Finalize();
			System.GC.SuppressFinalize(this);
		}
	}

	/// <summary>
	/// Dual interface with the same single DispId 1 method as the event interface; the engine class
	/// implements this one explicitly so both can coexist.
	/// </summary>
	[ComImport, Guid("E81ED5A3-CD50-4C45-A59C-7A836DB24F31"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
	public interface ITallalorStudyEngStudyProcessorSink
	{
		[DispId(1)]
		void NotifyChanged([System.Runtime.InteropServices.In][MarshalAs(UnmanagedType.BStr)] string bstrStatusXML);
	}

	/// <summary>
	/// Result states passed to OnExecutionComplete; 0 is the normal outcome.
	/// </summary>
	[Guid("320F68DC-7010-4EB5-B166-3AB780D55B4B")]
	public enum EnumWklRunResultState
	{
		WKLEXEC_NORMAL = 0,
		WKLEXEC_STOP_IMMEDIATE = 1,
		WKLEXEC_ABORTED = 2,
		WKLEXEC_ERROR = 3,
		WKLEXEC_STOP_CURRENT_SAMPLE = 4,
		WKLEXEC_STOP_CURRENT_BATCH = 5
	}

	/// <summary>
	/// Job kind passed to OnJobRunStart; -1 marks job information that is not valid.
	/// </summary>
	[Guid("3F52BFFF-F541-4FB9-B4E4-9EBB210F500E")]
	public enum EnumJobType
	{
		INVALID_JOBINFO = -1,
		SAMPLE_INFO = 0,
		SCRIPT_INFO = 1,
		BATCH_INFO = 2
	}

	/// <summary>
	/// Values run 1 through 4: QUEUESTART_SKIP_CURRSTUDY is ((1 + 1) + 1) + 1 = 4. Aliases share
	/// values, so QueueStartType_Manual and agtstudyStartResume are both 2 and cannot both be case
	/// labels in one switch.
	/// </summary>
	[Guid("CEB10E23-945B-4194-A3DE-85D38C2C4B47")]
	public enum EnumQueueStartType
	{
		QUEUESTART_CURRSTUDY_BEG = 1,
		QUEUESTART_RESUME_NXTSMP_IN_STUDY = (QUEUESTART_CURRSTUDY_BEG + 1),
		QUEUESTART_RESUME_PREVSMP_IN_STUDY = (QUEUESTART_RESUME_NXTSMP_IN_STUDY + 1),
		QUEUESTART_SKIP_CURRSTUDY = (QUEUESTART_RESUME_PREVSMP_IN_STUDY + 1),
		// Names the callers (parts 081, 088) use for the same start types.
		agtstudyStartRestart = QUEUESTART_CURRSTUDY_BEG,
		agtstudyStartResume = QUEUESTART_RESUME_NXTSMP_IN_STUDY,
		QueueStartType_Manual = QUEUESTART_RESUME_NXTSMP_IN_STUDY,
		agtstudyStartNextStudy = QUEUESTART_SKIP_CURRSTUDY
	}

	/// <summary>
	/// Several names share each value, so turning a value back into a name, as ToString does, may
	/// give any of the names for it; compare values, not names. For example,
	/// agtstudyStatusCompleted and eQMS_Aborted are both 6.
	/// </summary>
	[Guid("D08EB1A2-1A85-44EE-A50A-D5AE4E8723CC")]
	public enum EnumQueueStatus
	{
		QUEUESTATUS_IDLE = 1,
		QUEUESTATUS_RUNNING = 2,
		QUEUESTATUS_STOPPED = 3,
		QUEUESTATUS_STOPPING = 4,
		QUEUESTATUS_STOP_CURRENT_STUDY = 5,
		QUEUESTATUS_ERROR_STOPPED = 6,
		// Names the callers (parts 081, 088) use for the same states; within each caller's
		// switch every name has its own value.
		agtstudyStatusIdle = QUEUESTATUS_IDLE,
		QUEUE_IDLE = QUEUESTATUS_IDLE,
		eQMS_WaitingForSample = QUEUESTATUS_IDLE,
		agtstudyStatusRunning = QUEUESTATUS_RUNNING,
		QUEUE_RUNNING = QUEUESTATUS_RUNNING,
		queueStarted = QUEUESTATUS_RUNNING,
		eQMS_Running = QUEUESTATUS_RUNNING,
		STUDY_ENG_STATUS_RUNNING = QUEUESTATUS_RUNNING,
		QueueStatus_Running = QUEUESTATUS_RUNNING,
		QueueStatus_StartNextSampleRun = QUEUESTATUS_RUNNING,
		agtstudyStatusStopped = QUEUESTATUS_STOPPED,
		QUEUE_STOPPED = QUEUESTATUS_STOPPED,
		eQMS_Stopped = QUEUESTATUS_STOPPED,
		agtstudyStatusStopping = QUEUESTATUS_STOPPING,
		QUEUE_STOPPING = QUEUESTATUS_STOPPING,
		eQMS_Executing = QUEUESTATUS_STOPPING,
		agtstudyStatusStopPending = QUEUESTATUS_STOP_CURRENT_STUDY,
		QUEUE_PENDING_STOP = QUEUESTATUS_STOP_CURRENT_STUDY,
		eQMS_WaitingForEquilibration = QUEUESTATUS_STOP_CURRENT_STUDY,
		agtstudyStatusCompleted = QUEUESTATUS_ERROR_STOPPED,
		QUEUE_STARTDELAY = QUEUESTATUS_ERROR_STOPPED,
		eQMS_Aborted = QUEUESTATUS_ERROR_STOPPED
	}

	/// <summary>
	/// Stop types 1 to 3, passed to StopStudyQueue and StopStudyQueueEx.
	/// </summary>
	[Guid("F30ECC66-D15F-4401-8432-D8E7E6BD2604")]
	public enum EnumQueueStopType
	{
		QUEUESTOP_IMMEDIATE = 1,
		QUEUESTOP_CURRENT_SAMPLE = (QUEUESTOP_IMMEDIATE + 1),
		QUEUESTOP_CURRENT_STUDY = (QUEUESTOP_CURRENT_SAMPLE + 1),
		// Names part 088 uses for the same stop types.
		agtstudyStopImmediately = QUEUESTOP_IMMEDIATE,
		agtstudyStopAfterRun = QUEUESTOP_CURRENT_SAMPLE,
		agtstudyStopAfterStudy = QUEUESTOP_CURRENT_STUDY
	}

	/// <summary>
	/// Start types passed to ResubmitCompletedStudy; restart is 1 and resume is 2.
	/// </summary>
	[Guid("D2B2BEE6-02D1-466D-8B2E-F55367B5D1A1")]
	public enum EnumStudyStartType
	{
		STUDYSTART_RESTART = 1,
		STUDYSTART_RESUME = (STUDYSTART_RESTART + 1),
		// Names part 088 uses for the same start types.
		ENUM_NEW_START = STUDYSTART_RESTART,
		eStartTypeRestart = STUDYSTART_RESTART,
		ENUM_RESUME = STUDYSTART_RESUME,
		eStartTypeResume = STUDYSTART_RESUME
	}

	/// <summary>
	/// Dual interface: callers may go through the vtable or through IDispatch by DispId, so members
	/// must keep both their declared order and their DispIds.
	/// </summary>
	[ComImport, Guid("285184CE-E3A7-4BC0-A80A-3111AC2B3477"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
	public interface ITallalorStudyEng
	{
		[DispId(1)]
		void Initialize();

		[DispId(2)]
		void Shutdown();

		[DispId(3)]
		void GetProcessID([Out] out int lProcessID);

		[DispId(4)]
		void SetLauncherDetails([System.Runtime.InteropServices.In][MarshalAs(UnmanagedType.IUnknown)] object pUnknown);

		[DispId(5)]
		void SetWklsEngDetails([System.Runtime.InteropServices.In][MarshalAs(UnmanagedType.IUnknown)] object pUnknown);

		[DispId(6)]
		void SetStudyEngSettings([System.Runtime.InteropServices.In][MarshalAs(UnmanagedType.BStr)] string bstrStudyEngSettingsXML);

		[DispId(7)]
		void GetStudyEngSettings([Out][MarshalAs(UnmanagedType.BStr)] out string pbstrStudyEngSettingsXML);

		[DispId(8)]
		void AddStudy([System.Runtime.InteropServices.In][MarshalAs(UnmanagedType.BStr)] string bstrStudyFilePath);

		[DispId(9)]
		void DeleteStudy([System.Runtime.InteropServices.In][MarshalAs(UnmanagedType.BStr)] string lStudyID);

		[DispId(10)]
		void MoveStudyUp([System.Runtime.InteropServices.In][MarshalAs(UnmanagedType.BStr)] string lStudyID);

		[DispId(11)]
		void MoveStudyDown([System.Runtime.InteropServices.In][MarshalAs(UnmanagedType.BStr)] string lStudyID);

		/// <summary>
		/// Both arrays are passed in and out by reference, so the engine can hand back new arrays
		/// in place of the ones given.
		/// </summary>
		[DispId(12)]
		void GetStudyQueue([System.Runtime.InteropServices.In][Out] ref Array pStudyIDArray, [System.Runtime.InteropServices.In][Out] ref Array pbstrStudyFilePathArray);

		[DispId(13)]
		void GetCompletedStudies([System.Runtime.InteropServices.In][Out] ref Array pStudyIDArray, [System.Runtime.InteropServices.In][Out] ref Array pbstrStudyFilePathArray);

		[DispId(14)]
		void StartStudyQueue([System.Runtime.InteropServices.In] EnumQueueStartType EnumQueueStartType);

		[DispId(15)]
		void StopStudyQueue([System.Runtime.InteropServices.In] EnumQueueStopType EnumQueueStopType);

		[DispId(16)]
		EnumQueueStatus QueueStatus { [DispId(16)] get; }

		/// <summary>
		/// Getter and setter share DispId 17, forming a COM property get and put pair.
		/// </summary>
		[DispId(17)]
		bool Lock { [DispId(17)] get; [DispId(17)] set; }

		/// <summary>
		/// DispId 23 is skipped, so the numbers are not contiguous and must not be renumbered.
		/// </summary>
		[DispId(18)]
		void DeleteCompletedStudy([System.Runtime.InteropServices.In][MarshalAs(UnmanagedType.BStr)] string lStudyID);

		[DispId(19)]
		void ResubmitCompletedStudy([System.Runtime.InteropServices.In][MarshalAs(UnmanagedType.BStr)] string lStudyID, [System.Runtime.InteropServices.In] EnumStudyStartType EnumStudyStartType);

		[DispId(20)]
		bool CanBeStarted();

		[DispId(21)]
		bool CanBeStopped();

		[DispId(22)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetCurrentStudy();

		[DispId(24)]
		void GetPlatesInUse([System.Runtime.InteropServices.In][Out] ref Array pbstrPlatesInUse);

		[DispId(25)]
		void UpdateStudy([System.Runtime.InteropServices.In][MarshalAs(UnmanagedType.BStr)] string bstrStudyPath);

		[DispId(26)]
		bool IsStudyInPendingQueue([System.Runtime.InteropServices.In][MarshalAs(UnmanagedType.BStr)] string bstrStudyFilePath);

		/// <summary>
		/// Takes the same start types as StartStudyQueue, plus two objects passed as IUnknown.
		/// </summary>
		[DispId(27)]
		void StartStudyQueueEx([System.Runtime.InteropServices.In] EnumQueueStartType EnumQueueStartType, [System.Runtime.InteropServices.In][MarshalAs(UnmanagedType.IUnknown)] object pCompliance, [System.Runtime.InteropServices.In][MarshalAs(UnmanagedType.IUnknown)] object pSecurity);

		[DispId(28)]
		void StopStudyQueueEx([System.Runtime.InteropServices.In] EnumQueueStopType EnumQueueStopType, [System.Runtime.InteropServices.In][MarshalAs(UnmanagedType.IUnknown)] object pCompliance, [System.Runtime.InteropServices.In][MarshalAs(UnmanagedType.IUnknown)] object pSecurity);
	}

	/// <summary>
	/// ComSourceInterfaces ties the managed NotifyChanged event to ITallalorStudyEngEvents. The
	/// string is a list that ends in a double null.
	/// </summary>
	[ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None), Guid("6B2FD79F-6915-42E3-89FE-C4ABBDAC1970"), ComSourceInterfaces("TelriVio.ITallalorStudyEngEvents\0\0")]
	public class TallalorStudyEngClass : ITallalorStudyEng, TallalorStudyEng, ITallalorStudyEngEvents_Event, ITallalorStudyEngWorklistSink, ITallalorStudyEngStudyProcessorSink, AgtVoyCoreCOMDefinitionsLib.IAgtVoyEngine
	{
		/// <summary>
		/// ComImport with extern members: none of these has a managed body, and the runtime
		/// forwards each call to the COM object it creates for this class.
		/// </summary>
		[DispId(1)]
		public extern virtual void Initialize();
        
		[DispId(2)]
		public extern virtual void Shutdown();
        
		[DispId(3)]
		public extern virtual void GetProcessID([Out] out int lProcessID);
        
		[DispId(4)]
		public extern virtual void SetLauncherDetails([System.Runtime.InteropServices.In][MarshalAs(UnmanagedType.IUnknown)] object pUnknown);
        
		[DispId(5)]
		public extern virtual void SetWklsEngDetails([System.Runtime.InteropServices.In][MarshalAs(UnmanagedType.IUnknown)] object pUnknown);
        
		[DispId(6)]
		public extern virtual void SetStudyEngSettings([System.Runtime.InteropServices.In][MarshalAs(UnmanagedType.BStr)] string bstrStudyEngSettingsXML);
        
		[DispId(7)]
		public extern virtual void GetStudyEngSettings([MarshalAs(UnmanagedType.BStr)][Out] out string pbstrStudyEngSettingsXML);
        
		[DispId(8)]
		public extern virtual void AddStudy([System.Runtime.InteropServices.In][MarshalAs(UnmanagedType.BStr)] string bstrStudyFilePath);
        
		[DispId(9)]
		public extern virtual void DeleteStudy([System.Runtime.InteropServices.In][MarshalAs(UnmanagedType.BStr)] string lStudyID);
        
		[DispId(10)]
		public extern virtual void MoveStudyUp([System.Runtime.InteropServices.In][MarshalAs(UnmanagedType.BStr)] string lStudyID);
        
		[DispId(11)]
		public extern virtual void MoveStudyDown([System.Runtime.InteropServices.In][MarshalAs(UnmanagedType.BStr)] string lStudyID);
        
		[DispId(12)]
		public extern virtual void GetStudyQueue([System.Runtime.InteropServices.In][Out] ref Array pStudyIDArray, [System.Runtime.InteropServices.In][Out] ref Array pbstrStudyFilePathArray);
        
		[DispId(13)]
		public extern virtual void GetCompletedStudies([System.Runtime.InteropServices.In][Out] ref Array pStudyIDArray, [System.Runtime.InteropServices.In][Out] ref Array pbstrStudyFilePathArray);

		[DispId(14)]
		public extern virtual void StartStudyQueue([System.Runtime.InteropServices.In] EnumQueueStartType EnumQueueStartType);
        
		[DispId(15)]
		public extern virtual void StopStudyQueue([System.Runtime.InteropServices.In] EnumQueueStopType EnumQueueStopType);
        
		[DispId(16)]
		public extern virtual EnumQueueStatus QueueStatus { [DispId(16)] get; }

		[DispId(17)]
		public extern virtual bool Lock { [DispId(17)] get; [DispId(17)] set; }

		[DispId(18)]
		public extern virtual void DeleteCompletedStudy([System.Runtime.InteropServices.In][MarshalAs(UnmanagedType.BStr)] string lStudyID);
        
		[DispId(19)]
		public extern virtual void ResubmitCompletedStudy([System.Runtime.InteropServices.In][MarshalAs(UnmanagedType.BStr)] string lStudyID, [System.Runtime.InteropServices.In] EnumStudyStartType EnumStudyStartType);
        
		[DispId(20)]
		public extern virtual bool CanBeStarted();
        
		[DispId(21)]
		public extern virtual bool CanBeStopped();
        
		[return: MarshalAs(UnmanagedType.BStr)]
		[DispId(22)]
		public extern virtual string GetCurrentStudy();
        
		[DispId(24)]
		public extern virtual void GetPlatesInUse([System.Runtime.InteropServices.In][Out] ref Array pbstrPlatesInUse);
        
		[DispId(25)]
		public extern virtual void UpdateStudy([System.Runtime.InteropServices.In][MarshalAs(UnmanagedType.BStr)] string bstrStudyPath);
        
		[DispId(26)]
		public extern virtual bool IsStudyInPendingQueue([System.Runtime.InteropServices.In][MarshalAs(UnmanagedType.BStr)] string bstrStudyFilePath);
        
		[DispId(27)]
		public extern virtual void StartStudyQueueEx([System.Runtime.InteropServices.In] EnumQueueStartType EnumQueueStartType, [System.Runtime.InteropServices.In][MarshalAs(UnmanagedType.IUnknown)] object pCompliance, [System.Runtime.InteropServices.In][MarshalAs(UnmanagedType.IUnknown)] object pSecurity);
        
		[DispId(28)]
		public extern virtual void StopStudyQueueEx([System.Runtime.InteropServices.In] EnumQueueStopType EnumQueueStopType, [System.Runtime.InteropServices.In][MarshalAs(UnmanagedType.IUnknown)] object pCompliance, [System.Runtime.InteropServices.In][MarshalAs(UnmanagedType.IUnknown)] object pSecurity);
        
		/// <summary>
		/// MarshalAs(UnmanagedType.Struct) passes these object parameters as VARIANTs.
		/// </summary>
		public extern virtual void OnExecutionComplete([System.Runtime.InteropServices.In] EnumWklRunResultState enumRunState, [System.Runtime.InteropServices.In][MarshalAs(UnmanagedType.Struct)] object hrResultVal, [System.Runtime.InteropServices.In][MarshalAs(UnmanagedType.BStr)] string bstrErrorMsg);
        
		public extern virtual void OnJobRunStart([System.Runtime.InteropServices.In][MarshalAs(UnmanagedType.Struct)] object lWklBatchID, [System.Runtime.InteropServices.In] int lJobID, [System.Runtime.InteropServices.In] EnumJobType EnumJobType);
        
		public extern virtual void OnRunStart([System.Runtime.InteropServices.In][MarshalAs(UnmanagedType.Struct)] object lWklBatchID);
        
		public extern virtual void OnJobRunStartWithData([System.Runtime.InteropServices.In][MarshalAs(UnmanagedType.Struct)] object lWklBatchID, [System.Runtime.InteropServices.In][MarshalAs(UnmanagedType.Struct)] object varSWklCurrentJobData);
        
		/// <summary>
		/// Explicit, because the class also declares an event named NotifyChanged, and a method and
		/// an event cannot share a name in one class.
		/// </summary>
		extern void ITallalorStudyEngStudyProcessorSink.NotifyChanged([System.Runtime.InteropServices.In][MarshalAs(UnmanagedType.BStr)] string bstrStatusXML);

		/// <summary>
		/// Handlers receive the status XML string as their only argument.
		/// </summary>
		public extern virtual event ITallalorStudyEngEvents_NotifyChangedEventHandler NotifyChanged;

		/// <summary>
		/// Explicit implementations keep IAgtVoyEngine.Initialize and Shutdown apart from the
		/// public ITallalorStudyEng methods of the same name.
		/// </summary>
		extern void AgtVoyCoreCOMDefinitionsLib.IAgtVoyEngine.Initialize();

		/// <summary>
		/// Returns a bool and also hands back a message through the out parameter.
		/// </summary>
		public extern virtual bool IsReadyToShutdown([MarshalAs(UnmanagedType.BStr)] out string message);

		extern void AgtVoyCoreCOMDefinitionsLib.IAgtVoyEngine.Shutdown();

		/// <summary>
		/// Distinct from GetProcessID, though both return an int through an out parameter.
		/// </summary>
		public extern virtual void GetPId(out int processId);
	}
}
