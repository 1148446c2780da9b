/*
 * Code-behind for the ADC device view. It follows its DataContext, and when that becomes an
 * ADCDashboardPlugin it subscribes to the plugin's NotifyGUI, after first dropping any earlier
 * plugin's subscription. On each NotifyGUI it takes the "Icon" control template from its own
 * resources and sets it as the plugin's header icon. IsManualControlAllowed raises PropertyChanged
 * for bindings.
 */
using System;
using System.Windows.Controls;
using System.ComponentModel;

namespace Agilent.MassSpectrometry.LCMSAcquisition.ADCDevImg
{
	public partial class ADCGUI : UserControl, INotifyPropertyChanged
	{
		string _configFilePath;
		/// <summary>
		/// Backing field for IsManualControlAllowed; it starts as false.
		/// </summary>
		bool _manualControl = false;


		public bool IsManualControlAllowed
		{
			get { return _manualControl; }
			set
			{
				_manualControl = value;
				OnPropertyChanged("IsManualControlAllowed");
			}
		}


		public ADCGUI()
		{
			const string traceMethod = "ADCGUI.ADCGUI";
			AgtVoyTrace.TraceMe.Entry(3, traceMethod);
			try
			{
				InitializeComponent();




				// Hooked after InitializeComponent, so the plugin wiring runs each time the host
				// sets or replaces the DataContext.
				this.DataContextChanged += new System.Windows.DependencyPropertyChangedEventHandler(ADCGUI_DataContextChanged);
			}
			catch (Exception ex)
			{
				AgtVoyTrace.TraceMe.TraceException(3, traceMethod, ex.ToString());
				throw ex;
			}
			finally
			{
				AgtVoyTrace.TraceMe.Exit(3, traceMethod);
			}
		}

		ADCDashboardPlugin _plugin;
		void ADCGUI_DataContextChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
		{
			const string traceMethod = "ADCGUI.ADCGUI_DataContextChanged";
			AgtVoyTrace.TraceMe.Entry(3, traceMethod);
			try
			{
				// This is a reference comparison, so assigning the same object again leaves the
				// subscriptions untouched.
				if (e.NewValue == e.OldValue)
				{
					return;
				}



				if (_plugin != null)
				{
					// The old plugin is detached before the new value is checked, so a null or
					// non-plugin DataContext still leaves no handler on it.
					_plugin.NotifyGUI -= new EventHandler<Voyager.DashboardPluginSupport.NotifyGUIEventArgs>(_plugin_NotifyGUICommand);
				}

				if (e.NewValue == null)
				{
					return;
				}

				_plugin = e.NewValue as ADCDashboardPlugin;

				if (_plugin == null)
				{
					return;
				}

				_plugin.NotifyGUI += new EventHandler<Voyager.DashboardPluginSupport.NotifyGUIEventArgs>(_plugin_NotifyGUICommand);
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

		void _plugin_NotifyGUICommand(object sender, Voyager.DashboardPluginSupport.NotifyGUIEventArgs e)
		{
			const string traceMethod = "ADCGUI._plugin_NotifyGUICommand";
			AgtVoyTrace.TraceMe.Entry(3, traceMethod);
			try
			{

				ControlTemplate icon;
				// The ResourceDictionary indexer gives null for a missing key, and that null is
				// then set as the icon; a value of another type makes the cast throw, and the
				// exception is traced and rethrown.
				icon = (ControlTemplate)this.Resources["Icon"];
				_plugin.SetDeviceHeaderInformation.DeviceIcon = icon;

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
		#region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises PropertyChanged with the given name, and does nothing when there are no
		/// subscribers.
		/// </summary>
		protected void OnPropertyChanged(string propName)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propName));
			}
		}
		#endregion
	}
}
