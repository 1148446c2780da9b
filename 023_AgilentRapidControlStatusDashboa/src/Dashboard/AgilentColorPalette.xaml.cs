/*
 * Code-behind for a XAML resource dictionary; the constructor's InitializeComponent call loads the
 * resources defined in markup into this dictionary when it is created.
 */
namespace Agilent.RapidControl.StatusDashboard.Dashboard
{
    using System.CodeDom.Compiler;
    using System.Windows;

    /// <summary>
    /// Interaction logic for AgilentColorPalette.xaml
    /// </summary>
    public partial class AgilentColorPalette : ResourceDictionary
    {
        #region Constructors (1) 

        public AgilentColorPalette()
        {
            InitializeComponent();
        }

        #endregion Constructors 
    }
}
