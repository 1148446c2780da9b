/*
 * Entry point: turns on visual styles, then runs Form_study_Creator on the STA thread until that
 * form closes.
 */
using System;
using System.Windows.Forms;

namespace Agilent.MassSpectrometry.LCMSAcquisition.StudyCreatorEnabler
{
    static class Program
    {
        /// <summary>Shows the study creator enabler.</summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new Form_study_Creator());
        }
    }
}
