/*
 * Declares a dual COM instrument-control interface: a no-argument Initialize, a device-list
 * VARIANT passed both ways, and a signal buffer service returned as a VARIANT.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace INSTIFACETYPELIBLib
{
	[ComVisible(true)]
	[ComImport()]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	[Guid("484AA93F-40CC-11D5-B210-0010B575B23E")]
	public interface IChemInstrumentControl
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(1)]
		void Initialize();
		
		/// <summary>
		/// The callee may rewrite pvarDeviceList, so read it again after the call rather than
		/// reusing the value passed in.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(2)]
		void InitializeDevices([In, Out, MarshalAs(UnmanagedType.Struct)] ref object pvarDeviceList);
		
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(3)]
		void GetSignalBufferService([MarshalAs(UnmanagedType.Struct)] out object pvarSignalBuffer);
	}
}
