/*
 * Declares a dual COM interface for a logical instrument: fetch a database collection by name,
 * change its abstraction string, and notify run state.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace INSTIFACETYPELIBLib
{
	[ComVisible(true)]
	[ComImport()]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	[Guid("D16ACB4A-F818-11D2-884C-0060B08724EA")]
	public interface IChemLogicalInstrument
	{
		/// <summary>
		/// Returns a raw IUnknown object; cast it to the interface the named collection implements
		/// before use.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(2)]
		[return: MarshalAs(UnmanagedType.IUnknown)]
		object GetDBCollection([In, MarshalAs(UnmanagedType.BStr)] string collection);
		
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(3)]
		void ModifyInstrumentAbstractionString([In] bool clearValue);
		
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(4)]
		void NotifyRunState();
	}
}
