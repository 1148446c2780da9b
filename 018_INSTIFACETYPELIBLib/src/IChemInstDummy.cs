/*
 * Declares an IUnknown-only COM interface whose four methods take only the library's enums as
 * parameters, which places ACQ_OpCodes, ENUM_COPYCONFIG_RESULTCODE, ACQ_ResourceState,
 * ACQ_RawDataState and ENUM_SCIC_EXTENDED_COMMAND_IDS in COM method signatures.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace INSTIFACETYPELIBLib
{
	/// <summary>
	/// InterfaceIsIUnknown means calls bind by vtable slot, so the method order here must match the
	/// COM definition.
	/// </summary>
	[ComImport()]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("182C7322-644D-4CAA-A8DD-7C436197EC33")]
	public interface IChemInstDummy
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void Dummy(ACQ_OpCodes oc);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void Dummy2([In, ComAliasName("INSTIFACETYPELIBLib.ENUM_COPYCONFIG_RESULTCODE")] ENUM_COPYCONFIG_RESULTCODE code);

		/// <summary>
		/// ComAliasName records the type-library name of each enum parameter.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void Dummy3([In, ComAliasName("INSTIFACETYPELIBLib.ACQ_ResourceState")] ACQ_ResourceState rs, [In, ComAliasName("INSTIFACETYPELIBLib.ACQ_RawDataState")] ACQ_RawDataState ds);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void Dummy4([In, ComAliasName("INSTIFACETYPELIBLib.ENUM_SCIC_EXTENDED_COMMAND_IDS")] ENUM_SCIC_EXTENDED_COMMAND_IDS ExtComm);
	}
}
