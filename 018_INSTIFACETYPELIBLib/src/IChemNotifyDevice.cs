/*
 * Defines the outgoing COM notification interface a device uses to report errors, events, finished
 * operations and ready data, plus one delegate per method with matching parameters.
 * IChemNotifyDevice_SinkHelper implements the interface and forwards each call to the matching
 * delegate, and IChemNotifyDevice_EventProvider exposes those delegates as .NET events.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace INSTIFACETYPELIBLib

{
	// Define delegates for potential Events

	[ComVisible(false)]
	public delegate void IChemNotifyDevice_OnErrorEventHandler( [In, MarshalAs(UnmanagedType.IDispatch)] object pChemEvent );
	[ComVisible(false)]
	public delegate void IChemNotifyDevice_OnEventEventHandler( [In, MarshalAs(UnmanagedType.IDispatch)] object pChemEvent );
	/// <summary>
	/// Reports which resource finished which ACQ_OpCodes operation, in the same parameter order as
	/// OnOpcodeDone.
	/// </summary>
	[ComVisible(false)]
	public delegate void IChemNotifyDevice_OnOpcodeDoneEventHandler( [In, MarshalAs(UnmanagedType.BStr)] string resource, [In] ACQ_OpCodes opcode );
	/// <summary>
	/// Names the resource and the I/O item whose data is ready.
	/// </summary>
	[ComVisible(false)]
	public delegate void IChemNotifyDevice_OnDataReadyEventHandler( [In, MarshalAs(UnmanagedType.BStr)] string resource, [In, MarshalAs(UnmanagedType.BStr)] string ioItemName );


	/// <summary>
	/// IChemNotifyDevice_EventProvider.Init passes this same Guid to FindConnectionPoint, and the
	/// sink it advises implements this interface, so the two values must stay equal.
	/// </summary>
	[ComVisible(true)]
	[TypeLibType(TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FDispatchable)]
	[ComImport()]
	[Guid("55706A44-35A1-11D3-8FC6-0010A4F2A1F1")]
	public interface IChemNotifyDevice
	{
		/// <summary>
		/// pChemEvent arrives as IDispatch, so handlers receive a late-bound event object.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void OnError([In, MarshalAs(UnmanagedType.IDispatch)] object pChemEvent);
		
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void OnEvent([In, MarshalAs(UnmanagedType.IDispatch)] object pChemEvent);
		
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void OnOpcodeDone([In, MarshalAs(UnmanagedType.BStr)] string resource, [In] ACQ_OpCodes opcode);
		
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void OnDataReady([In, MarshalAs(UnmanagedType.BStr)] string resource, [In, MarshalAs(UnmanagedType.BStr)] string ioItemName);
	};
}
