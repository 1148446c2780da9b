using System;
using System.IO;
using System.Windows.Forms;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtStudyInfoRW;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtStudySystemWizardDefinitions;
using Agilent.MSAcquisition.MelviVan;
using Tests.P063;
using Xunit;

namespace Tests.P060
{
    /// <summary>Plays the study wizard (090): loads the optimizer page from its assembly by class name, as the wizard's
    /// page configuration names it, and hands it the study data, with the optimizer's homes (063's test homes) in temp folders.</summary>
    public class OptimizerInputWizardTests : IDisposable
    {
        readonly string dir = TestUtil.TempDir();

        public void Dispose() { TestUtil.RestoreRegistry(); }

        IAgtStudyWizardPage Load(IAgtStudyDataAccessor accessor, out UserControl control)
        {
            control = (UserControl)Activator.CreateInstanceFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "OptimizerInputWizard.dll"),
                "Agilent.MassSpectrometry.Optimator.OptimizerInputWizard").Unwrap();
            var page = (IAgtStudyWizardPage)control;
            page.Initialize(ref accessor);
            return page;
        }

        [Fact]
        public void WithoutTheQQQTheExecutorFailsAndThePageRefusesItsEmptyEntries()
        {
            OptimizerHomes.Create();
            IAgtStudyDataAccessor accessor = new AgtStudyDataAccessor();
            string xml = "";
            accessor.Get("StudyInfo", ref xml);
            IAgtStudyInfoRW info = new AgtStudyInfoRW();
            info.LoadStudyXML(xml);
            info.SetStudyInfoField("StudyType", "StudyWizard");
            info.SetStudyInfoField("StudyName", "S1");
            info.SetStudyInfoField("StudyPath", dir);
            info.SetStudyInfoField("StudyCreatorPath", dir);
            info.GetStudyXML(out xml);
            accessor.Set("StudyInfo", xml);
            UserControl control;
            IAgtStudyWizardPage page = Load(accessor, out control);
            try
            {
                string error;
                Assert.True(page.ReadData(out error), error);
                // The page starts the executor online: with no QQQ driver the optimizer's Init throws and the page is left unset.
                Assert.Null(TestUtil.Get(control, "m_pVoyagerAdaptor"));
                bool valid = page.Validate(out error);
                Assert.False(valid);
            }
            finally
            {
                page.Release();
                control.Dispose();
            }
        }
    }
}
