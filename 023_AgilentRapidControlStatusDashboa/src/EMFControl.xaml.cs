/*
 * Code-behind of a user control that only loads its XAML markup and exposes an EMFStateEnum State
 * dependency property, which defaults to Unspecified.
 */
using System.Windows;
using System.Windows.Controls;
using Agilent.RapidControl.StatusDashboard.Dashboard;
using Agilent.RapidControl.StatusDashboard.Resources;


namespace Agilent.RapidControl.StatusDashboard
{
    /// <summary>
    /// Interaction logic for EMFControl.xaml
    /// </summary>
    public partial class EMFControl : UserControl
    {
        public EMFControl()
        {
            // Builds the element tree from the XAML; named child elements exist only after this
            // call.
            InitializeComponent();
        }

        public EMFStateEnum State
        {
            get { return (EMFStateEnum)GetValue(StateProperty); }
            set { SetValue(StateProperty, value); }
        }

        /// <summary>
        /// Registered on EMFControl, so each instance keeps its own State value.
        /// </summary>
        public static readonly DependencyProperty StateProperty = DependencyProperty.Register("State", typeof(EMFStateEnum), typeof(EMFControl), new UIPropertyMetadata(EMFStateEnum.Unspecified));
    }
}
