/*
 * Wraps a device's four state values and its three lists of status messages in holders for the
 * IRCBasicStates and IRCBasicStateInfos interfaces. Each object takes all its values in its
 * constructor and offers only getters afterwards.
 */
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.Types;

namespace Agilent.MassSpectrometry.LCMSAcquisition.LanvoLin
{
	internal class RCBasicStates : IRCBasicStates
	{
		private EDeviceConnectionStates m_connectionState;
		private EDeviceErrorStates m_errorState;
		private EDeviceReadyStates m_readyState;
		private EDeviceRunStates m_runState;

		/// <summary>
		/// With no setters, reporting a changed state needs a new instance.
		/// </summary>
		public RCBasicStates( EDeviceConnectionStates connectionState, EDeviceErrorStates errorState, EDeviceReadyStates readyState, EDeviceRunStates runState)
		{
			m_connectionState = connectionState;
			m_errorState = errorState;
			m_readyState = readyState;
			m_runState = runState;
		}
		public EDeviceConnectionStates ConnectionState
		{
			get { return m_connectionState; }
		}
		public EDeviceErrorStates ErrorState
		{
			get { return m_errorState; }
		}
		public EDeviceReadyStates ReadyState
		{
			get { return m_readyState; }
		}
		public EDeviceRunStates RunState
		{
			get { return m_runState; }
		}
	}
	internal class RCBasicStateInfos : IRCBasicStateInfos
	{
		private string[] m_errorInfo;
		private string[] m_notReadyInfo;
		private string[] m_offlineInfo;
		
		/// <summary>
		/// The arrays are kept and returned as passed, not copied, so later edits to their contents
		/// show through the getters; null is passed back unchanged.
		/// </summary>
		public RCBasicStateInfos( string[] errorInfo, string[] notReadyInfo, string[] offlineInfo )
		{
			m_errorInfo = errorInfo;
			m_notReadyInfo = notReadyInfo;
			m_offlineInfo = offlineInfo;
		}
		public string[] ErrorInfo
		{
			get {return m_errorInfo;}
		}
		public string[] NotReadyInfo
		{
			get { return m_notReadyInfo; }
		}
		public string[] OfflineInfo
		{
			get { return m_offlineInfo; }
		}
	}
}
