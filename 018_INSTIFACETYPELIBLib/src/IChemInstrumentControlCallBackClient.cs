/*
 * Declares a dual COM callback interface, DispIds 4001–4004, for creating device objects from
 * model and serial data, adding or removing _ComstubDLL devices in a database collection, and
 * saving that collection.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using HpChemIfc;

namespace INSTIFACETYPELIBLib
{
	[ComVisible(true)]
	[ComImport()]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	[Guid("AE0A1034-79DE-11D5-9AF1-00B0D0ACBA9A")]
	public interface IChemInstrumentControlCallBackClient
	{
		/// <summary>
		/// pvarModelSerial goes by ref as a VARIANT, and the created device comes back in
		/// pVarCreatedDevice, also a VARIANT, so the caller checks its type before use.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(4001)]
		void CreateDiscoveredDevices([In, MarshalAs(UnmanagedType.Struct)] ref object pvarModelSerial, [MarshalAs(UnmanagedType.Struct)] out object pVarCreatedDevice);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(4002)]
		void AddDeviceToDBCollection([In, MarshalAs(UnmanagedType.Interface)] _ComstubDLL pItem);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(4003)]
		void RemoveDeviceFromDBCollection([In, MarshalAs(UnmanagedType.Interface)] _ComstubDLL pItem);
		
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(4004)]
		void SaveCollection();
	}
}
