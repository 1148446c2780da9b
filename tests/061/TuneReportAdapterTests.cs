/*
 * Tests the tune-report adapter. Each test writes a tune XML into a temp folder, calls SetOptions
 * and then GenerateReport, and checks the PDF's text. After writing the PDF the adapter shows a
 * report form, which Generate finds among the open forms and closes before reading the PDF. The
 * autotune test checks that only the chosen polarity appears and that an .emf chart becomes .png;
 * the fast-scan test checks that both polarities are read.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using RDLTuneReportAdapter;
using Xunit;

namespace Tests.P061
{
    /// <summary>Plays the tune program, the adapter's COM caller: SetOptions, then GenerateReport on a report folder it wrote.</summary>
    public class TuneReportAdapterTests
    {
        /// <summary>
        /// The distinct masses, 118.09 for positive and 112.99 for negative, let the tests tell
        /// which polarity section reached the PDF.
        /// </summary>
        const string Tune = "<QQQTuneReport><TuneFile>atunes.TUNE.XML</TuneFile><DateTime>2026-12-14 10:00</DateTime>" +
            "<Positive><Result><Mass>118.09</Mass><Abundance>51234</Abundance><Width>0.70</Width></Result><Param><Name>Fragmentor</Name><Value>380</Value></Param></Positive>" +
            "<Negative><Result><Mass>112.99</Mass><Abundance>40321</Abundance><Width>0.71</Width></Result><Param><Name>Fragmentor</Name><Value>350</Value></Param></Negative></QQQTuneReport>";
        readonly string dir = TestUtil.TempDir();
        static readonly string Config = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Reports", "TuneReportConfig.xml");

        /// <summary>Generates the report; the on-screen copy that follows the PDF is closed when it shows. Returns the PDF's text.</summary>
        string Generate(REPORT_TYPES type, REPORT_POLARITY polarity, string tuneFile, string pdf)
        {
            File.WriteAllText(Path.Combine(dir, tuneFile), Tune);
            var adapter = new CRDLTuneAdapter();
            adapter.SetOptions(type, polarity, Config);
            // The folder is where the tune XML and charts are read and where the PDF is written.
            adapter.GenerateReport(dir, null, null);
            Form shown = null;
            // The Sleep sits in the loop's increment, so it runs only while no matching visible
            // form is found, for up to about 30 seconds.
            for (int i = 0; i < 300 && shown == null; i++, Thread.Sleep(100))
                shown = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Text.EndsWith("Report"));
            Assert.NotNull(shown);
            // The form is closed on its own thread through Invoke.
            shown.Invoke(new Action(shown.Close));
            return File.ReadAllText(Path.Combine(dir, pdf));
        }

        [Fact]
        public void AutotuneReportHoldsTheChosenPolarityAndTheChartsBecomePng()
        {
            // PNG data is saved under an .emf name; afterwards only Tune1.png may exist.
            using (var chart = new Bitmap(20, 10)) chart.Save(Path.Combine(dir, "Tune1.emf"), ImageFormat.Png);
            string text = Generate(REPORT_TYPES.STD_AUTOTUNE, REPORT_POLARITY.POSITIVE, "QQQTuneReport.xml", "AutotuneReport.pdf");

            Assert.Contains("(Autotune Report)", text);
            Assert.Contains("atunes.TUNE.XML", text);
            Assert.Contains("ResultsPositive  Mass  118.09", text);
            Assert.Contains("ParamsPositive  Value  380", text);
            // The negative result's mass must be absent when only the positive polarity is chosen.
            Assert.DoesNotContain("112.99", text);
            Assert.True(File.Exists(Path.Combine(dir, "Tune1.png")));
            Assert.False(File.Exists(Path.Combine(dir, "Tune1.emf")));
        }

        [Fact]
        public void FastScanChecktuneReadsTheFastScanTuneReportWhateverThePolarity()
        {
            // Although NEGATIVE is requested, the asserts expect both polarities' masses.
            string text = Generate(REPORT_TYPES.FAST_SCAN_CHECKTUNE, REPORT_POLARITY.NEGATIVE, "QQQTuneReport_FastScan.xml", "CheckTuneReport_FastScan.pdf");

            Assert.Contains("(Checktune Report)", text);
            Assert.Contains("CheckTuneResults  Mass  118.09", text);
            Assert.Contains("CheckTuneResults  Mass  112.99", text);
        }
    }
}
