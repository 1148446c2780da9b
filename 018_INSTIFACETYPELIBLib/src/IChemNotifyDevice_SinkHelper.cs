/*
 * The callback object advised to the connection point: it implements IChemNotifyDevice, so the
 * device calls it directly, and each method forwards to its delegate when one is set.
 * IChemNotifyDevice_EventProvider creates one sink per handler and sets only one of the four
 * delegates, so calls for the other three are ignored.
 */
using System;
using System.Runtime.InteropServices;

namespace INSTIFACETYPELIBLib
{
	// Interface:  IChemNotifyDevice_Event
	// Guid: 55706A44-35A1-11D3-8FC6-0010A4F2A1F1

	[ClassInterface(ClassInterfaceType.None)]
	[TypeLibType (TypeLibTypeFlags.FHidden)]
	public sealed class IChemNotifyDevice_SinkHelper : IChemNotifyDevice 
	{
		/// <summary>
		/// Cookie returned by Advise, which the provider reads back for Unadvise; it stays 0 until
		/// Advise returns.
		/// </summary>
		public int m_dwCookie; 
		public IChemNotifyDevice_OnErrorEventHandler m_OnErrorDelegate;
		public IChemNotifyDevice_OnEventEventHandler m_OnEventDelegate;
		public IChemNotifyDevice_OnOpcodeDoneEventHandler m_OnOpcodeDoneDelegate;
		public IChemNotifyDevice_OnDataReadyEventHandler m_OnDataReadyDelegate;
		public void OnError([In, MarshalAs(UnmanagedType.IDispatch)] object pChemEvent)
		{
			// This null check lets a sink built for one event ignore the other three callbacks
			// without throwing.
			if (m_OnErrorDelegate != null) 
				m_OnErrorDelegate(pChemEvent);
		}
		public void OnEvent([In, MarshalAs(UnmanagedType.IDispatch)] object pChemEvent)
		{
			if (m_OnEventDelegate != null) 
				m_OnEventDelegate(pChemEvent);
		}
		public void OnOpcodeDone([In, MarshalAs(UnmanagedType.BStr)] string resource, [In] ACQ_OpCodes opcode)
		{
			if (m_OnOpcodeDoneDelegate != null) 
				m_OnOpcodeDoneDelegate(resource, opcode);
		}
		public void OnDataReady([In, MarshalAs(UnmanagedType.BStr)] string resource, [In, MarshalAs(UnmanagedType.BStr)] string ioItemName)
		{
			if (m_OnDataReadyDelegate != null) 
				m_OnDataReadyDelegate(resource, ioItemName);
		}
		/// <summary>
		/// Internal, so only code in this assembly creates sinks; every field starts cleared, and
		/// the provider fills in the cookie and one delegate.
		/// </summary>
		internal IChemNotifyDevice_SinkHelper()
		{
			m_dwCookie = 0;
			m_OnErrorDelegate = null;
			m_OnEventDelegate = null;
			m_OnOpcodeDoneDelegate = null;
			m_OnDataReadyDelegate = null;
		}
	};
}
