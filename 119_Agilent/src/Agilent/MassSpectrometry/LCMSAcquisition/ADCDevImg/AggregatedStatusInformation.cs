/*
 * Holds provider-wide basic states taken from the ADC plugins, and raises StatusChangedEvent after
 * each recomputation. Update passes the plugins to StatesHelper, which takes each plugin's device
 * states and state infos in turn. After the loop, those of the last enumerated plugin remain, and
 * an empty collection keeps the previous values. BasicStates returns the helper itself, so callers
 * see later updates through the same object.
 */
using System;
using System.Collections.Generic;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.UI.DashboardPlugInInterfaces;
using Agilent.RapidControl.UI.PlugInProviderInterfaces;
using Agilent.Voyager.DashboardPluginSupport;

namespace Agilent.MassSpectrometry.LCMSAcquisition.ADCDevImg
{
	class AggregatedStatusInformation
	{
		#region Private Members



		readonly StatesHelper _statesHelper = new StatesHelper();
		#endregion


		#region IRCStatusDashboardPlugInsStates Members

		internal void Update(IEnumerable<ADCDashboardPlugin> valueCollection)
		{
			_statesHelper.Update(valueCollection);
			OnSingleStatusChange();
		}
		#endregion

		#region IRCStatusDashboardPlugInBasicStateChanged Members

		/// <summary>
		/// Raised after every Update, even when the states did not change.
		/// </summary>
		public event EventHandler<EventArgs> StatusChangedEvent;

		#endregion

		#region IRCStatusDashboardPlugInProviderBasicStates Members

		public IRCStatusDashboardPlugInProviderBasicStates BasicStates
		{
			get { return _statesHelper; }
		}
		#endregion

		#region Nested Classes

		public class StatesHelper : IRCStatusDashboardPlugInProviderBasicStates
		{

			#region IRCStatusDashboardPlugInProviderBasicStates
			public IRCBasicStateInfos BasicStateInfos
			{
				get { return _stateInfoHelper; }
			}

			public IRCBasicStates BasicStates
			{
				get { return _stateHelper; }
			}

			/// <summary>
			/// Both start as new empty helpers until the first Update that holds at least one
			/// plugin.
			/// </summary>
			IRCBasicStateInfos _stateInfoHelper = new StateInfoHelper();
			IRCBasicStates _stateHelper = new StateHelper();




			internal void Update(IEnumerable<ADCDashboardPlugin> valueCollection)
			{
				foreach (ADCDashboardPlugin item in valueCollection)
				{
					_stateHelper = ((IRCStatusDashboardPlugIn)item).StatusBarInformation.DeviceStates;
					_stateInfoHelper = ((IRCStatusDashboardPlugIn)item).StatusBarInformation.DeviceStateInfos;
				}
			}




			#endregion
		}
		#endregion

		private void OnSingleStatusChange()
		{
			if (StatusChangedEvent != null)
				this.StatusChangedEvent(this, EventArgs.Empty);
		}
	}
}
