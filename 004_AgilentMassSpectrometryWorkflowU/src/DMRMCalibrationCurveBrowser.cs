/*
 * Hosts the calibration curve control in a dialog. Loading the form makes the control load its
 * calibration file, Save makes it save, and Close returns Cancel. A help request opens the
 * acquisition help file at a fixed topic.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.MassSpectrometry.Workflow.Utility
{
    public partial class DMRMCalibrationCurveBrowser : Form
    {
        public DMRMCalibrationCurveBrowser()
        {
            InitializeComponent();
            this.Icon = Utility.Resource.app_ui;
            
        }

        private void DMRMCalibrationCurveBrowser_Load(object sender, EventArgs e)
        {
            calibrationCurveControl.LoadCalibrationFile();
        }

        private void button_Save_Click(object sender, EventArgs e)
        {
            calibrationCurveControl.SaveCalibrationFile();
        }

        private void DMRMCalibrationCurveBrowser_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            string keyword = MSEnvironment.AcqHome + "Help\\EN-US\\acq.chm";
            Help.ShowHelp(this, keyword, HelpNavigator.TopicId, "56739");
        }

    }
}
