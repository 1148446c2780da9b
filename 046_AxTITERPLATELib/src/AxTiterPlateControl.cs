/*
 * Hosts an ActiveX control in Windows Forms and exposes its COM interface as ordinary .NET
 * methods, properties and events. Every forwarding member first checks the field ocx and then
 * passes its arguments to the COM interface unchanged. The only conversions are between
 * System.Drawing colors and fonts and their OLE forms. AttachInterfaces fills ocx from GetOcx.
 * CreateSink builds an event multicaster and connects it to the control's
 * _ITiterPlateControlEvents connection point, and DetachSink breaks that link through the stored
 * cookie. Until ocx is set, each member throws InvalidActiveXStateException naming itself, so
 * hosting code must wait until the control is attached.
 */
namespace AxTITERPLATELib
{
	using System;
	using System.ComponentModel;
	using System.Runtime.InteropServices;
	
	/// <summary>
	/// ClsidAttribute names the COM class by the same id the constructor passes, here written with
	/// braces. DefaultEvent makes OnZoomLevelChanged the event the Windows Forms designer wires up
	/// by default. DesignTimeVisible(true) lets the control appear on design surfaces.
	/// </summary>
	[System.Windows.Forms.AxHost.ClsidAttribute("{c41cd952-c921-11d5-bd42-0090278fb3ce}"), DefaultEvent("OnZoomLevelChanged"), System.ComponentModel.DesignTimeVisible(true)]
	public class AxTiterPlateControl : TITERPLATEOcx.AxHost
	{
		/// <summary>
		/// Typed COM interface that every method and property below forwards to. It is null until
		/// AttachInterfaces assigns it. AttachInterfaces catches and discards every exception, so a
		/// failed GetOcx call or a failed cast leaves this field as it was, and the guards then
		/// throw instead of calling through.
		/// </summary>
		private TITERPLATELib.ITiterPlateControl ocx;
		/// <summary>
		/// Sink object that receives calls on _ITiterPlateControlEvents from the control.
		/// CreateSink constructs it with this instance, which gives it a path to the internal
		/// RaiseOn methods. Holding it in a field keeps it referenced by the control for as long as
		/// the connection exists.
		/// </summary>
		private AxTiterPlateControlEventMulticaster eventMulticaster;
		/// <summary>
		/// Handle for the connection between the control's event source and eventMulticaster;
		/// DetachSink calls Disconnect on it. It stays null if CreateSink never ran or threw before
		/// the assignment completed.
		/// </summary>
		private TITERPLATEOcx.AxHost.ConnectionPointCookie cookie;
			
		/// <summary>
		/// Each public event is fired only by its matching RaiseOn method near the end of the
		/// class, which passes on the sender and the event object it was given. With no
		/// subscribers, raising an event does nothing.
		/// </summary>
		public event _ITiterPlateControlEvents_OnZoomLevelChangedEventHandler OnZoomLevelChanged;
		public event _ITiterPlateControlEvents_OnSelectionChangedEventHandler OnSelectionChanged;
		public event _ITiterPlateControlEvents_OnShowPopupMenuEventHandler OnShowPopupMenu;
		/// <summary>
		/// Carries plain System.EventArgs, so subscribers learn only that a selection change
		/// happened and get no details. RaiseOnOnSelectionChangedVoid raises it independently of
		/// the typed OnSelectionChanged event.
		/// </summary>
		public event EventHandler OnSelectionChangedVoid;
		public event _ITiterPlateControlEvents_OnSelectionStartEventHandler OnSelectionStart;
		public event _ITiterPlateControlEvents_OnSelectionStopEventHandler OnSelectionStop;
		/// <summary>
		/// Untyped companion of OnSelectionStop. It is fired through RaiseOnOnSelectionStopVoid
		/// with System.EventArgs, so handlers that need the event data must subscribe to
		/// OnSelectionStop instead.
		/// </summary>
		public event EventHandler OnSelectionStopVoid;
		
		/// <summary>
		/// Hands the class id to the base constructor as a bare string without braces; it is the
		/// same id as in ClsidAttribute above. The body is empty, so ocx stays null here, and any
		/// member called before AttachInterfaces runs throws.
		/// </summary>
		public AxTiterPlateControl() : base("c41cd952-c921-11d5-bd42-0090278fb3ce")
		{
		}
		
