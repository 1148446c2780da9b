/*
 * Drives a modal dialog that lists the modules of the given plug-in containers. The constructor
 * snapshots the containers, logs a registry value about WPF hardware acceleration, binds the close
 * and print commands and sets the two text visibilities. It then shows the window modally with
 * itself as DataContext, so it returns only after the window closes. The close command reaches
 * Window.Close through a private event, and printing sends a bound Visual to the system print
 * dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Agilent.RapidControl.ConfigInterfaces;
using Agilent.RapidControl.StatusDashboard.Resources;
using Agilent.Shared.CustomEnterpriseLogging;

namespace Agilent.RapidControl.StatusDashboard
{
    public class ModulesListDialogViewModel : ViewModelBase
    {
        public static RoutedCommand CloseModulesDialogCommand = new RoutedCommand();
        public static RoutedCommand PrintModulesDialogCommand = new RoutedCommand();

        private readonly List<PluginViewModel> m_pluginContainerViewModels;

        private Visibility m_offlineTextVisibility;
        private Visibility m_additionalInfoVisibility;
        private readonly string m_instrumentName;
        /// <summary>
        /// The only subscriber is the lambda that closes this instance's window.
        /// </summary>
        private event EventHandler<EventArgs> m_closeModulesDialogEvent;

        /// <summary>
        /// The constructor blocks in ShowDialog, so the instance returned here belongs to a dialog
        /// that is already closed.
        /// </summary>
        internal static ModulesListDialogViewModel Create(IEnumerable<PluginViewModel> plugInContainers, DeviceOverallStateEnum deviceOverallStateEnum, string instrumentName)
        {
            return new ModulesListDialogViewModel(plugInContainers, deviceOverallStateEnum, instrumentName);
        }

        public ModulesListDialogViewModel(IEnumerable<PluginViewModel> plugInContainers, DeviceOverallStateEnum deviceOverallStateEnum, string instrumentName)
        {
            DumpHardwareAccelerationRegistryKey();

            // Copies into a new list, so later changes to the caller's collection do not alter the
            // rows of the open dialog.
            m_pluginContainerViewModels = new List<PluginViewModel>(plugInContainers);

            m_instrumentName = instrumentName;

            RegisterCommand(CloseModulesDialogCommand, param => CanCloseModulesDialogCommand, CloseModulesDialog);
            RegisterCommand(PrintModulesDialogCommand, param => CanPrintModulesDialogCommand, PrintModulesDialog);

            // Hidden still reserves layout space for the offline text, while the additional-info
            // text uses Collapsed and takes no space.
            if (deviceOverallStateEnum == DeviceOverallStateEnum.Offline)
            {
                OfflineTextVisibility = Visibility.Visible;
            }
            else
            {
                OfflineTextVisibility = Visibility.Hidden;
            }

            AdditionalInfoVisibility = GetAdditionalInfoTextVisibility(m_pluginContainerViewModels);


            // All bound properties are set before this point, because ShowDialog blocks until the
            // window closes.
            ModuleListDlg window = new ModuleListDlg();

            // Hide the dialog once the command has been executed
            m_closeModulesDialogEvent += (e, s) => window.Close();

            // Display the window
            window.DataContext = this;
            window.ShowDialog();
        }

        protected bool CanCloseModulesDialogCommand
        {
            get { return true; }
        }

        /// <summary>
        /// Raising the event runs the closing lambda; with no subscriber nothing happens.
        /// </summary>
        protected void CloseModulesDialog(object param)
        {
            if (m_closeModulesDialogEvent != null)
            {
                m_closeModulesDialogEvent(this, EventArgs.Empty);
            }
        }

        protected bool CanPrintModulesDialogCommand
        {
            get { return true; }
        }

        protected void PrintModulesDialog(object param)
        {
            // The command parameter must be the table's Visual; any other value is ignored and
            // nothing prints.
            Visual modulesTable = param as Visual;
            if (modulesTable != null)
            {
                OnPrintDialog(modulesTable);
            }
        }

        private static void OnPrintDialog(Visual modulesTable)
        {
            try
            {
                PrintDialog printDialog = new PrintDialog();

                // Only a confirmed dialog returns true; cancelling or closing it prints nothing.
                bool? showPrintDialogFlag = printDialog.ShowDialog();

                if (showPrintDialogFlag == true && showPrintDialogFlag.HasValue)
                {
                    printDialog.PrintVisual(modulesTable, Resources.Resources.resModuleList);
                }
            }
            catch (Exception exception)
            {
                // Any failure while showing the print dialog or printing is logged with its stack
                // trace and shown in an error box, so it does not leave this method.
                CustomLogger.AddErrorLog(string.Format("Exception while printing the Module List Dialog; Message: {0}; StackTrace {1}", exception.Message, exception.StackTrace));
                MessageBox.Show(exception.Message,Resources.Resources.resModuleList,MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Is used in dlg xaml
        /// </summary>
        public IEnumerable<TitleBarViewModel> TitleBarViewModel
        {
            // Builds a new list on every read, in the same order as the stored containers.
            get { return m_pluginContainerViewModels.ConvertAll(pluginContainerViewModel => pluginContainerViewModel.TitleBarViewModel); }
        }

        public string DialogTitle
        {
            get { return m_instrumentName; }
        }

        public Visibility OfflineTextVisibility
        {
            get { return m_offlineTextVisibility; }
            set
            {
                if (m_offlineTextVisibility != value)
                {
                    m_offlineTextVisibility = value;
                    OnPropertyChanged("OfflineTextVisibility");
                }
            }
        }

        public Visibility AdditionalInfoVisibility
        {
            get { return m_additionalInfoVisibility; }
            set
            {
                if (m_additionalInfoVisibility != value)
                {
                    m_additionalInfoVisibility = value;
                    OnPropertyChanged("AdditionalInfoVisibility");
                }
            }
        }

        private static Visibility GetAdditionalInfoTextVisibility(IEnumerable<PluginViewModel> pluginContainerViewModels)
        {
            // Returns Visible as soon as one module or submodule has an additional description,
            // and skips a null SubModuleDescriptions. Example: two modules without descriptions,
            // where the second has one submodule with one description, gives Visible. With none at
            // all it gives Collapsed.
            foreach (PluginViewModel pluginContainerViewModel in pluginContainerViewModels)
            {
                if (pluginContainerViewModel.PlugIn.DeviceHeaderInformation.ModuleDescription.AdditionalDescriptions.Length > 0)
                {
                    return Visibility.Visible;
                }
                if (pluginContainerViewModel.PlugIn.DeviceHeaderInformation.SubModuleDescriptions != null)
                {
                    foreach (IRCConfigModuleDescriptionDriverVersion driverDescription in pluginContainerViewModel.PlugIn.DeviceHeaderInformation.SubModuleDescriptions)
                    {
                        if (driverDescription.AdditionalDescriptions.Length > 0)
                        {
                            return Visibility.Visible;
                        }
                    }   
                }
            }
            return Visibility.Collapsed;
        }

        /// <summary>
        /// Checks if hardware acceleration is enabled for wpf, duplicates what MS tester execution uses.
        /// For one of the performance issues.
        /// </summary>
        private static void DumpHardwareAccelerationRegistryKey()
        {
            // The result is only logged; any exception while reading the registry is logged and
            // swallowed, so the dialog still opens.
            try
            {
                Microsoft.Win32.RegistryKey curUser = Microsoft.Win32.Registry.CurrentUser;
                Microsoft.Win32.RegistryKey avalonGraphicSubKey = curUser.OpenSubKey(@"Software\Microsoft\Avalon.Graphics");
                if (null == avalonGraphicSubKey)
                {
                    CustomLogger.AddDebugLog(string.Format("Graphics Hardware Acceleration enabled: {0} not found", avalonGraphicSubKey), LoggingPriorities.Low);
                }
                else
                {
                    object subKeyValue = avalonGraphicSubKey.GetValue("DisableHWAcceleration");
                    if (subKeyValue != null)
                    {
                        CustomLogger.AddDebugLog(string.Format("Graphics Hardware Acceleration: found {0} value is {1}", "DisableHWAcceleration", subKeyValue), LoggingPriorities.Low);
                    }
                    else
                    {
                        CustomLogger.AddDebugLog(string.Format("Graphics Hardware Acceleration enabled: {0} value not found", "DisableHWAcceleration"), LoggingPriorities.Low);
                    }
                }
            }
            catch(Exception e)
            {
                CustomLogger.AddExceptionLog(e);
            }
        }
    }
}
