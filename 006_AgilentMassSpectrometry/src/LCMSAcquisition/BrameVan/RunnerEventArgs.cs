using System;
using System.Runtime.InteropServices;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;

namespace Agilent.MassSpectrometry.LCMSAcquisition.BrameVan
{
	/// <summary>
	/// RunnerEventArgs extends EventArgs with captured info for different kind of events by the Runner
	/// </summary>
	[ComVisible(false)]
	public class RunnerEventArgs:EventArgs
	{
		/// <summary>
		/// Tells listeners how to interpret argOpItem for run status, queue, instrument or common
		/// updates.
		/// </summary>
		private ENUM_EVENT_TYPE m_ArgRUNTYPE;
		private Object m_ArgOpItem;

		/// <summary>
		/// A RunnerEventArgs constructor
		/// </summary>
		/// <param name="runType">ENUM_EVENT_TYPE: TYPE_RUNSTATUSUPDATE, TYPE_QUEUEUPDATE, TYPE_INSTRUPDATE, or
		/// TYPE_COMMONUPDATE</param>
        /// <param name="obj">RunnerItemObj to be passed to Runner</param>
        public RunnerEventArgs(ENUM_EVENT_TYPE runType, Object obj)
		{
			m_ArgRUNTYPE = runType;
			// Stored untyped, so listeners must cast it according to argRUNTYPE. It may be null.
			m_ArgOpItem = obj;
		}
		
		/// <summary>
		/// Gets the ENUM_EVENT_TYPE of the result when firing the event
		/// </summary>
		public ENUM_EVENT_TYPE argRUNTYPE
		{
			get
			{
				return m_ArgRUNTYPE;
			}
			set
			{
				m_ArgRUNTYPE = value;
			}
		}
	
		/// <summary>
		/// Gets the object returned when firing the event
		/// </summary>
		public Object argOpItem
		{
			get
			{
				return m_ArgOpItem;
			}
			set
			{
				m_ArgOpItem = value;
			}
		}
	}
}
