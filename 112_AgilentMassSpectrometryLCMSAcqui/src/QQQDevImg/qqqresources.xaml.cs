/*
 * Code-behind for a XAML resource dictionary; its constructor only loads the dictionary's markup
 * through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace Agilent.MassSpectrometry.LCMSAcquisition.QQQDevImg
{
    /// <summary>
    /// Interaction logic for qqqresources.xaml
    /// </summary>
    public partial class QQQResources : ResourceDictionary
    {
        public QQQResources()
        {
            InitializeComponent();
        }
    }
}
