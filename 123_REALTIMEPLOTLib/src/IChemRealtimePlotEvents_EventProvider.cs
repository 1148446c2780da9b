// The rest of the plot control's event provider (declared partial in REALTIMEPLOTLib.cs): the clean-up that its
// Dispose calls, which the type library's import holds and the first commit's files lack.
namespace REALTIMEPLOTLib
{
	using System.Runtime.InteropServices;

	internal sealed partial class IChemRealtimePlotEvents_EventProvider
	{
		/// <summary>
		/// Unadvises every sink still attached and releases the connection point; Dispose calls it.
		/// </summary>
		public void Finalize()
		{
			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					return;
				}
				foreach (IChemRealtimePlotEvents_SinkHelper helper in m_aEventSinkHelpers)
				{
					m_ConnectionPoint.Unadvise(helper.m_dwCookie);
				}
				Marshal.ReleaseComObject(m_ConnectionPoint);
				m_ConnectionPoint = null;
				m_aEventSinkHelpers = null;
			}
		}
	}
}
