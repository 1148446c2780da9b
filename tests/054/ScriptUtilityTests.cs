/*
 * Exercises a utility that saves sample, script and result information into a folder and reads it
 * back. It checks renamed keys, skipped rows, the default status and the error for a missing file.
 */
using System.IO;
using Agilent.MSAcquisition.ScriptUtility;
using Xunit;

namespace Tests.P054
{
    public class ScriptUtilityTests
    {
        [Fact]
        public void SavesAndReadsSampleAndScriptInformation()
        {
            string dir = TestUtil.TempDir();
            ITallalorScriptUtility utility = new CTallalorScriptUtility();
            // The third row has an empty key and is expected to be dropped on save, so the
            // read-back holds two rows.
            var sample = new string[,] { { "Sample ID", "S1" }, { "Data File", "x.d" }, { "", "skipped" } };
            var script = new string[,] { { "ScriptToRun", "SCP_InstrumentStandby" }, { "Parameters", "a,b" } };
            utility.SaveSampleInformation(dir, ref sample);
            utility.SaveScriptInformation(dir, ref script);

            string[,] readSample = null, readScript = null;
            utility.ReadSampleInformation(dir, ref readSample);
            utility.ReadScriptInformation(dir, ref readScript);

            // Read-back renames the sample keys: Sample ID comes back as Identifier and Data File
            // as DataFileName.
            Assert.Equal(new string[,] { { "Identifier", "S1" }, { "DataFileName", "x.d" } }, readSample);
            Assert.Equal(script, readScript);
        }

        [Fact]
        public void ResultsDefaultToSuccessAndAMissingRunInfoIsAnError()
        {
            string dir = TestUtil.TempDir();
            ITallalorScriptUtility utility = new CTallalorScriptUtility();
            string status = null, message = null;
            // Nothing has been saved yet, so the status falls back to Success.
            utility.ReadResults(dir, ref status, ref message);
            Assert.Equal("Success", status);

            utility.SaveResults(dir, "Error", "pump failed");
            utility.ReadResults(dir, ref status, ref message);
            Assert.Equal(new[] { "Error", "pump failed" }, new[] { status, message });

            string[,] info = null;
            // Results were saved to this folder but script information never was, so reading it
            // must fail with this exact message.
            var e = Assert.Throws<FileNotFoundException>(() => utility.ReadScriptInformation(dir, ref info));
            Assert.Equal("The script information file was not found.", e.Message);
        }
    }
}
