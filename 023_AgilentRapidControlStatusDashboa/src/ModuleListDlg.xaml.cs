/*
 * Code-behind for a dialog that lists modules and can print that list. Two dependency properties
 * carry a title and the visibility of the offline text for the markup to bind to. The close button
 * closes the window. The print button runs the system print dialog and prints the list element;
 * any exception is logged and shown in a message box instead of escaping the handler.
 */
namespace Agilent.RapidControl.StatusDashboard
{
    using Agilent.RapidControl.StatusDashboard.Resources;
    using Agilent.Shared.CustomEnterpriseLogging;
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;

    /// <summary>
    /// Interaction logic for ModuleListDlg.xaml
    /// </summary>
    public partial class ModuleListDlg : Window
    {
        #region Fields (2) 

        /// <summary>
        /// Defaults to an empty string, so the title binding shows nothing until a caller sets it.
        /// </summary>
        public static readonly DependencyProperty DialogTitleProperty = DependencyProperty.Register(
           "DialogTitle", typeof(string), typeof(ModuleListDlg), new UIPropertyMetadata(string.Empty));
        /// <summary>
        /// Starts collapsed, so the offline text takes no layout space unless a caller makes it
        /// visible.
        /// </summary>
        public static readonly DependencyProperty OfflineTextVisibilityProperty = DependencyProperty.Register(
           "OfflineTextVisibility", typeof(Visibility), typeof(ModuleListDlg), new UIPropertyMetadata(Visibility.Collapsed));

        #endregion Fields 

        #region Constructors (1) 

        public ModuleListDlg()
        {
            InitializeComponent();
        }

        #endregion Constructors 

        #region Properties (2) 

        public string DialogTitle
        {
            get { return (string)GetValue(DialogTitleProperty); }
            set { SetValue(DialogTitleProperty, value); }
        }

        public Visibility OfflineTextVisibility
        {
            get { return (Visibility)GetValue(OfflineTextVisibilityProperty); }
            set { SetValue(OfflineTextVisibilityProperty, value); }
        }

        #endregion Properties 

        #region Methods (2) 

        // Private Methods (2) 

        private void OnCloseClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void OnPrintClick(object sender, RoutedEventArgs e)
        {
            try
            {
                PrintDialog printDialog = new PrintDialog();
                Nullable<bool> dialogOk = printDialog.ShowDialog();
                // Nothing prints when the dialog is cancelled or closed, since a false or null
                // result fails this check.
                if ((dialogOk.GetValueOrDefault()) && (dialogOk == true))
                {
                    // Prints the _modulesList element as currently rendered, with the localized
                    // module-list string as the print job description.
                    printDialog.PrintVisual(_modulesList, global::Agilent.RapidControl.StatusDashboard.Resources.Resources.resModuleList);
                }
            }
            catch (Exception ex)
            {
                CustomLogger.AddErrorLog(String.Format("Exception while printing the Module List Dialog; Message: {0}; StackTrace {1}", ex.Message, ex.StackTrace), LoggingPriorities.LOW);
                System.Windows.MessageBox.Show(ex.Message, global::Agilent.RapidControl.StatusDashboard.Resources.Resources.resModuleList, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        #endregion Methods 
    }
}
