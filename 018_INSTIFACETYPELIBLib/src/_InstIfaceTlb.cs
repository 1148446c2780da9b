// The coclass interface of _InstIfaceTlbClass, which the type library's import holds and the part's files lack: its
// default interface (IChemInstDummy, same IID) together with its default event interface.
using System;
using System.Runtime.InteropServices;

namespace INSTIFACETYPELIBLib
{
	[ComImport()]
	[Guid("182C7322-644D-4CAA-A8DD-7C436197EC33")]
	[CoClass(typeof(_InstIfaceTlbClass))]
	public interface _InstIfaceTlb : IChemInstDummy, IChemNotifyDevice_Event
	{
	}
}
