/*
 * Provides the dashboard plugin for one ADC device. The constructor fixes the device id "ADC_1",
 * installs the resources and icon, and builds a DeviceImageConfigXMLParser from
 * SCICDeviceImageConfig.xml under the acquisition home that PelriBex reports. TurnOn and StandBy
 * each turn a one-entry command list into a control-action XML string through that parser. They
 * then pass the string, with DeviceNumber, to OnNotifyProvider_UnifiedDirectControl, so the parser
 * must exist before either runs. GUI listeners subscribe through NotifyGUI, and ShowHelp opens the
 * acquisition help file at a fixed topic id.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Windows.Controls;


using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.SCICDeviceImageConfig;
using Agilent.RapidControl.Types;
using Agilent.RapidControl.UI.DashboardPlugInInterfaces;
using Agilent.RapidControl.UI.PlugInProviderInterfaces;
using Agilent.Voyager.DashboardPluginSupport;

namespace Agilent.MassSpectrometry.LCMSAcquisition.ADCDevImg
{
	/// <summary>
	/// Members used here without being declared, such as DeviceImageConfigXMLParser, DeviceNumber
	/// and DeviceId, come from DashboardPluginBase.
	/// </summary>
	public class ADCDashboardPlugin : DashboardPluginBase, INotifyGUI, IRCStatusDashboardPlugInHelp, IRCStatusDashboardPlugIn
	{
		/// <summary>
		/// Full path of the device image configuration file, set once in the constructor.
		/// </summary>
		string _configFilePath;
		/// <summary>
		/// Supplies the acquisition home directory that the config path is built from.
		/// </summary>
		PelriBex.PelriBex _systemHelper;

		#region Constructor

		public ADCDashboardPlugin()
		{
			const string traceMethod = "ADCDashboardPlugin.ADCDashboardPlugin";
			AgtVoyTrace.TraceMe.Entry(2, traceMethod);
			try
			{
				AgtVoyTrace.TraceMe.TR_SET_MODULE("ADCDeviceImage");

				DeviceResourceDictionary = new ADCResources();
				// DeviceId is set first because SetDeviceInformation and the parser constructor
				// both receive it.
				DeviceId = "ADC_1";
				IsControlAllowed = true;
				SetDeviceInformation(DeviceId);
				SetDeviceHeaderInformation.DeviceIcon = new ADCDeviceIcon();
				_systemHelper = new PelriBex.PelriBex();
				// The relative part is not rooted, so Combine appends it, e.g. home X gives
				// X\Configuration\system\SCICDeviceImageConfig.xml.
				_configFilePath = System.IO.Path.Combine(_systemHelper.GetAcqHome(), @"Configuration\system\SCICDeviceImageConfig.xml");
				DeviceImageConfigXMLParser = new DeviceImageConfigXMLParser(_configFilePath, DeviceId);
			}
			catch (Exception ex)
			{
				// Any failure is traced at level 2 and rethrown with a bare throw, which keeps the
				// stack, so construction fails as a whole.
				AgtVoyTrace.TraceMe.TraceException(2, traceMethod, ex.ToString());
				throw;
			}
			finally
			{
				AgtVoyTrace.TraceMe.Exit(2, traceMethod);
			}
		}
		#endregion


		#region Commands

		public override void TurnOn()
		{
			const string traceMethod = "ADCDashboardPlugin.TurnOn";
			AgtVoyTrace.TraceMe.Entry(3, traceMethod);
			System.Collections.SortedList commandSortedList = new System.Collections.SortedList();
			try
			{
				// The key "On" names the command; the parser turns the whole list into the XML
				// that the provider forwards.
				commandSortedList.Add("On", "DUMMY");
				string xmlControlActionString = DeviceImageConfigXMLParser.BuildControlActionString(commandSortedList);
				// The provider assigns DeviceNumber right after construction, and every command is
				// sent with it.
				OnNotifyProvider_UnifiedDirectControl(DeviceNumber, xmlControlActionString);
			}
			catch (Exception ex)
			{
				AgtVoyTrace.TraceMe.TraceException(3, traceMethod, ex.ToString());
				throw;
			}
			finally
			{
				AgtVoyTrace.TraceMe.Exit(3, traceMethod);
			}
		}

		public override void StandBy()
		{
			const string traceMethod = "ADCDashboardPlugin.StandBy";
			AgtVoyTrace.TraceMe.Entry(3, traceMethod);
			System.Collections.SortedList commandSortedList = new System.Collections.SortedList();
			try
			{
				// Same path as TurnOn, with the key "Standby".
				commandSortedList.Add("Standby", "DUMMY");
				string xmlControlActionString = DeviceImageConfigXMLParser.BuildControlActionString(commandSortedList);
				OnNotifyProvider_UnifiedDirectControl(DeviceNumber, xmlControlActionString);
			}
			catch (Exception ex)
			{
				AgtVoyTrace.TraceMe.TraceException(3, traceMethod, ex.ToString());
				throw;
			}
			finally
			{
				AgtVoyTrace.TraceMe.Exit(3, traceMethod);
			}
		}

		#endregion


		#region INotifyGUI Members

		/// <summary>
		/// Backing delegate for NotifyGUI; OnNotifyGUI invokes it only when at least one handler is
		/// attached.
		/// </summary>
		event EventHandler<NotifyGUIEventArgs> _notiyGUI;

		void OnNotifyGUI(NotifyGUIEventArgs arguments)
		{
			if (_notiyGUI != null)
				_notiyGUI(this, arguments);
		}



		public event EventHandler<NotifyGUIEventArgs> NotifyGUI
		{
			add
			{
				_notiyGUI += value;
			}
			remove
			{
				_notiyGUI -= value;
			}
		}
		#endregion


		#region IRCStatusDashboardPlugInHelp Members

		public void ShowHelp()
		{
			const string traceMethod = "ADCDashboardPlugin.ShowHelp";
			AgtVoyTrace.TraceMe.Entry(1, traceMethod);
			try
			{

				PelriBex.IPelriBex agtVoySystemHelper = new PelriBex.PelriBex();

				object file = "54000";
				// With HelpNavigator.TopicId, ShowHelp reads the object argument as the topic id
				// inside the help file that PelriBex returns.
				System.Windows.Forms.Help.ShowHelp(null, agtVoySystemHelper.GetAcqHelpFile(), System.Windows.Forms.HelpNavigator.TopicId, file);
			}
			catch (System.Exception ex)
			{
				AgtVoyTrace.TraceMe.TraceException(1, traceMethod, ex.ToString());
				throw;
			}
			finally { AgtVoyTrace.TraceMe.Exit(1, traceMethod); }
		}
		#endregion
	}

	internal class ADCDeviceIcon
	{
		public ADCDeviceIcon()
		{
		}
	}
}
