/*
 * Code-behind for the dashboard's main user control; the constructor only loads its XAML-defined
 * content through InitializeComponent, and the visual structure lives in the markup.
 */
namespace Agilent.RapidControl.StatusDashboard
{
    using System.CodeDom.Compiler;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Effects;

    /// <summary>
    /// Interaction logic for RCStatusDashboardControl.xaml
    /// </summary>
    public partial class RCStatusDashboardControl : UserControl
    {
        #region Constructors (1) 

        public RCStatusDashboardControl()
        {
            InitializeComponent();
        }

        #endregion Constructors 
    }
}
