// The rest of IChemNotifyDevice_EventProvider, which the part's file declares partial: the finalizer that Dispose ran,
// written as a method both call (C# calls no Finalize directly). It unadvises every sink still connected and releases
// the connection point.
using System;
using System.Runtime.InteropServices;

namespace INSTIFACETYPELIBLib
{
	internal sealed partial class IChemNotifyDevice_EventProvider
	{
		~IChemNotifyDevice_EventProvider()
		{
			Cleanup();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		private void Cleanup()
		{
			try
			{
				if (m_ConnectionPoint != null)
				{
					foreach (IChemNotifyDevice_SinkHelper EvSink in m_aEventSinkHelpers)
					{
						m_ConnectionPoint.Unadvise(EvSink.m_dwCookie);
					}
					Marshal.ReleaseComObject(m_ConnectionPoint);
					m_ConnectionPoint = null;
					m_aEventSinkHelpers = null;
				}
			}
			catch (Exception)
			{
				// The source may already be gone; nothing is left to disconnect then.
			}
		}
	}
}
