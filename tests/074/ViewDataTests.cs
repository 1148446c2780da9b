using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Tests.P074
{
    /// <summary>View Data, kept apart: under Mono, 028's message box for a user message needs an owner that is a window of the program.</summary>
    public partial class SampleRunPaneTests
    {
        [Fact]
        public void ViewDataHandsTheDataFileToDataAnalysis()
        {
            var pane = Pane();
            string acq = (string)G.GetField("MASSHUNTER_WORKSTATION_ACQ").GetValue(null);
            TestUtil.SetRegistry(acq.Substring(0, acq.LastIndexOf('\\')) + "\\Qual", "Home", home + "qual");
            Field<TextBox>(pane, "txtSampleDataPath").Text = home + "data";
            Field<TextBox>(pane, "txtSampleDataFileName").Text = "Blank7.d";
            Func<List<string>> view = () => Answering(Field<Button>(pane, "btnViewData").PerformClick);
            Assert.Equal(new[] { "The data file is invalid." }, view());

            // An acquired data file: the data analysis program is looked for under its home.
            TestUtil.Write(home + "data/Blank7.d/AcqData/Contents.xml", "<Contents><AcqStatus>2</AcqStatus></Contents>");
            Assert.Equal(new[] { "Unable to start the data analysis program. Please check the installation." }, view());
        }

        [Fact]
        public void ViewDataAndTheSamplersBrowseAreEnabledAgainAfterASampleRun()
        {
            var pane = Pane(true, true);
            RunToItsEnd(pane, "Blank4");
            Assert.True(Field<Button>(pane, "btnViewData").Enabled, "View Data");
            Assert.True(Field<Button>(pane, "btnBrowseVial").Enabled, "Browse...");
        }

        [Fact]
        public void ViewDataTakesTheDataFileASampleRunMade()
        {
            var pane = Pane(true, true);
            string acq = (string)G.GetField("MASSHUNTER_WORKSTATION_ACQ").GetValue(null);
            TestUtil.SetRegistry(acq.Substring(0, acq.LastIndexOf('\\')) + "\\Qual", "Home", home + "qual");
            string data = RunToItsEnd(pane, "Blank2");
            Assert.Equal("2", System.Xml.Linq.XDocument.Load(data + "/AcqData/Contents.xml").Root.Element("AcqStatus").Value);
            // The data file viewed in the pane of the console's next start.
            var next = Pane(true, true);
            Field<TextBox>(next, "txtSampleDataPath").Text = Path.GetDirectoryName(data);
            Field<TextBox>(next, "txtSampleDataFileName").Text = Path.GetFileName(data);
            Assert.Equal(new[] { "Unable to start the data analysis program. Please check the installation." }, Answering(Field<Button>(next, "btnViewData").PerformClick));
        }
    }
}
