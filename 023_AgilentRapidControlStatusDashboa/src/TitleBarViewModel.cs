/*
 * Presents a plugin's device header information as a title bar view model and carries out the
 * title bar commands. The constructor copies the plugin's header into a private tree of nested
 * helper view models and copies it again into the same tree whenever the plugin raises
 * HeaderInformationChangedEvent, so the top-level copies persist and only their values change.
 * Pane visibility flows the other way: setting PluginAreaVisibility updates the copy, switches
 * which of the maximize and minimize buttons is visible and writes the value back to the plugin's
 * header. Minimizing is passed on as an event, and help goes to the plugin only when it supports
 * it.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Input;
using Agilent.RapidControl.ConfigInterfaces;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.KeyValueInterfaces;
using Agilent.RapidControl.UI.DashboardPlugInInterfaces;

namespace Agilent.RapidControl.StatusDashboard
{
	#region TitleBarViewModel
	public class TitleBarViewModel :  ViewModelBase, ITitleBarIconizationViewModel
	{
		// public commands used by the controls of the ViewModel itself
		public static readonly RoutedCommand ShowUpperAndLowerPaneCommand = new RoutedCommand();
		public static readonly RoutedCommand ShowUpperPaneOnlyCommand = new RoutedCommand();
		public static readonly RoutedCommand MinimizePlugInCommand = new RoutedCommand();
		public static readonly RoutedCommand ShowHelpCommand = new RoutedCommand();

		// private members
		readonly MyTitleBarViewModel m_titleBarViewModel;
		/// <summary>
		/// Kept to write pane visibility changes back to the plugin; the view model's own
		/// properties read from m_titleBarViewModel instead.
		/// </summary>
		private readonly IRCDeviceHeaderInformation m_plugInHeaderInformation;
		/// <summary>
		/// Null when the plugin does not implement IRCStatusDashboardPlugInHelp, which is what
		/// disables the help command.
		/// </summary>
		private readonly IRCStatusDashboardPlugInHelp m_helpTarget;
		readonly PluginViewModel m_pluginViewModel;

		#region nested class MyTitleBarViewModel
		/// <summary>
		/// Private snapshot of the plugin's header information; CopyFrom refreshes it in place and
		/// the outer properties return its values.
		/// </summary>
		private class MyTitleBarViewModel : ViewModelBase, 
			                                IRCDeviceHeaderInformation
		{
			private object m_deviceIcon;
			private PluginAreaVisibilityEnum m_pluginAreaVisibility;

			readonly MyModuleDescription m_moduleDescription = new MyModuleDescription();
			readonly SubModuleDescriptionsType m_subModuleDescriptions = new SubModuleDescriptionsType();


			#region .ctor
			public MyTitleBarViewModel(IRCDeviceHeaderInformation deviceHeaderInformation)
			{
				CopyFrom(deviceHeaderInformation);
			}
			#endregion .ctor

			#region CopyFrom
			internal void CopyFrom(IRCDeviceHeaderInformation deviceHeaderInformation)
			{
				DeviceIcon = deviceHeaderInformation.DeviceIcon;
				// Written straight to the field, not through the notifying setter, so a header
				// update raises no PluginAreaVisibility notification and does not change the
				// buttons.
				m_pluginAreaVisibility = deviceHeaderInformation.PluginAreaVisibility;
				m_moduleDescription.CopyFrom(deviceHeaderInformation.ModuleDescription);
				// A null sub-module list leaves the previously copied sub-module entries as they
				// were.
				if (deviceHeaderInformation.SubModuleDescriptions != null)
				{
					m_subModuleDescriptions.CopyFrom(deviceHeaderInformation.SubModuleDescriptions);
				}
			}
			#endregion CopyFrom

			#region IRCDeviceHeaderInformation Members
			public object DeviceIcon
			{
				get
				{
					return m_deviceIcon;
				}

				private set
				{
					SetProperty(ref m_deviceIcon, value, "DeviceIcon");
				}
			}

			public IRCConfigModuleDescriptionDriverVersion ModuleDescription
			{
				get
				{
					return m_moduleDescription;
				}
			}

			public IRCConfigModuleDescriptionDriverVersion[] SubModuleDescriptions
			{
				get
				{
					return m_subModuleDescriptions.Descriptions;
				}

			}
			public PluginAreaVisibilityEnum PluginAreaVisibility
			{
				get
				{
					return m_pluginAreaVisibility;
				}
				set
				{
					if (m_pluginAreaVisibility != value)
					{
						m_pluginAreaVisibility = value;
						OnPropertyChanged("PluginAreaVisibility");
					}
				}
			}
			#endregion IRCDeviceHeaderInformation Members
		}
		#endregion nested class MyTitleBarViewModel

		#region nested class MyModuleDescription
		/// <summary>
		/// Copy of one module description; CopyFrom can be called again on the same instance, so
		/// references already handed out see the new values.
		/// </summary>
		private class MyModuleDescription : ViewModelBase, IRCConfigModuleDescriptionDriverVersion
		{
			#region member fields
			private string m_firmwareRevision;
			private string m_moduleDisplayName;
			private string m_moduleID;
			private string m_serialNumber;
			private string m_vendor;
			private string m_driverVersion;
			readonly AdditionalDescriptionsType m_additionalHeaderInformation = new AdditionalDescriptionsType();
			readonly ConnectionInfoDataHelper m_connectionInfo = new ConnectionInfoDataHelper();
			#endregion member fields

			#region CopyFrom
			/// <summary>
			/// Null strings become empty strings, so readers such as the iconization
			/// ModuleDisplayName never get null from this copy.
			/// </summary>
			internal void CopyFrom(IRCConfigModuleDescriptionDriverVersion source)
			{
				m_additionalHeaderInformation.CopyFrom(source.AdditionalDescriptions);
				m_connectionInfo.CopyFrom(source.ConnectionInfo);
				FirmwareRevision = source.FirmwareRevision == null ? string.Empty : source.FirmwareRevision;
				ModuleDisplayName = source.ModuleDisplayName == null ? string.Empty : source.ModuleDisplayName;
				ModuleID = source.ModuleID == null ? string.Empty : source.ModuleID;
				SerialNumber = source.SerialNumber == null ? string.Empty : source.SerialNumber;
				Vendor = source.Vendor == null ? string.Empty : source.Vendor;
				DriverVersion= source.DriverVersion == null ? string.Empty : source.DriverVersion;
			}
			#endregion CopyFrom

			#region IRCConfigModuleDescription Members

			public IRCKeyValueString[] AdditionalDescriptions
			{
				get
				{
					return m_additionalHeaderInformation.Information;
				}
			}

			public IRCConnectionInfo ConnectionInfo
			{
				get
				{
					return m_connectionInfo;
				}
			}
			public string FirmwareRevision
			{
				get
				{
					return m_firmwareRevision;
				}

				private set
				{
					SetProperty(ref m_firmwareRevision, value, "FirmwareRevision");
				}
			}
			public string ModuleDisplayName
			{
				get
				{
					return m_moduleDisplayName;
				}

				private set
				{
					SetProperty(ref m_moduleDisplayName, value, "ModuleDisplayName");
				}
			}
			public string ModuleID
			{
				get
				{
					return m_moduleID;
				}

				private set
				{
					SetProperty(ref m_moduleID, value, "ModuleID");
				}
			}
			public string SerialNumber
			{
				get
				{
					return m_serialNumber;
				}

				private set
				{
					SetProperty(ref m_serialNumber, value, "SerialNumber");
				}
			}
			public string Vendor
			{
				get
				{
					return m_vendor;
				}

				private set
				{
					SetProperty(ref m_vendor, value, "Vendor");
				}
			}

			public string DriverVersion
			{
				get
				{
					return m_driverVersion;
				}
				private set 
				{
					this.SetProperty(ref m_driverVersion, value, "DriverVersion");
				}
			}
			#endregion IRCConfigModuleDescription Members
		}
		#endregion nested class MyModuleDescription

		#region nested class KeyValueStringHelper
		/// <summary>
		/// Mutable key/value pair with notifying setters, which lets AdditionalDescriptionsType
		/// update values in place.
		/// </summary>
		private class KeyValueStringHelper : ViewModelBase, IRCKeyValueString
		{
			private string m_id;
			private string m_value;

			public KeyValueStringHelper(string key, string value)
			{
				m_id = key;
				m_value = value;
			}

			#region IRCKeyValue
			public string ID
			{
				get
				{
					return m_id;
				}
				set
				{
					SetProperty(ref m_id, value, "ID");
				}
			}

			public string Value
			{
				get
				{
					return m_value;
				}
				set
				{
					SetProperty(ref m_value, value, "Value");
				}
			}
			#endregion IRCKeyValue
		}
		#endregion nested class KeyValueStringHelper

		#region nested class AdditionalDescriptionsType
		private class AdditionalDescriptionsType : ViewModelBase
		{
			private readonly System.Collections.ObjectModel.ObservableCollection<KeyValueStringHelper> m_keyValuePairs =
				new System.Collections.ObjectModel.ObservableCollection<KeyValueStringHelper>();


			/// <summary>
			/// Updates in place only when the counts match and every source ID is found; otherwise
			/// rebuilds. E.g. held [A=1, B=2] with source [A=5, B=6] updates both helpers; source
			/// [A=5, C=6] updates A, fails on C and rebuilds as [A=5, C=6]. With repeated IDs the
			/// lookup always finds the first match, so held [A=1, A=2] with source [A=5, A=6] ends
			/// as [A=6, A=2].
			/// </summary>
			internal void CopyFrom(IRCKeyValueString[] iRCKeyValueString)
			{
				if (m_keyValuePairs.Count != iRCKeyValueString.Length)
				{
					ResetList(iRCKeyValueString);
				}
				else
				{
					foreach (var keyValuePair in iRCKeyValueString)
					{
						// A missing ID means the sets differ although the counts match, so the
						// in-place update is abandoned.
						var valuePair = TryGetValuePair(keyValuePair.ID);
						if (valuePair == null)
						{
							ResetList(iRCKeyValueString);
							break;
						}
						valuePair.Value = keyValuePair.Value;
					}
				}
			}

			/// <summary>
			/// Discards the old helper objects, so items from an earlier Information read no longer
			/// follow later updates.
			/// </summary>
			private void ResetList(System.Collections.Generic.IEnumerable<IRCKeyValueString> iRCKeyValueString)
			{
				m_keyValuePairs.Clear();
				foreach (var keyValuePair in iRCKeyValueString)
				{
					m_keyValuePairs.Add(new KeyValueStringHelper(keyValuePair.ID, keyValuePair.Value));
				}
			}

			/// <summary>
			/// Returns a fresh array on each read, holding the live helper objects rather than
			/// copies of them.
			/// </summary>
			public IRCKeyValueString[] Information
			{
				get
				{
					var infoPair = new KeyValueStringHelper[m_keyValuePairs.Count];
					m_keyValuePairs.CopyTo(infoPair, 0);
					return infoPair;
				}
			}

			/// <summary>
			/// Linear search by exact, case-sensitive ID; returns the first match or null.
			/// </summary>
			private KeyValueStringHelper TryGetValuePair(string key)
			{
				foreach (var keyValuePair in m_keyValuePairs)
				{
					if (keyValuePair.ID == key)
					{
						return keyValuePair;
					}
				}
				return null;
			}
		}
		#endregion nested class AdditionalDescriptionsType

		#region nested class ConnectionInfoDataHelper
		/// <summary>
		/// Connection details are copied as they are, nulls included, each through a notifying
		/// setter.
		/// </summary>
		private class ConnectionInfoDataHelper : ViewModelBase, IRCConnectionInfo
		{
			private string m_ipAddress;
			private string m_details;
			private bool m_sharedPort;
			private string m_subAddress;
			private string m_type;

			internal void CopyFrom(IRCConnectionInfo iRCConnectionInfo)
			{
				Address = iRCConnectionInfo.Address;
				Details = iRCConnectionInfo.Details;
				SharedPort = iRCConnectionInfo.SharedPort;
				SubAddress = iRCConnectionInfo.SubAddress;
				Type = iRCConnectionInfo.Type;
			}

			public string Address
			{
				get
				{
					return m_ipAddress;
				}
				set
				{
					SetProperty(ref m_ipAddress, value, "Address");
				}
			}

			public string Details
			{
				get
				{
					return m_details;
				}
				set
				{
					SetProperty(ref m_details, value, "Details");
				}
			}

			public bool SharedPort
			{
				get
				{
					return m_sharedPort;
				}
				set
				{
					SetProperty(ref m_sharedPort, value, "SharedPort");
				}
			}

			public string SubAddress
			{
				get
				{
					return m_subAddress;
				}
				set
				{
					SetProperty(ref m_subAddress, value, "SubAddress");
				}
			}

			public string Type
			{
				get
				{
					return m_type;
				}
				set
				{
					SetProperty(ref m_type, value, "Type");
				}
			}
		}
		#endregion nested class ConnectionInfoDataHelper

		#region nested class SubModuleDescriptionsType
		/// <summary>
		/// Unlike the other helpers this raises no notifications of its own; each CopyFrom replaces
		/// every description object with a new one.
		/// </summary>
		private class SubModuleDescriptionsType
		{
			private readonly System.Collections.ObjectModel.ObservableCollection<MyModuleDescription> m_subModuleDescriptions =
				new System.Collections.ObjectModel.ObservableCollection<MyModuleDescription>();


			/// <summary>
			/// A fresh array on each read; its objects stop being the held ones after the next
			/// CopyFrom.
			/// </summary>
			public IRCConfigModuleDescriptionDriverVersion[] Descriptions
			{
				get
				{
					var packedModuleDescription = new MyModuleDescription[m_subModuleDescriptions.Count];
					m_subModuleDescriptions.CopyTo(packedModuleDescription, 0);
					return packedModuleDescription;
				}
			}

			internal void CopyFrom(System.Collections.Generic.IEnumerable<IRCConfigModuleDescriptionDriverVersion> subModuleDescriptions)
			{
				// for each call, clear everything and then rebuild.
				m_subModuleDescriptions.Clear();

				foreach (var moduleDescription in subModuleDescriptions)
				{
					var myModuleDescription = new MyModuleDescription();
					myModuleDescription.CopyFrom(moduleDescription);
					m_subModuleDescriptions.Add(myModuleDescription);
				}
			}
		}
		#endregion nested class SubModuleDescriptionsType

		/// <summary>
		/// Starts collapsed, while the minimize field starts as Visible, the zero value of
		/// Visibility, until the constructor calls UpdateMinimizeMaximizeButtons.
		/// </summary>
		private System.Windows.Visibility m_maximizeButtonVisibility = System.Windows.Visibility.Collapsed;
        private System.Windows.Visibility m_minimizeButtonVisibility;

		#region .ctor
		/// <summary>
		/// Order matters: the header copy must exist before UpdateMinimizeMaximizeButtons reads
		/// PluginAreaVisibility from it, and m_plugInHeaderInformation must be set before any
		/// PluginAreaVisibility notification writes back to it.
		/// </summary>
		public TitleBarViewModel(PluginViewModel pluginViewModel)
		{
			m_pluginViewModel = pluginViewModel;
			m_plugInHeaderInformation = pluginViewModel.PlugIn.DeviceHeaderInformation;
			m_helpTarget = pluginViewModel.PlugIn as IRCStatusDashboardPlugInHelp;

			// Copies the header here, so every property has data before any command or event can
			// run.
			m_titleBarViewModel = new MyTitleBarViewModel(pluginViewModel.PlugIn.DeviceHeaderInformation);
			m_pluginViewModel.PropertyChanged += m_pluginViewModel_PropertyChanged;

			// Show-status is decided and carried out by the plugin view model; the title bar only
			// forwards it.
			RegisterCommand(PluginViewModel.ShowStatusCommand,
							(object param) => pluginViewModel.CanShowStatusCommand,
							(object param) => pluginViewModel.ShowStatus(param));

			RegisterCommand(ShowUpperAndLowerPaneCommand,
							(object param) => CanShowUpperAndLowerPane,
							(object param) => ShowUpperAndLowerPane(param));
			RegisterCommand(ShowUpperPaneOnlyCommand,
							(object param) => CanShowUpperPaneOnlyCommand,
							(object param) => ShowUpperPaneOnly(param));
			RegisterCommand(MinimizePlugInCommand,
							(object param) => CanMinimizePlugInCommand,
							(object param) => MinimizePlugIn(param));
			RegisterCommand(ShowHelpCommand,
							(object param) => CanShowHelpCommand,
							(object param) => ShowHelp(param));

			// Each header change copies into the same snapshot; the sender is cast to
			// IRCStatusDashboardPlugIn, so the event has to be raised with the plugin as sender.
			pluginViewModel.PlugIn.HeaderInformationChangedEvent += (s, e) => Update(((IRCStatusDashboardPlugIn)s).DeviceHeaderInformation);
			// Sets the button pair from the copied visibility; any value other than the two
			// handled ones keeps the defaults, maximize collapsed and minimize visible.
			UpdateMinimizeMaximizeButtons(PluginAreaVisibility);
			this.Update(pluginViewModel.PlugIn.DeviceHeaderInformation);
		}
		#endregion .ctor

		private void Update(IRCDeviceHeaderInformation headerInformation)
		{
			m_titleBarViewModel.CopyFrom(headerInformation);
		}

		#region ITitleBarViewModel Members

		public object DeviceIcon
		{
			get
			{
				return m_titleBarViewModel.DeviceIcon;
			}
		}

		public IRCConfigModuleDescriptionDriverVersion ModuleDescription
		{
			get
			{
				return m_titleBarViewModel.ModuleDescription;

			}
		}

		public IRCConfigModuleDescriptionDriverVersion[] SubModuleDescriptions
		{
			get
			{
				return m_titleBarViewModel.SubModuleDescriptions;
			}
		}

		public PluginAreaVisibilityEnum PluginAreaVisibility
		{
			get
			{
				return m_titleBarViewModel.PluginAreaVisibility;
			}
			// A new value goes through OnPropertyChanged, which updates the buttons and writes the
			// value back to the plugin header; an equal value does nothing.
			set
			{
				if (m_titleBarViewModel.PluginAreaVisibility != value)
				{
					m_titleBarViewModel.PluginAreaVisibility = value;
					OnPropertyChanged("PluginAreaVisibility");
				}
			}
		}

		/// <summary>
		/// Always true, like the other pane and minimize commands; only the help command can be
		/// disabled.
		/// </summary>
		protected static bool CanShowUpperAndLowerPane
		{
			get
			{
				return true;
			}
		}
		/// <summary>
		/// The parameter is ignored; both pane commands only set PluginAreaVisibility.
		/// </summary>
		protected void ShowUpperAndLowerPane(object param)
		{
			PluginAreaVisibility = PluginAreaVisibilityEnum.ShowPluginAreaAndStatusBar;
		}

		protected static bool CanShowUpperPaneOnlyCommand
		{
			get
			{
				return true;
			}
		}
		protected void ShowUpperPaneOnly(object param)
		{
			PluginAreaVisibility = PluginAreaVisibilityEnum.ShowPluginAreaOnly;
		}

		/// <summary>
		/// True when the plugin implements IRCStatusDashboardPlugInHelp; CanShowHelpCommand returns
		/// the same value.
		/// </summary>
		public bool IsHelpSupported
		{
			get
			{
				return m_helpTarget != null;
			}
		}

		/// <summary>
		/// Read live from the plugin view model; its change notification is relayed by
		/// m_pluginViewModel_PropertyChanged.
		/// </summary>
		public bool IsIconizingSupported
		{
			get
			{
				return m_pluginViewModel.IsIconizingSupported;
			}
		}

		public event EventHandler<EventArgs> MinimizePlugInContainerEvent;

		/// <summary>
		/// Relays only IsIconizingSupported, since this class passes that property straight through
		/// and would otherwise never notify a change of it.
		/// </summary>
		private void m_pluginViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "IsIconizingSupported")
			{
				OnPropertyChanged("IsIconizingSupported");
			}
		}

		protected static bool CanMinimizePlugInCommand
		{
			get
			{
				return true;
			}
		}
		/// <summary>
		/// Minimizing is not done here: subscribers to MinimizePlugInContainerEvent carry it out,
		/// and with none the command has no effect.
		/// </summary>
		protected void MinimizePlugIn(object param)
		{
			OnMinimizePlugIn();
		}

		private void OnMinimizePlugIn()
		{
			if (MinimizePlugInContainerEvent != null)
			{
				MinimizePlugInContainerEvent(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Every notification of this class passes through here, the button visibilities included,
		/// but only PluginAreaVisibility has side effects.
		/// </summary>
		protected override void OnPropertyChanged(string name)
		{
			base.OnPropertyChanged(name);
			if (name == "PluginAreaVisibility")
			{
				UpdateMinimizeMaximizeButtons(PluginAreaVisibility);

				// Also write the new PluginAreaVisibility back to the IRCDeviceHeaderInformation
				m_plugInHeaderInformation.PluginAreaVisibility = PluginAreaVisibility;
			}
		}


		protected bool CanShowHelpCommand
		{
			get
			{
				return IsHelpSupported;
			}
		}
		protected void ShowHelp(object param)
		{
			OnShowHelp();
		}

		/// <summary>
		/// Runs through ShowHelpCommand, which is enabled only when m_helpTarget is non-null.
		/// </summary>
		private void OnShowHelp()
		{
			m_helpTarget.ShowHelp();
		}

		public System.Windows.Visibility MaximizeButtonVisibility
		{
			get
			{
				return m_maximizeButtonVisibility;
			}
			set
			{
				if (m_maximizeButtonVisibility != value)
				{
					m_maximizeButtonVisibility = value;
					OnPropertyChanged("MaximizeButtonVisibility");
				}
			}
		}

		public System.Windows.Visibility MinimizeButtonVisibility
		{
			get
			{
				return m_minimizeButtonVisibility;
			}
			set
			{
				if (m_minimizeButtonVisibility != value)
				{
					m_minimizeButtonVisibility = value;
					OnPropertyChanged("MinimizeButtonVisibility");
				}
			}
		}


		/// <summary>
		/// Both panes shown gives a visible minimize and a collapsed maximize button, upper pane
		/// only gives the reverse; any other value leaves both buttons as they were.
		/// </summary>
		internal void UpdateMinimizeMaximizeButtons(PluginAreaVisibilityEnum currentPluginAreaVisibility)
		{
			if (currentPluginAreaVisibility == PluginAreaVisibilityEnum.ShowPluginAreaAndStatusBar)
			{
				MaximizeButtonVisibility = System.Windows.Visibility.Collapsed;
				MinimizeButtonVisibility = System.Windows.Visibility.Visible;
			}
			else if (currentPluginAreaVisibility == PluginAreaVisibilityEnum.ShowPluginAreaOnly)
			{
				MaximizeButtonVisibility = System.Windows.Visibility.Visible;
				MinimizeButtonVisibility = System.Windows.Visibility.Collapsed;
			}
		}

		#endregion ITitleBarViewModel Members

		#region ITitleBarIconizationViewModel implementation
		/// <summary>
		/// Explicit implementation for the iconization interface; returns the same icon as the
		/// public DeviceIcon.
		/// </summary>
		object ITitleBarIconizationViewModel.DeviceIcon
		{
			get
			{
				return m_titleBarViewModel.DeviceIcon;
			}
		}

		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		string ITitleBarIconizationViewModel.ModuleDisplayName
		{
			get
			{
				// Comes from the copied description, so it is an empty string rather than null
				// when the plugin supplies no name.
				return ModuleDescription.ModuleDisplayName;
			}
		}
		#endregion ITitleBarIconizationViewModel implementation
	}
	#endregion TitleBarViewModel
}
