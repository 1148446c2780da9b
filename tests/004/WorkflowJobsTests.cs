/*
 * Each test runs a DMRM workflow job through SingleWorker.Instance.AddJob and then checks what the
 * job left behind: the method XML, the calibration file, the log or the saved options. AddJob's
 * boolean is the job's success, and the results are read straight after it returns. Most tests
 * first point the customer home at a fresh temp folder with QqqMethodFiles.NewCustomerHome, so the
 * files each test checks start empty. The calibration tests build a DataSet and save it. They then
 * check that CalibrationCurveControl shows or deletes it and that CalibrateMethodJob shifts
 * scheduled times by it.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Agilent.MassSpectrometry.Workflow.Utility;
using Infragistics.Win.UltraWinGrid;
using Xunit;

namespace Tests.P004
{
    public class WorkflowJobsTests
    {
        /// <summary>
        /// Loads 192_1.xml under the same backslash-joined name NewMethodFolder wrote, so the file
        /// the job rewrote in place is the one read. It selects segments with the job's own XPath,
        /// so the test and the job count the same nodes.
        /// </summary>
        static XmlNodeList Segments(string methodFolder)
        {
            var doc = new XmlDocument();
            doc.Load(methodFolder + "\\192_1.xml");
            return doc.SelectNodes(DMRMJobBase.xpathScanSegments);
        }

        /// <summary>The job's log: the job writes it after it has closed its window, so it may come a moment later.</summary>
        static string Log(string home)
        {
            // Tries up to 51 reads, 100 ms apart (about five seconds), and returns the first
            // non-empty text.
            for (int i = 0; ; i++)
            {
                try
                {
                    string text = File.ReadAllText(home + "temp\\mstools.log");
                    // On the last try (i == 50) the text is returned even when empty, so the
                    // caller's assertion fails instead of the loop running forever.
                    if (text.Length > 0 || i == 50)
                        return text;
                }
                catch (IOException)
                {
                    // A missing or locked log is retried too, and only the IOException of the last
                    // try reaches the test.
                    if (i == 50)
                        throw;
                }
                System.Threading.Thread.Sleep(100);
            }
        }

        [Fact]
        public void MRM2DMRMJob_SplitsTransitionsIntoDynamicMrmSegments()
        {
            QqqMethodFiles.NewCustomerHome();
            string method = QqqMethodFiles.NewMethodFolder(QqqMethodFiles.MrmMethod);

            // MrmMethod has one scan segment holding transitions A and B, so two segments
            // afterwards means one segment per transition.
            Assert.True(SingleWorker.Instance.AddJob(new MRM2DMRMJob(method)));

            XmlNodeList segments = Segments(method);
            Assert.Equal(2, segments.Count);
            foreach (XmlNode s in segments)
            {
                Assert.Equal("DynamicMRM", s["scanType"].InnerText);
                Assert.NotNull(s["scheduledTime"]);
                // Each new segment must hold exactly one scanElement, and it must be a DynamicMRM
                // segment with a scheduledTime.
                Assert.Single(s.SelectNodes("scanElements/scanElement"));
            }
        }

        [Fact]
        public void QuantReport2DMRMJob_SetsRetentionTimeFromReport_AndWritesLog()
        {
            string home = QqqMethodFiles.NewCustomerHome();
            string method = QqqMethodFiles.NewMethodFolder(QqqMethodFiles.MrmMethod);
            // The job takes the report folder and the method folder, and its converted method is
            // read back from MethodPathOrXML as XML text, not from the file.
            var job = new QuantReport2DMRMJob(QqqMethodFiles.NewQuantReport(), method);

            Assert.True(SingleWorker.Instance.AddJob(job));

            var doc = new XmlDocument();
            doc.LoadXml(job.MethodPathOrXML);
            XmlNode a = doc.SelectNodes(DMRMJobBase.xpathScanSegments)[0];
            Assert.Equal("A", a.SelectSingleNode("scanElements/scanElement/compoundName").InnerText);
            // The report's peak for A lists 100 and 50, the same masses as transition A, and its
            // RetentionTime of 4.2 becomes A's scheduledTime.
            Assert.Equal("4.2", a["scheduledTime"].InnerText);
            Assert.Contains("Compound Updated: A", Log(home));
        }

        [Fact]
        public void QuantReport2DMRMJob_FailsWhenTheReportCannotBeRead()
        {
            QqqMethodFiles.NewCustomerHome();
            // The method is passed as XML text here, not as a folder. The expected false comes
            // from the report that FileShare.None keeps from being read, and AddJob returns false
            // instead of throwing.
            string report = QqqMethodFiles.NewQuantReport();
            // The report still held open by the program writing it.
            using (new FileStream(report + "\\report.results.xml", FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                Assert.False(SingleWorker.Instance.AddJob(new QuantReport2DMRMJob(report, QqqMethodFiles.MrmMethod)));
        }

        [Fact]
        public void CalibrationCurveJob_StoresCurve_ThatTheBrowserShows()
        {
            string home = QqqMethodFiles.NewCustomerHome();
            var job = new CalibrationCurveJob { MethodName = "M.m" };
            // C's OldRetentionTime is 0. Only two curve rows are expected below, so only A's and
            // B's changes are stored.
            job.CompoundChanges = new Dictionary<string, CompoundChange>
            {
                { "a", new CompoundChange { CompoundName = "A", OldRetentionTime = 2.0, NewRetentionTime = 2.5 } },
                { "b", new CompoundChange { CompoundName = "B", OldRetentionTime = 6.0, NewRetentionTime = 6.1 } },
                { "c", new CompoundChange { CompoundName = "C", OldRetentionTime = 0, NewRetentionTime = 3 } },
            };

            Assert.True(SingleWorker.Instance.AddJob(job));

            var ds = new DataSet();
            ds.LoadCalibrationFile();
            // One history row stands for the job's method M.m, and the curve rows under it are for
            // A and B.
            Assert.Single(ds.DMRMCalibrationCurveHistory.Rows);
            Assert.Equal(2, ds.DMRMCalibrationCurve.Rows.Count);
            using (var control = new CalibrationCurveControl())
            {
                control.LoadCalibrationFile();
                // The control keeps its DataSet in a private field, which is read by reflection to
                // see what it loaded from the same calibration file.
                var dataSet = (DataSet)TestUtil.Get(control, "dataSet");
                Assert.Equal("M.m", dataSet.DMRMCalibrationCurveHistory.Rows[0]["methodName"]);
            }
        }

        [Fact]
        public void CalibrationCurveBrowser_DeleteKey_AsksAndDeletesTheSelectedCurve()
        {
            QqqMethodFiles.NewCustomerHome();
            var ds = new DataSet();
            // AddpCalibrationCurve returns the new history row's ID, and the curve rows refer to
            // it. The last value of a row is new minus old: 2.5 − 2.0 = 0.5.
            int a = ds.AddpCalibrationCurve("A.m");
            ds.DMRMCalibrationCurve.AddDMRMCalibrationCurveRow(a, "A", 2.0, 2.5, 0.5);
            ds.DMRMCalibrationCurve.AddDMRMCalibrationCurveRow(ds.AddpCalibrationCurve("B.m"), "B", 6.0, 6.1, 0.1);
            // Saved so that the control, which loads from the file, sees both methods.
            ds.SaveCalibrationFile();
            string asked = null;
            using (var control = new CalibrationCurveControl())
            using (var yes = new Timer { Interval = 150 })
            {
                control.LoadCalibrationFile();
                var grid = (UltraGrid)TestUtil.Get(control, "ultraGrid_CalibrationHistory");
                grid.Rows[0].Selected = true;
                // Delete opens a modal confirmation that blocks OnKeyDown. The timer still ticks
                // inside that box's message loop, so it records the box's text and answers Yes.
                yes.Tick += (s, e) =>
                {
                    Form box = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible);
                    if (box != null) { asked = (string)TestUtil.Get(box, "msgbox_text"); box.DialogResult = DialogResult.Yes; }
                };
                yes.Start();
                // OnKeyDown is protected, so it is called by reflection. It returns only after the
                // timer has answered the box.
                TestUtil.Call(grid, "OnKeyDown", new KeyEventArgs(Keys.Delete));

                var dataSet = (DataSet)TestUtil.Get(control, "dataSet");
                Assert.Contains("A.m", asked);
                Assert.Equal("B.m", grid.Rows.Single().Cells["methodName"].Value);
                // No curve rows remain for A's ID, and the grid keeps only B.m.
                Assert.Empty(dataSet.DMRMCalibrationCurve.Select(DataSet.CalibrationIDFilter(a)));
            }
        }

        [Fact]
        public void CalibrateMethodJob_ShiftsScheduledTimesByStoredCurve()
        {
            QqqMethodFiles.NewCustomerHome();
            var ds = new DataSet();
            int id = ds.AddpCalibrationCurve("M.m");
            // The expected times fit a shift interpolated between the curve points and held at the
            // last point beyond them. At 4 the shift is 0.5 + (4−2)/(6−2)×(0.1−0.5) = 0.3, giving
            // 4.3. At 10, past 6.0, the shift is B's 0.1, giving 10.1.
            ds.DMRMCalibrationCurve.AddDMRMCalibrationCurveRow(id, "A", 2.0, 2.5, 0.5);
            ds.DMRMCalibrationCurve.AddDMRMCalibrationCurveRow(id, "B", 6.0, 6.1, 0.1);
            ds.SaveCalibrationFile();
            string xml = "<MSAcqMethod><timeSegments><timeSegment><scanSegments>" +
                "<scanSegment><scheduledTime>4</scheduledTime></scanSegment>" +
                "<scanSegment><scheduledTime>10</scheduledTime></scanSegment>" +
                "</scanSegments></timeSegment></timeSegments></MSAcqMethod>";
            var job = new CalibrateMethodJob { MethodName = "M.m", MethodPathOrXML = xml };

            Assert.True(SingleWorker.Instance.AddJob(job));

            var doc = new XmlDocument();
            doc.LoadXml(job.MethodPathOrXML);
            XmlNodeList times = doc.SelectNodes("//scheduledTime");
            Assert.Equal("4.3", times[0].InnerText);
            Assert.Equal("10.1", times[1].InnerText);

            // With no curve stored for Other.m, the same XML makes the job fail.
            job = new CalibrateMethodJob { MethodName = "Other.m", MethodPathOrXML = xml };
            Assert.False(SingleWorker.Instance.AddJob(job));
        }

        [Fact]
        public void CompoundName_RemovingATag_CutsThatWholeTagAndKeepsANameWithoutIt()
        {
            // Removing the ISTD tag cuts the whole <istd:…> part and keeps the other tags in
            // order. A name that lacks the tag comes back unchanged.
            Assert.Equal("Codeine<g:Opiates>", CompoundNamingConventions.ISTD.Remove("Codeine<istd:D3-Codeine><g:Opiates>"));
            Assert.Equal("Codeine<g:Opiates>", CompoundNamingConventions.ISTD.Remove("Codeine<g:Opiates>"));
            Assert.Equal("Codeine<istd:D3-Codeine>", CompoundNamingConventions.Group.Remove("Codeine<istd:D3-Codeine>"));
        }

        [Fact]
        public void UpdateOptions_AreSavedAndLoadedThroughXmlSetting()
        {
            QqqMethodFiles.NewCustomerHome();
            var options = new Data2DMRMOptions { CycleTime = 750, TriggerWindowOption = Data2DMRMOptions.TRIGGERWINDOWOPTIONS.FWHM };
            var setting = new XmlSetting();
            // The options are written into the setting, and setting.Save() stores them.
            options.Save(setting);
            setting.Save();

            var loaded = new Data2DMRMOptions();
            // The values are read through a new XmlSetting, so they must come from what Save
            // stored and not from the first object.
            loaded.Load(new XmlSetting());
            Assert.Equal(750, loaded.CycleTime);
            Assert.Equal(Data2DMRMOptions.TRIGGERWINDOWOPTIONS.FWHM, loaded.TriggerWindowOption);
        }
    }
}