		/// <summary>
		/// Passes both direction values to the control exactly as given. The wrapper checks neither
		/// value, so any range rule is enforced by the control, if at all.
		/// </summary>
		public virtual void setSelectionXYDirection(int lXDirection, int lYDirection)
		{
			// This guard appears in every forwarding member. It throws before ocx is dereferenced,
			// so a call made too early fails with InvalidActiveXStateException rather than
			// NullReferenceException. The exception names the wrapper member and uses MethodInvoke
			// here, or PropertyGet or PropertySet in the properties, which tells the caller which
			// access came before attachment.
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("setSelectionXYDirection", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.setSelectionXYDirection(lXDirection, lYDirection);
		}
		/// <summary>
		/// The result comes back through pVal: the control writes the display string for vid into
		/// the caller's variable. getVIDfromDisplayString below performs the reverse lookup.
		/// </summary>
		public virtual void getDisplayStringForVID(int vid, ref string pVal)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("getDisplayStringForVID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.getDisplayStringForVID(vid, ref pVal);
		}
		/// <summary>
		/// Reverse of getDisplayStringForVID: the control writes the vid it finds for displayString
		/// into pVal. The control decides what pVal receives when nothing matches, because the
		/// wrapper adds no check or default of its own.
		/// </summary>
		public virtual void getVIDfromDisplayString(string displayString, ref int pVal)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("getVIDfromDisplayString", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.getVIDfromDisplayString(displayString, ref pVal);
		}
		/// <summary>
		/// Takes no arguments. Any events the control fires in response reach subscribers only if
		/// CreateSink managed to connect the multicaster.
		/// </summary>
		public virtual void clearSelection()
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("clearSelection", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.clearSelection();
		}
		/// <summary>
		/// Identifies the target by index, whereas most per-well calls in this class take a vid.
		/// The stored value is read back with getTagValueOfWell using the same index.
		/// </summary>
		public virtual void setTagValueOfWell(int index, int pVal)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("setTagValueOfWell", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.setTagValueOfWell(index, pVal);
		}
		/// <summary>
		/// Counterpart of setTagValueOfWell. The tag for index is written into pVal, so pass a
		/// variable rather than a constant.
		/// </summary>
		public virtual void getTagValueOfWell(int index, ref int pVal)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("getTagValueOfWell", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.getTagValueOfWell(index, ref pVal);
		}
		/// <summary>
		/// The selection comes back as an object, which interop marshals as a COM VARIANT. The
		/// control decides its concrete shape, so callers inspect or cast the value after the call
		/// returns.
		/// </summary>
		public virtual void getSelectionByStrings(ref object sTRING)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("getSelectionByStrings", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.getSelectionByStrings(ref sTRING);
		}
		/// <summary>
		/// Sets a single size value through a method call. This is separate from the LabelFont
		/// property further down, which exchanges a whole System.Drawing.Font.
		/// </summary>
		public virtual void setLabelFontSize(int newVal)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("setLabelFontSize", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.setLabelFontSize(newVal);
		}
		/// <summary>
		/// Reads the control's current percentage into the ref argument. Paired with
		/// setWellPercentArea, which writes it.
		/// </summary>
		public virtual void getWellPercentArea(ref int percentage)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("getWellPercentArea", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.getWellPercentArea(ref percentage);
		}
		/// <summary>
		/// The value reaches the control unchanged. The wrapper clamps nothing, so an argument of
		/// 150 arrives as 150 and any limit is applied by the control.
		/// </summary>
		public virtual void setWellPercentArea(int percentage)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("setWellPercentArea", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.setWellPercentArea(percentage);
		}
		/// <summary>
		/// Maps one uid to one vid, written into vid. getUID below goes the other way but returns
		/// an object rather than a single int.
		/// </summary>
		public virtual void getVID(int uid, ref int vid)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("getVID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.getVID(uid, ref vid);
		}
		/// <summary>
		/// Takes a vid and fills uids with an object, so the result can hold whatever collection
		/// the control chooses to return. It mirrors getVID, which yields a single int.
		/// </summary>
		public virtual void getUID(int vid, ref object uids)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("getUID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.getUID(vid, ref uids);
		}
		/// <summary>
		/// Scoped to one vid, unlike getSelection, which takes no well argument. The result lands
		/// in uids as an object.
		/// </summary>
		public virtual void getSelectedResultInfosOfWell(int vid, ref object uids)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("getSelectedResultInfosOfWell", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.getSelectedResultInfosOfWell(vid, ref uids);
		}
		/// <summary>
		/// Reports the selection with no filter argument. getSelectionByVID and
		/// getSelectionByStrings return the selection in other forms through their own ref objects.
		/// </summary>
		public virtual void getSelection(ref object uids)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("getSelection", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.getSelection(ref uids);
		}
		/// <summary>
		/// Per-vid read of a blink flag into pVal. This is separate from the BlinkFlag property
		/// below, which takes no vid.
		/// </summary>
		public virtual void getBlinkFlagOfWell(int vid, ref int pVal)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("getBlinkFlagOfWell", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.getBlinkFlagOfWell(vid, ref pVal);
		}
		/// <summary>
		/// Writes newVal for one vid. Flags are plain ints here, and the wrapper does not restrict
		/// them to any set of values.
		/// </summary>
		public virtual void setBlinkFlagOfWell(int vid, int newVal)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("setBlinkFlagOfWell", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.setBlinkFlagOfWell(vid, newVal);
		}
		/// <summary>
		/// Reads a per-vid select flag as an int through pVal. setSelectFlagOfWell writes the same
		/// flag.
		/// </summary>
		public virtual void getSelectFlagOfWell(int vid, ref int pVal)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("getSelectFlagOfWell", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.getSelectFlagOfWell(vid, ref pVal);
		}
		/// <summary>
		/// Passes vid and newVal straight to the control with no normalisation. A caller using 1
		/// and 0 as flags gets exactly those values sent.
		/// </summary>
		public virtual void setSelectFlagOfWell(int vid, int newVal)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("setSelectFlagOfWell", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.setSelectFlagOfWell(vid, newVal);
		}
		/// <summary>
		/// Fills wellInfo with the control's data for vid as an object. setWellInfo further down
		/// accepts an object in the opposite direction.
		/// </summary>
		public virtual void getWellInfo(int vid, ref object wellInfo)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("getWellInfo", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.getWellInfo(vid, ref wellInfo);
		}
		/// <summary>
		/// The count for vid arrives through pVal. It can be used to judge the size of what
		/// getResultInfos returns for the same vid.
		/// </summary>
		public virtual void getResultInfoCount(int vid, ref int pVal)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("getResultInfoCount", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.getResultInfoCount(vid, ref pVal);
		}
		/// <summary>
		/// Returns the data for one vid through resultInfoData as an object, whose layout the
		/// control defines.
		/// </summary>
		public virtual void getResultInfos(int vid, ref object resultInfoData)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("getResultInfos", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.getResultInfos(vid, ref resultInfoData);
		}
		/// <summary>
		/// Selection reported in vid form. The parameter name is used as it stands in the
		/// interface.
		/// </summary>
		public virtual void getSelectionByVID(ref object vIDS)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("getSelectionByVID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.getSelectionByVID(ref vIDS);
		}
		/// <summary>
		/// Method call on the control, separate from the Navigator property further down, which
		/// reads and writes an int.
		/// </summary>
		public virtual void showNavigator()
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("showNavigator", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.showNavigator();
		}
		/// <summary>
		/// Sends an int flag to the control. The wrapper keeps no copy of it, so there is no way to
		/// read the value back from this class.
		/// </summary>
		public virtual void setRedrawFlag(int newVal)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("setRedrawFlag", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.setRedrawFlag(newVal);
		}
		/// <summary>
		/// Int flag passed straight through. Like setRedrawFlag, it has no matching getter in this
		/// wrapper.
		/// </summary>
		public virtual void setReadOnlyMode(int newVal)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("setReadOnlyMode", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.setReadOnlyMode(newVal);
		}
		/// <summary>
		/// The parameter is object, so a single value or a collection packed into a VARIANT both
		/// compile. The control decides at run time which one it accepts.
		/// </summary>
		public virtual void setCheckOfResultInfos(object uid)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("setCheckOfResultInfos", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.setCheckOfResultInfos(uid);
		}
		/// <summary>
		/// Object counterpart of setCheckOfResultInfos. The argument reaches the control as a
		/// VARIANT without any inspection here.
		/// </summary>
		public virtual void clearCheckOfResultInfos(object uids)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("clearCheckOfResultInfos", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.clearCheckOfResultInfos(uids);
		}
		/// <summary>
		/// Marks one vid through the control. clearCheckedOfWell undoes it for the same vid.
		/// </summary>
		public virtual void setCheckedOfWell(int vid)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("setCheckedOfWell", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.setCheckedOfWell(vid);
		}
		/// <summary>
		/// Takes a single vid as an int, unlike the object-typed check calls above.
		/// </summary>
		public virtual void clearCheckedOfWell(int vid)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("clearCheckedOfWell", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.clearCheckedOfWell(vid);
		}
		/// <summary>
		/// Fills uids with the checked entries as an object. checkAll and unCheckAll below change
		/// the same kind of state in bulk.
		/// </summary>
		public virtual void getChecked(ref object uids)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("getChecked", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.getChecked(ref uids);
		}
		/// <summary>
		/// Bulk operation with no arguments.
		/// </summary>
		public virtual void checkAll()
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("checkAll", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.checkAll();
		}
		/// <summary>
		/// No-argument counterpart of checkAll.
		/// </summary>
		public virtual void unCheckAll()
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("unCheckAll", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.unCheckAll();
		}
		/// <summary>
		/// Forwards without arguments. This wrapper holds no settings of its own, so every state it
		/// exposes stays inside the control.
		/// </summary>
		public virtual void resetSettings()
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("resetSettings", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.resetSettings();
		}
		/// <summary>
		/// Clears with no key. The calls that follow narrow the scope to one vid, one uid, several
		/// of either, or a vid and uid together.
		/// </summary>
		public virtual void clearAllResultInfos()
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("clearAllResultInfos", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.clearAllResultInfos();
		}
		/// <summary>
		/// Scope is the single vid given.
		/// </summary>
		public virtual void clearResultInfo(int vid)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("clearResultInfo", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.clearResultInfo(vid);
		}
		/// <summary>
		/// Same operation keyed by uid instead of vid.
		/// </summary>
		public virtual void clearResultInfoForUID(int uid)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("clearResultInfoForUID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.clearResultInfoForUID(uid);
		}
		/// <summary>
		/// Takes an object despite the singular parameter name, so several vids can be passed in
		/// one VARIANT if the control accepts that.
		/// </summary>
		public virtual void clearResultInfos(object vid)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("clearResultInfos", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.clearResultInfos(vid);
		}
		/// <summary>
		/// Object form of clearResultInfoForUID, for passing more than one uid in a single call.
		/// </summary>
		public virtual void clearResultInfoForUIDs(object uid)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("clearResultInfoForUIDs", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.clearResultInfoForUIDs(uid);
		}
		/// <summary>
		/// Needs both keys, so only entries that belong to that vid and carry that uid are
		/// affected, as far as the control honours the pair.
		/// </summary>
		public virtual void clearResultInfoOfWellWithUID(int vid, int uid)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("clearResultInfoOfWellWithUID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.clearResultInfoOfWellWithUID(vid, uid);
		}
		/// <summary>
		/// Combines one vid with an object of uids. It is the multi-uid form of
		/// clearResultInfoOfWellWithUID.
		/// </summary>
		public virtual void clearResultInfoOfWellForUIDs(int vid, object uid)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("clearResultInfoOfWellForUIDs", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.clearResultInfoOfWellForUIDs(vid, uid);
		}
		/// <summary>
		/// No-argument bulk clear for well data, in contrast to the result-info clears above.
		/// </summary>
		public virtual void clearAllWellInfos()
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("clearAllWellInfos", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.clearAllWellInfos();
		}
		/// <summary>
		/// Clears the data for one vid; setWellInfo can repopulate it.
		/// </summary>
		public virtual void clearWellInfo(int vid)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("clearWellInfo", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.clearWellInfo(vid);
		}
		/// <summary>
		/// Object form of clearWellInfo, for several vids at once.
		/// </summary>
		public virtual void clearWellInfos(object vIDS)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("clearWellInfos", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.clearWellInfos(vIDS);
		}
		/// <summary>
		/// Removes one vid from the selection. Selection-change events follow only if the control
		/// raises them and the sink is connected.
		/// </summary>
		public virtual void clearSelectionOfWell(int vid)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("clearSelectionOfWell", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.clearSelectionOfWell(vid);
		}
		/// <summary>
		/// Same operation keyed by uid.
		/// </summary>
		public virtual void clearSelectionOfResultInfo(int uid)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("clearSelectionOfResultInfo", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.clearSelectionOfResultInfo(uid);
		}
		/// <summary>
		/// Object-typed batch form of clearSelectionOfWell.
		/// </summary>
		public virtual void clearSelectionOfWells(object vIDS)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("clearSelectionOfWells", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.clearSelectionOfWells(vIDS);
		}
		/// <summary>
		/// Batch form keyed by uids, passed as one VARIANT.
		/// </summary>
		public virtual void clearSelectionForResultInfos(object uids)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("clearSelectionForResultInfos", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.clearSelectionForResultInfos(uids);
		}
		/// <summary>
		/// Narrows the uid batch to a single vid.
		/// </summary>
		public virtual void clearSelectionOfWellForResultInfos(int vid, object uids)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("clearSelectionOfWellForResultInfos", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.clearSelectionOfWellForResultInfos(vid, uids);
		}
		/// <summary>
		/// No-argument selection of everything. clearSelection is its opposite.
		/// </summary>
		public virtual void selectAll()
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("selectAll", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.selectAll();
		}
		/// <summary>
		/// Adds one vid to the selection. The set and clear calls from here down mirror the
		/// clearSelection family above, with the same keys.
		/// </summary>
		public virtual void setSelectionOfWell(int vid)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("setSelectionOfWell", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.setSelectionOfWell(vid);
		}
		/// <summary>
		/// Selection keyed by uid rather than vid.
		/// </summary>
		public virtual void setSelectionOfResultInfo(int uid)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("setSelectionOfResultInfo", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.setSelectionOfResultInfo(uid);
		}
		/// <summary>
		/// Object batch of vids; the singular parameter name still carries a VARIANT.
		/// </summary>
		public virtual void setSelectionOfWells(object vid)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("setSelectionOfWells", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.setSelectionOfWells(vid);
		}
		/// <summary>
		/// Object batch of uids.
		/// </summary>
		public virtual void setSelectionOfResultInfos(object uid)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("setSelectionOfResultInfos", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.setSelectionOfResultInfos(uid);
		}
		/// <summary>
		/// Pairs one vid with an object of uids, matching clearSelectionOfWellForResultInfos.
		/// </summary>
		public virtual void setSelectionOfWellForResultInfos(int vid, object uid)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("setSelectionOfWellForResultInfos", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.setSelectionOfWellForResultInfos(vid, uid);
		}
		/// <summary>
		/// Adds data for vid. resultInfos is an object whose layout the control defines;
		/// getResultInfos and getResultInfoCount read it back.
		/// </summary>
		public virtual void addResultInfo(int vid, object resultInfos)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("addResultInfo", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.addResultInfo(vid, resultInfos);
		}
		/// <summary>
		/// Writes the object for vid. getWellInfo reads it, and clearWellInfo removes it.
		/// </summary>
		public virtual void setWellInfo(int vid, object wellInfo)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("setWellInfo", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.setWellInfo(vid, wellInfo);
		}
		/// <summary>
		/// The label text for vid is written into pVal.
		/// </summary>
		public virtual void getWellShortLabel(int vid, ref string pVal)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("getWellShortLabel", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.getWellShortLabel(vid, ref pVal);
		}
		/// <summary>
		/// Sends newVal as given; the wrapper checks neither length nor null.
		/// </summary>
		public virtual void setWellShortLabel(int vid, string newVal)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("setWellShortLabel", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.setWellShortLabel(vid, newVal);
		}
		/// <summary>
		/// color is a raw int, not System.Drawing.Color. Unlike the Color-typed properties below,
		/// no OLE color conversion happens here.
		/// </summary>
		public virtual void getSurfaceColorOfWell(int vid, ref int color)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("getSurfaceColorOfWell", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.getSurfaceColorOfWell(vid, ref color);
		}
		/// <summary>
		/// Passes the int color straight through, so callers supply the control's own int encoding
		/// rather than a System.Drawing.Color.
		/// </summary>
		public virtual void setSurfaceColorOfWell(int vid, int color)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("setSurfaceColorOfWell", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.setSurfaceColorOfWell(vid, color);
		}
		/// <summary>
		/// Per-uid color read into color as an int, without conversion.
		/// </summary>
		public virtual void getResultInfoColor(int uid, ref int color)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("getResultInfoColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.getResultInfoColor(uid, ref color);
		}
		/// <summary>
		/// Writes an int color for one uid. The wrapper leaves its encoding untouched.
		/// </summary>
		public virtual void setResultInfoColor(int uid, int color)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("setResultInfoColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.setResultInfoColor(uid, color);
		}
		/// <summary>
		/// Two results come back, both through ref parameters: the quadrant and the zoom level.
		/// </summary>
		public virtual void getZoomQuadrant(ref int quadrant, ref int zoomLevel)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("getZoomQuadrant", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.getZoomQuadrant(ref quadrant, ref zoomLevel);
		}
		/// <summary>
		/// Sets both values in one call. Zoom changes made by the control are reported through
		/// OnZoomLevelChanged if the sink is connected.
		/// </summary>
		public virtual void setZoomQuadrant(int quadrant, int zoomLevel)
		{
			if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("setZoomQuadrant", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.setZoomQuadrant(quadrant, zoomLevel);
		}
		/// <summary>
		/// DispId gives the COM dispatch id of the property. Hidden stops the Windows Forms
		/// designer from writing it into generated code, so these values must be set at run time
		/// after attachment. The type is Int16, so an int variable holding 40000 needs a cast, and
		/// an unchecked cast yields -25536.
		/// </summary>
		[DispId(57), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int16 PlateSize
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PlateSize", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.PlateSize;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PlateSize", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.PlateSize = value;
			}
		}
		/// <summary>
		/// Int16 value passed through in both directions. Its getter and setter throw with
		/// PropertyGet and PropertySet respectively.
		/// </summary>
		[DispId(58), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int16 MasterPolicy
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MasterPolicy", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.MasterPolicy;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MasterPolicy", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.MasterPolicy = value;
			}
		}
		/// <summary>
		/// Same pass-through pattern; the wrapper keeps no cached copy, so each get asks the
		/// control.
		/// </summary>
		[DispId(59), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int16 SelectionPolicy
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SelectionPolicy", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.SelectionPolicy;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SelectionPolicy", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.SelectionPolicy = value;
			}
		}
		/// <summary>
		/// ComAliasName records that the COM side uses a System.UInt32 color. The getter turns that
		/// value into a System.Drawing.Color with GetColorFromOleColor, and the setter converts
		/// back with GetOleColorFromColor, so callers deal only in Color.
		/// </summary>
		[DispId(60), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ComAliasName("System.UInt32")]
		public virtual System.Drawing.Color ControlBackColor
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ControlBackColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				// Conversion happens on every read. The Color returned is built from the control's
				// current value, not taken from a cache.
				return TITERPLATEOcx.AxHost.GetColorFromOleColor(ocx.ControlBackColor);
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ControlBackColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				// value is converted before it is assigned, so the control never receives a
				// System.Drawing.Color directly.
				ocx.ControlBackColor = TITERPLATEOcx.AxHost.GetOleColorFromColor(value);
			}
		}
		/// <summary>
		/// Same color conversion pair as ControlBackColor.
		/// </summary>
		[DispId(61), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ComAliasName("System.UInt32")]
		public virtual System.Drawing.Color TooltipBackColor
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TooltipBackColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return TITERPLATEOcx.AxHost.GetColorFromOleColor(ocx.TooltipBackColor);
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TooltipBackColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.TooltipBackColor = TITERPLATEOcx.AxHost.GetOleColorFromColor(value);
			}
		}
		/// <summary>
		/// Converted both ways like the other color properties.
		/// </summary>
		[DispId(62), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ComAliasName("System.UInt32")]
		public virtual System.Drawing.Color TooltipTextColor
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TooltipTextColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return TITERPLATEOcx.AxHost.GetColorFromOleColor(ocx.TooltipTextColor);
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TooltipTextColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.TooltipTextColor = TITERPLATEOcx.AxHost.GetOleColorFromColor(value);
			}
		}
		/// <summary>
		/// Color exchanged through the OLE conversion helpers.
		/// </summary>
		[DispId(63), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ComAliasName("System.UInt32")]
		public virtual System.Drawing.Color FocusColor
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("FocusColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return TITERPLATEOcx.AxHost.GetColorFromOleColor(ocx.FocusColor);
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("FocusColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.FocusColor = TITERPLATEOcx.AxHost.GetOleColorFromColor(value);
			}
		}
		/// <summary>
		/// Converted color property. Compare the int-typed per-well color methods above, which skip
		/// conversion.
		/// </summary>
		[DispId(64), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ComAliasName("System.UInt32")]
		public virtual System.Drawing.Color SelectionColor
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SelectionColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return TITERPLATEOcx.AxHost.GetColorFromOleColor(ocx.SelectionColor);
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SelectionColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.SelectionColor = TITERPLATEOcx.AxHost.GetOleColorFromColor(value);
			}
		}
		/// <summary>
		/// Same conversion pattern.
		/// </summary>
		[DispId(65), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ComAliasName("System.UInt32")]
		public virtual System.Drawing.Color LineColor
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LineColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return TITERPLATEOcx.AxHost.GetColorFromOleColor(ocx.LineColor);
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LineColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.LineColor = TITERPLATEOcx.AxHost.GetOleColorFromColor(value);
			}
		}
		/// <summary>
		/// Color conversion pattern; setSurfaceColorOfWell sets a per-well int color separately.
		/// </summary>
		[DispId(66), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ComAliasName("System.UInt32")]
		public virtual System.Drawing.Color DefaultSurfaceColor
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DefaultSurfaceColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return TITERPLATEOcx.AxHost.GetColorFromOleColor(ocx.DefaultSurfaceColor);
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DefaultSurfaceColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.DefaultSurfaceColor = TITERPLATEOcx.AxHost.GetOleColorFromColor(value);
			}
		}
		/// <summary>
		/// Converted like the other Color properties.
		/// </summary>
		[DispId(67), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ComAliasName("System.UInt32")]
		public virtual System.Drawing.Color DefaultWellColor
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DefaultWellColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return TITERPLATEOcx.AxHost.GetColorFromOleColor(ocx.DefaultWellColor);
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DefaultWellColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.DefaultWellColor = TITERPLATEOcx.AxHost.GetOleColorFromColor(value);
			}
		}
		/// <summary>
		/// Converted like the other Color properties.
		/// </summary>
		[DispId(68), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ComAliasName("System.UInt32")]
		public virtual System.Drawing.Color DefaultFrameColor
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DefaultFrameColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return TITERPLATEOcx.AxHost.GetColorFromOleColor(ocx.DefaultFrameColor);
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DefaultFrameColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.DefaultFrameColor = TITERPLATEOcx.AxHost.GetOleColorFromColor(value);
			}
		}
		/// <summary>
		/// Same pair of conversions on get and set.
		/// </summary>
		[DispId(69), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ComAliasName("System.UInt32")]
		public virtual System.Drawing.Color PlateColor
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PlateColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return TITERPLATEOcx.AxHost.GetColorFromOleColor(ocx.PlateColor);
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PlateColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.PlateColor = TITERPLATEOcx.AxHost.GetOleColorFromColor(value);
			}
		}
		/// <summary>
		/// Color for labels, converted both ways.
		/// </summary>
		[DispId(70), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ComAliasName("System.UInt32")]
		public virtual System.Drawing.Color LabelColor
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LabelColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return TITERPLATEOcx.AxHost.GetColorFromOleColor(ocx.LabelColor);
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LabelColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.LabelColor = TITERPLATEOcx.AxHost.GetOleColorFromColor(value);
			}
		}
		/// <summary>
		/// Same conversion.
		/// </summary>
		[DispId(71), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ComAliasName("System.UInt32")]
		public virtual System.Drawing.Color WellFrameColor
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("WellFrameColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return TITERPLATEOcx.AxHost.GetColorFromOleColor(ocx.WellFrameColor);
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("WellFrameColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.WellFrameColor = TITERPLATEOcx.AxHost.GetOleColorFromColor(value);
			}
		}
		/// <summary>
		/// Converted like the other Color properties.
		/// </summary>
		[DispId(72), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ComAliasName("System.UInt32")]
		public virtual System.Drawing.Color MasterColor
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MasterColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return TITERPLATEOcx.AxHost.GetColorFromOleColor(ocx.MasterColor);
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MasterColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.MasterColor = TITERPLATEOcx.AxHost.GetOleColorFromColor(value);
			}
		}
		/// <summary>
		/// Int32 value passed through unchanged; the wrapper does not restrict it to 0 and 1.
		/// </summary>
		[DispId(73), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int32 ToolTip
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ToolTip", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.ToolTip;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ToolTip", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ToolTip = value;
			}
		}
		/// <summary>
		/// Int32 pass-through. SampleInfoFont further down is a separate font property.
		/// </summary>
		[DispId(74), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int32 SampleInfo
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SampleInfo", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.SampleInfo;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SampleInfo", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.SampleInfo = value;
			}
		}
		/// <summary>
		/// Int16 pass-through; values outside the short range need a cast before assignment.
		/// </summary>
		[DispId(75), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int16 WellShape
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("WellShape", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.WellShape;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("WellShape", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.WellShape = value;
			}
		}
		/// <summary>
		/// Int16 pass-through. The wrapper does not relate it to MinHeight.
		/// </summary>
		[DispId(76), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int16 MinWidth
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MinWidth", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.MinWidth;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MinWidth", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.MinWidth = value;
			}
		}
		/// <summary>
		/// Int16 pass-through, checked by neither getter nor setter.
		/// </summary>
		[DispId(77), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int16 MinHeight
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MinHeight", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.MinHeight;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MinHeight", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.MinHeight = value;
			}
		}
		/// <summary>
		/// Control-wide int, separate from the per-vid getBlinkFlagOfWell and setBlinkFlagOfWell.
		/// </summary>
		[DispId(78), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int32 BlinkFlag
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BlinkFlag", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.BlinkFlag;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BlinkFlag", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.BlinkFlag = value;
			}
		}
		/// <summary>
		/// Int property, distinct from the showNavigator method.
		/// </summary>
		[DispId(79), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int32 Navigator
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Navigator", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.Navigator;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Navigator", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.Navigator = value;
			}
		}
		/// <summary>
		/// The WellTooltip properties from here on are plain ints sent to the control without
		/// interpretation.
		/// </summary>
		[DispId(80), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int32 WellTooltipCoordinates
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("WellTooltipCoordinates", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.WellTooltipCoordinates;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("WellTooltipCoordinates", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.WellTooltipCoordinates = value;
			}
		}
		/// <summary>
		/// Int pass-through.
		/// </summary>
		[DispId(81), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int32 WellTooltipLongLabel
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("WellTooltipLongLabel", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.WellTooltipLongLabel;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("WellTooltipLongLabel", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.WellTooltipLongLabel = value;
			}
		}
		/// <summary>
		/// Int pass-through.
		/// </summary>
		[DispId(82), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int32 WellTooltipResultColorLabel
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("WellTooltipResultColorLabel", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.WellTooltipResultColorLabel;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("WellTooltipResultColorLabel", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.WellTooltipResultColorLabel = value;
			}
		}
		/// <summary>
		/// An int despite the color-like name: it has no ComAliasName and no conversion, unlike the
		/// Color properties.
		/// </summary>
		[DispId(83), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int32 WellTooltipResultColor
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("WellTooltipResultColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.WellTooltipResultColor;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("WellTooltipResultColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.WellTooltipResultColor = value;
			}
		}
		/// <summary>
		/// Int pass-through.
		/// </summary>
		[DispId(84), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int32 WellTooltipComment
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("WellTooltipComment", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.WellTooltipComment;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("WellTooltipComment", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.WellTooltipComment = value;
			}
		}
		/// <summary>
		/// Int pass-through.
		/// </summary>
		[DispId(85), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int32 WellToolTipSelection
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("WellToolTipSelection", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.WellToolTipSelection;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("WellToolTipSelection", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.WellToolTipSelection = value;
			}
		}
		/// <summary>
		/// The SurfaceTooltip properties are likewise plain ints.
		/// </summary>
		[DispId(86), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int32 SurfaceTooltipCoordinates
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SurfaceTooltipCoordinates", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.SurfaceTooltipCoordinates;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SurfaceTooltipCoordinates", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.SurfaceTooltipCoordinates = value;
			}
		}
		/// <summary>
		/// Int value, not a converted Color.
		/// </summary>
		[DispId(87), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int32 SurfaceTooltipColor
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SurfaceTooltipColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.SurfaceTooltipColor;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SurfaceTooltipColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.SurfaceTooltipColor = value;
			}
		}
		/// <summary>
		/// Int pass-through.
		/// </summary>
		[DispId(88), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int32 SurfaceTooltipColorLabel
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SurfaceTooltipColorLabel", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.SurfaceTooltipColorLabel;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SurfaceTooltipColorLabel", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.SurfaceTooltipColorLabel = value;
			}
		}
		/// <summary>
		/// Int16; assign a short.
		/// </summary>
		[DispId(89), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int16 MasterWell
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MasterWell", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.MasterWell;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MasterWell", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.MasterWell = value;
			}
		}
		/// <summary>
		/// Int16 pass-through.
		/// </summary>
		[DispId(90), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int16 FocusWell
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("FocusWell", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.FocusWell;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("FocusWell", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.FocusWell = value;
			}
		}
		/// <summary>
		/// Int pass-through; no relationship with the ToolTip property is enforced here.
		/// </summary>
		[DispId(91), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int32 SurfaceTooltip
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SurfaceTooltip", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.SurfaceTooltip;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SurfaceTooltip", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.SurfaceTooltip = value;
			}
		}
		/// <summary>
		/// Int pass-through.
		/// </summary>
		[DispId(92), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int32 WellTooltip
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("WellTooltip", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.WellTooltip;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("WellTooltip", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.WellTooltip = value;
			}
		}
		/// <summary>
		/// Int pass-through.
		/// </summary>
		[DispId(93), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int32 WellColorVisibility
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("WellColorVisibility", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.WellColorVisibility;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("WellColorVisibility", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.WellColorVisibility = value;
			}
		}
		/// <summary>
		/// Int pass-through.
		/// </summary>
		[DispId(94), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int32 SurfaceColorVisibility
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SurfaceColorVisibility", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.SurfaceColorVisibility;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SurfaceColorVisibility", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.SurfaceColorVisibility = value;
			}
		}
		/// <summary>
		/// Int16 pass-through.
		/// </summary>
		[DispId(95), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int16 LabelingScheme
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LabelingScheme", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.LabelingScheme;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LabelingScheme", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.LabelingScheme = value;
			}
		}
		/// <summary>
		/// Int16 pass-through.
		/// </summary>
		[DispId(96), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int16 CutOutEdge
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CutOutEdge", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.CutOutEdge;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CutOutEdge", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.CutOutEdge = value;
			}
		}
		/// <summary>
		/// Int16 pass-through, unchecked by the wrapper.
		/// </summary>
		[DispId(97), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int16 Orientation
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Orientation", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.Orientation;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Orientation", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.Orientation = value;
			}
		}
		/// <summary>
		/// Int pass-through.
		/// </summary>
		[DispId(98), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int32 WellTooltipChecked
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("WellTooltipChecked", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.WellTooltipChecked;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("WellTooltipChecked", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.WellTooltipChecked = value;
			}
		}
		/// <summary>
		/// Exposed as CtlContextMenu while the COM property is ContextMenu. The exceptions report
		/// the wrapper name, so error messages show CtlContextMenu.
		/// </summary>
		[DispId(99), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int32 CtlContextMenu
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CtlContextMenu", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.ContextMenu;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CtlContextMenu", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ContextMenu = value;
			}
		}
		/// <summary>
		/// Color converted through the same OLE helpers as the other Color properties.
		/// </summary>
		[DispId(100), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ComAliasName("System.UInt32")]
		public virtual System.Drawing.Color TooltipSelectionHighlightColor
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TooltipSelectionHighlightColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return TITERPLATEOcx.AxHost.GetColorFromOleColor(ocx.TooltipSelectionHighlightColor);
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TooltipSelectionHighlightColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.TooltipSelectionHighlightColor = TITERPLATEOcx.AxHost.GetOleColorFromColor(value);
			}
		}
		/// <summary>
		/// Converted Color.
		/// </summary>
		[DispId(101), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ComAliasName("System.UInt32")]
		public virtual System.Drawing.Color BlinkColor
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BlinkColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return TITERPLATEOcx.AxHost.GetColorFromOleColor(ocx.BlinkColor);
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BlinkColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.BlinkColor = TITERPLATEOcx.AxHost.GetOleColorFromColor(value);
			}
		}
		/// <summary>
		/// ComAliasName marks the COM type as stdole.IFontDisp. The getter casts GetFontFromIFont's
		/// result to System.Drawing.Font and the setter casts GetIFontFromFont's result to
		/// IFontDisp; either cast throws InvalidCastException if the helper returns another type.
		/// </summary>
		[DispId(102), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ComAliasName("stdole.IFontDisp")]
		public virtual System.Drawing.Font LabelFont
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LabelFont", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				// The font object is created from the control's current IFontDisp on every read.
				return (System.Drawing.Font)TITERPLATEOcx.AxHost.GetFontFromIFont(ocx.LabelFont);
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LabelFont", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				// The conversion runs before assignment, so the control only ever receives an
				// IFontDisp.
				ocx.LabelFont = (stdole.IFontDisp)TITERPLATEOcx.AxHost.GetIFontFromFont(value);
			}
		}
		/// <summary>
		/// Same font conversion pair as LabelFont.
		/// </summary>
		[DispId(103), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ComAliasName("stdole.IFontDisp")]
		public virtual System.Drawing.Font SampleInfoFont
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SampleInfoFont", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return (System.Drawing.Font)TITERPLATEOcx.AxHost.GetFontFromIFont(ocx.SampleInfoFont);
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SampleInfoFont", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.SampleInfoFont = (stdole.IFontDisp)TITERPLATEOcx.AxHost.GetIFontFromFont(value);
			}
		}
		/// <summary>
		/// Same font conversion pair as LabelFont.
		/// </summary>
		[DispId(104), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ComAliasName("stdole.IFontDisp")]
		public virtual System.Drawing.Font ToolTipFont
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ToolTipFont", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return (System.Drawing.Font)TITERPLATEOcx.AxHost.GetFontFromIFont(ocx.ToolTipFont);
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ToolTipFont", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ToolTipFont = (stdole.IFontDisp)TITERPLATEOcx.AxHost.GetIFontFromFont(value);
			}
		}
		/// <summary>
		/// Int16 pass-through.
		/// </summary>
		[DispId(106), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int16 PlateMode
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PlateMode", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.PlateMode;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PlateMode", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.PlateMode = value;
			}
		}
		/// <summary>
		/// Int16 pass-through.
		/// </summary>
		[DispId(107), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int16 SipperType
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SipperType", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.SipperType;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SipperType", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.SipperType = value;
			}
		}
		/// <summary>
		/// Int value sent as given; the wrapper does not check selections for duplicates.
		/// </summary>
		[DispId(108), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int32 AllowDuplicatesInSelection
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AllowDuplicatesInSelection", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.AllowDuplicatesInSelection;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AllowDuplicatesInSelection", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.AllowDuplicatesInSelection = value;
			}
		}
		/// <summary>
		/// Int16 pass-through.
		/// </summary>
		[DispId(109), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int16 RowRatio
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("RowRatio", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.RowRatio;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("RowRatio", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.RowRatio = value;
			}
		}
		/// <summary>
		/// Int16 pass-through.
		/// </summary>
		[DispId(110), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int16 ColumnRatio
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ColumnRatio", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.ColumnRatio;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ColumnRatio", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ColumnRatio = value;
			}
		}
		/// <summary>
		/// Int pass-through; the member name is used exactly as the interface spells it.
		/// </summary>
		[DispId(111), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int32 RowLabelVisiblity
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("RowLabelVisiblity", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.RowLabelVisiblity;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("RowLabelVisiblity", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.RowLabelVisiblity = value;
			}
		}
		/// <summary>
		/// Int pass-through, with the same interface spelling.
		/// </summary>
		[DispId(112), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int32 ColumnLabelVisiblity
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ColumnLabelVisiblity", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.ColumnLabelVisiblity;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ColumnLabelVisiblity", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ColumnLabelVisiblity = value;
			}
		}
		/// <summary>
		/// Int16, so at most 32767 can be assigned without wraparound. Any further limit is applied
		/// by the control.
		/// </summary>
		[DispId(113), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int16 NumberOfRows
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("NumberOfRows", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.NumberOfRows;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("NumberOfRows", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.NumberOfRows = value;
			}
		}
		/// <summary>
		/// Int16 with the same range limit as NumberOfRows.
		/// </summary>
		[DispId(114), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int16 NumberOfColumns
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("NumberOfColumns", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.NumberOfColumns;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("NumberOfColumns", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.NumberOfColumns = value;
			}
		}
		/// <summary>
		/// Int16 pass-through.
		/// </summary>
		[DispId(115), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int16 LabelOrigin
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LabelOrigin", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.LabelOrigin;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LabelOrigin", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.LabelOrigin = value;
			}
		}
		/// <summary>
		/// Int16 pass-through.
		/// </summary>
		[DispId(117), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int16 XLabelIncrement
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("XLabelIncrement", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.XLabelIncrement;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("XLabelIncrement", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.XLabelIncrement = value;
			}
		}
		/// <summary>
		/// Int16 pass-through.
		/// </summary>
		[DispId(118), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int16 YLabelIncrement
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("YLabelIncrement", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.YLabelIncrement;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("YLabelIncrement", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.YLabelIncrement = value;
			}
		}
		/// <summary>
		/// Int16 pass-through.
		/// </summary>
		[DispId(119), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int16 XStart
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("XStart", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.XStart;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("XStart", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.XStart = value;
			}
		}
		/// <summary>
		/// Int16 pass-through.
		/// </summary>
		[DispId(120), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int16 YStart
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("YStart", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.YStart;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("YStart", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.YStart = value;
			}
		}
		/// <summary>
		/// String pass-through; the wrapper checks neither null nor length.
		/// </summary>
		[DispId(121), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.String LabelPrefixString
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LabelPrefixString", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.LabelPrefixString;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LabelPrefixString", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.LabelPrefixString = value;
			}
		}
		/// <summary>
		/// Int pass-through.
		/// </summary>
		[DispId(122), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int32 XAxisPresent
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("XAxisPresent", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.XAxisPresent;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("XAxisPresent", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.XAxisPresent = value;
			}
		}
		/// <summary>
		/// Int pass-through.
		/// </summary>
		[DispId(123), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int32 YAxisPresent
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("YAxisPresent", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.YAxisPresent;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("YAxisPresent", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.YAxisPresent = value;
			}
		}
		/// <summary>
		/// Int16 pass-through.
		/// </summary>
		[DispId(124), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int16 SelectionReturnPolicy
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SelectionReturnPolicy", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.SelectionReturnPolicy;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SelectionReturnPolicy", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.SelectionReturnPolicy = value;
			}
		}
		/// <summary>
		/// Int16; a percentage is not clamped here.
		/// </summary>
		[DispId(127), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int16 InterLeavePercentage
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("InterLeavePercentage", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.InterLeavePercentage;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("InterLeavePercentage", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.InterLeavePercentage = value;
			}
		}
		/// <summary>
		/// Int16 pass-through.
		/// </summary>
		[DispId(128), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int16 InterLeaveDirection
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("InterLeaveDirection", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.InterLeaveDirection;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("InterLeaveDirection", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.InterLeaveDirection = value;
			}
		}
		/// <summary>
		/// Int pass-through despite the lower-case name; callers use the name as written.
		/// </summary>
		[DispId(130), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int32 viewSurfaceAreaOfWell
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("viewSurfaceAreaOfWell", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.viewSurfaceAreaOfWell;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("viewSurfaceAreaOfWell", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.viewSurfaceAreaOfWell = value;
			}
		}
		/// <summary>
		/// Int16 pass-through.
		/// </summary>
		[DispId(131), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int16 SampleRowNumberOffset
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SampleRowNumberOffset", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.SampleRowNumberOffset;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SampleRowNumberOffset", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.SampleRowNumberOffset = value;
			}
		}
		/// <summary>
		/// Int16 pass-through; the name is used as the interface spells it.
		/// </summary>
		[DispId(132), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int16 OptimzationPercentage
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("OptimzationPercentage", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.OptimzationPercentage;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("OptimzationPercentage", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.OptimzationPercentage = value;
			}
		}
		/// <summary>
		/// Int pass-through.
		/// </summary>
		[DispId(133), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int32 BorderAroundFrameLessView
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BorderAroundFrameLessView", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.BorderAroundFrameLessView;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BorderAroundFrameLessView", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.BorderAroundFrameLessView = value;
			}
		}
		/// <summary>
		/// Int pass-through.
		/// </summary>
		[DispId(134), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int32 ViewSampleRowNumber
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ViewSampleRowNumber", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.ViewSampleRowNumber;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ViewSampleRowNumber", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ViewSampleRowNumber = value;
			}
		}
		/// <summary>
		/// Int16 pass-through.
		/// </summary>
		[DispId(137), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int16 HorizontalAlignment
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("HorizontalAlignment", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.HorizontalAlignment;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("HorizontalAlignment", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.HorizontalAlignment = value;
			}
		}
		/// <summary>
		/// Int16 pass-through.
		/// </summary>
		[DispId(138), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int16 VerticalAlignment
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("VerticalAlignment", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.VerticalAlignment;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("VerticalAlignment", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.VerticalAlignment = value;
			}
		}
		/// <summary>
		/// Int16 pass-through.
		/// </summary>
		[DispId(139), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int16 SelectionDrawMode
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SelectionDrawMode", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.SelectionDrawMode;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SelectionDrawMode", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.SelectionDrawMode = value;
			}
		}
		/// <summary>
		/// Int pass-through.
		/// </summary>
		[DispId(140), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int32 EnableSelection
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EnableSelection", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.EnableSelection;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EnableSelection", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.EnableSelection = value;
			}
		}
		/// <summary>
		/// Int pass-through.
		/// </summary>
		[DispId(141), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int32 Stretched
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Stretched", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.Stretched;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Stretched", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.Stretched = value;
			}
		}
		/// <summary>
		/// String pass-through, read from and written to the control on each access.
		/// </summary>
		[DispId(142), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.String PlateLabel
		{
			get
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PlateLabel", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.PlateLabel;
			}
			set
			{
				if ( ocx == null ) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PlateLabel", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				ocx.PlateLabel = value;
			}
		}

		/// <summary>
		/// These seven methods are internal, so only code in this assembly can raise the public
		/// events. CreateSink hands this instance to the multicaster, which gives it that access.
		/// Each method checks for subscribers, then invokes the delegate with the given sender and
		/// event object.
		/// </summary>
		internal void RaiseOnOnZoomLevelChanged(object sender, _ITiterPlateControlEvents_OnZoomLevelChangedEvent e)
		{
			if (OnZoomLevelChanged != null) OnZoomLevelChanged(sender, e);
		}

		/// <summary>
		/// Typed selection event. The untyped OnSelectionChangedVoid has its own raise method
		/// below.
		/// </summary>
		internal void RaiseOnOnSelectionChanged(object sender, _ITiterPlateControlEvents_OnSelectionChangedEvent e)
		{
			if (OnSelectionChanged != null) OnSelectionChanged(sender, e);
		}

		/// <summary>
		/// Forwards the popup-menu event object unchanged to subscribers.
		/// </summary>
		internal void RaiseOnOnShowPopupMenu(object sender, _ITiterPlateControlEvents_OnShowPopupMenuEvent e)
		{
			if (OnShowPopupMenu != null) OnShowPopupMenu(sender, e);
		}

		/// <summary>
		/// Raises only the untyped event; OnSelectionChanged is unaffected.
		/// </summary>
		internal void RaiseOnOnSelectionChangedVoid(object sender, System.EventArgs e)
		{
			if (OnSelectionChangedVoid != null) OnSelectionChangedVoid(sender, e);
		}

		/// <summary>
		/// Typed start event, with no untyped companion.
		/// </summary>
		internal void RaiseOnOnSelectionStart(object sender, _ITiterPlateControlEvents_OnSelectionStartEvent e)
		{
			if (OnSelectionStart != null) OnSelectionStart(sender, e);
		}

		/// <summary>
		/// Typed stop event, separate from OnSelectionStopVoid.
		/// </summary>
		internal void RaiseOnOnSelectionStop(object sender, _ITiterPlateControlEvents_OnSelectionStopEvent e)
		{
			if (OnSelectionStop != null) OnSelectionStop(sender, e);
		}

		/// <summary>
		/// Raises the EventArgs-based stop event.
		/// </summary>
		internal void RaiseOnOnSelectionStopVoid(object sender, System.EventArgs e)
		{
			if (OnSelectionStopVoid != null) OnSelectionStopVoid(sender, e);
		}

		/// <summary>
		/// Connects the control's events to this wrapper. Any exception is caught and discarded, so
		/// a failure leaves the events silent rather than stopping the host.
		/// </summary>
		protected override void CreateSink()
		{
			try {
				// The multicaster must exist before the cookie, because the cookie connects to it.
				eventMulticaster = new AxTiterPlateControlEventMulticaster(this);
				// Uses this.ocx as the event source, so the connection depends on AttachInterfaces
				// having set ocx. If it throws, cookie keeps its earlier value.
				cookie = new TITERPLATEOcx.AxHost.ConnectionPointCookie(this.ocx, eventMulticaster, typeof(TITERPLATELib._ITiterPlateControlEvents));
			}
			catch(System.Exception) {}
		}
		
		/// <summary>
		/// Breaks the event connection made by CreateSink. Exceptions are discarded, so a null
		/// cookie causes a caught NullReferenceException and nothing else.
		/// </summary>
		protected override void DetachSink()
		{
			try {
				// After Disconnect the multicaster stops receiving calls from the control, and the
				// public events stop firing.
				cookie.Disconnect();
			}
			catch(System.Exception) {}
		}
		
		/// <summary>
		/// Obtains the typed interface that every wrapper member depends on. Exceptions are
		/// discarded, leaving ocx unchanged on failure.
		/// </summary>
		protected override void AttachInterfaces()
		{
			try {
				// The cast throws InvalidCastException if the object does not implement
				// ITiterPlateControl, in which case the catch leaves ocx as it was.
				ocx = (TITERPLATELib.ITiterPlateControl)GetOcx();
			}
			catch(System.Exception) {}
		}
	}
}
