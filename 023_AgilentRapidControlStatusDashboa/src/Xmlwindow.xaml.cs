/*
 * Window whose content comes entirely from its XAML; DeviceStatusXmlViewModel creates it, assigns
 * itself as DataContext, shows it and closes it.
 */
namespace Agilent.RapidControl.StatusDashboard
{
    using Agilent.RapidControl.UI.DashboardPlugInInterfaces;
    using System.CodeDom.Compiler;
    using System.Windows;
    using System.Xml.Serialization;

    /// <summary>
    /// Interaction logic for DeviceStatusXmlWindow.xaml
    /// </summary>
    public partial class DeviceStatusXmlWindow : Window
    {
        #region Constructors (1) 

        public DeviceStatusXmlWindow()
        {
            InitializeComponent();
        }

        #endregion Constructors 
    }
}
