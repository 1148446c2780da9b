// The instrument component interface, which the type library's import holds and the part's files lack, with the
// members _InstIfaceTlbClass implements for it. Its IID is in none of the part's files, so it is declared without
// one (not as an imported interface).
using System;
using System.Runtime.InteropServices;

namespace INSTIFACETYPELIBLib
{
	[ComVisible(true)]
	public interface IChemInstrumentComponent
	{
		/// <summary>
		/// Runs the operation on the named resource; the four VARIANTs carry what the opcode needs
		/// in and out.
		/// </summary>
		int DoOperation([In, MarshalAs(UnmanagedType.BStr)] string resourceName, [In] ACQ_OpCodes opcode, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object param1, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object param2, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object param3, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object param4);

		void Abort();

		void Reset();

		DateTime GetEstimatedDuration([In, MarshalAs(UnmanagedType.BStr)] string resourceName, [In] ACQ_OpCodes opcode, out DateTime pOptimistic, out DateTime pPessimistic);
	}
}
