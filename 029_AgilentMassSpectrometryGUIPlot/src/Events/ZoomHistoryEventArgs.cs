/*
 * Event data pairing the zoom state before and after a zoom-history change; both values are stored
 * as given, null included, and can only be read afterwards.
 */
using System;
namespace Agilent.MassSpectrometry.GUI.Plot.Events
{
	/// <summary>
	/// ZoomHistoryEventArgs  
	/// </summary>
	public sealed class ZoomHistoryEventArgs : EventArgs
	{
		private ZoomInfo oldZoomInfo;
		private ZoomInfo newZoomInfo;

		public ZoomHistoryEventArgs(ZoomInfo zoomInfoOld, ZoomInfo zoomInfoNew)
		{
			this.oldZoomInfo = zoomInfoOld;
			this.newZoomInfo = zoomInfoNew;
		}

		public ZoomInfo OldZoomInfo 
		{
			get 
			{
				return this.oldZoomInfo;
			}
		}

		public ZoomInfo NewZoomInfo 
		{
			get 
			{
				return this.newZoomInfo;
			}
		}
	}
}
