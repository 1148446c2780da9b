using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Resources;
using System.Windows.Resources;
using System;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TELBEZODevImg
{
    public partial class ViewPlateAssignment : Window
    {
        /// <summary>
        /// InitializeComponent creates the TELBEZOPlateAssignment resource, which copies the static
        /// data source at that moment, so the source must be set before the window is built.
        /// </summary>
        public ViewPlateAssignment()
        {
            const string methodName = "ViewPlateAssignment.ViewPlateAssignment";
            const int traceLevel = 3;
            TraceMe.Entry(traceLevel, methodName);
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(traceLevel, methodName, ex.ToString());
                throw ex;
            }
            finally
            {
                TraceMe.Exit(traceLevel, methodName);
            }
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
     }
}
