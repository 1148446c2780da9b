/*
 * Declares a dual COM interface over a device collection, called through interop with each member
 * bound to its DispId. Clients enumerate it, add a _ComstubDLL device, remove one by name, enable
 * or disable a device by resource name and ask whether it is enabled. Set-point dirtiness is
 * queried per resource name, or for a group chosen by an ENUM_SETPOINTDIRTY filter, with results
 * handed back as VARIANTs.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using HpChemIfc;

namespace INSTIFACETYPELIBLib
{
	[ComVisible(true)]
	[ComImport()]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	[Guid("631F1501-899C-11D2-BAD5-00A0C9991C89")]
	public interface IChemDevices : IEnumerable
	{
		/// <summary>
		/// DispId -4 is the standard DISPID_NEWENUM that Automation for-each loops call; the custom
		/// marshaler turns the returned IEnumVARIANT into a .NET IEnumerator, and new hides
		/// IEnumerable.GetEnumerator so this COM binding is used.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(-4)]
		[TypeLibFunc(1)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		new IEnumerator GetEnumerator();
		
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(100)]
		void Add([In, MarshalAs(UnmanagedType.Interface)] _ComstubDLL pDev);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(101)]
		void Remove([In, MarshalAs(UnmanagedType.BStr)] string Name);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(102)]
		void Enable([In, MarshalAs(UnmanagedType.BStr)] string resourceName, [In] bool bEnableDevice);

		/// <summary>
		/// vIndexOrResourceName is a VARIANT, so a caller may pass either a position or a resource
		/// name string.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(103)]
		bool IsDeviceEnabled([In, MarshalAs(UnmanagedType.Struct)] object vIndexOrResourceName);

		/// <summary>
		/// Returns the dirty flag and also hands back a VARIANT through pDeviceICDA, filled by the
		/// COM side.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(104)]
		bool IsSetPointDirty([In, MarshalAs(UnmanagedType.BStr)] string resourceName, [MarshalAs(UnmanagedType.Struct)] out object pDeviceICDA);

		/// <summary>
		/// No return value: the selected devices arrive in the vDirtyDevices VARIANT, whose runtime
		/// type the caller must check before use.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(105)]
		void GetSetPointDirtyDevice([In, ComAliasName("INSTIFACETYPELIBLib.ENUM_SETPOINTDIRTY")] ENUM_SETPOINTDIRTY DeviceStateMode, [MarshalAs(UnmanagedType.Struct)] out object vDirtyDevices);
	}
}
