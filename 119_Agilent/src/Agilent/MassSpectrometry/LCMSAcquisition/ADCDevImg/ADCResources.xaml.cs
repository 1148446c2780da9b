/*
 * A resource dictionary built from its XAML, used as the plugin's device resources.
 */
using System.Windows;

namespace Agilent.MassSpectrometry.LCMSAcquisition.ADCDevImg
{
	public partial class ADCResources : ResourceDictionary
	{
		public ADCResources()
		{
			InitializeComponent();
		}
	}
}
