// The device notification event interface, which the type library's import holds and the part's files lack: the
// events of IChemNotifyDevice, raised through IChemNotifyDevice_EventProvider's connection-point sinks.
using System;
using System.Runtime.InteropServices;

namespace INSTIFACETYPELIBLib
{
	[ComVisible(false)]
	[ComEventInterface(typeof(IChemNotifyDevice), typeof(IChemNotifyDevice_EventProvider))]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	public interface IChemNotifyDevice_Event
	{
		event IChemNotifyDevice_OnErrorEventHandler OnError;

		event IChemNotifyDevice_OnEventEventHandler OnEvent;

		event IChemNotifyDevice_OnOpcodeDoneEventHandler OnOpcodeDone;

		event IChemNotifyDevice_OnDataReadyEventHandler OnDataReady;
	}
}
