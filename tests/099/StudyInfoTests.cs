/*
 * Tests the study info reader-writer: building a study, totalling its operations' run times,
 * saving it into a study folder and loading it back, and upgrading older study XML. The study's
 * EstimatedRunTime is the sum of its operations' run times, kept current as operations are added
 * or updated.
 */
using System.IO;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtStudyInfoRW;
using Xunit;

namespace Tests.P099
{
    public class StudyInfoTests
    {
        readonly string dir = TestUtil.TempDir();

        [Fact]
        public void StudyIsCreatedFilledSavedAndLoadedBack()
        {
            IAgtStudyInfoRW study = new AgtStudyInfoRW();
            study.CreateStudy();
            study.SetStudyInfoField("StudyName", "S1");
            study.SetStudyInfoField("StudyPath", dir);
            study.AddStudyOperation("Acquisition", "wl.wkl", 5, 60);
            study.AddStudyOperation("Quant", "q.xml", 2.5, -1);
            string total;
            study.GetStudyInfoField("EstimatedRunTime", out total);
            // 5 + 2.5 = 7.5; the timeouts 60 and -1 don't enter the sum.
            Assert.Equal("7.5", total);
            // Quant's run time becomes 4, so the total after loading is 5 + 4 = 9.
            study.UpdateStudyOperation("Quant", "EstimatedRunTime", "4");
            // Cleared here, yet a UTC time in yyyy-MM-ddTHH:mm:ssZ form is read back after
            // loading, so a cleared start time is filled in along the way.
            study.SetStudyInfoField("StudyStartedAtUTC", null);
            // The study file goes to system/study.xml inside the folder given.
            study.SaveStudy(Path.Combine(dir, "S1"));
            Assert.True(File.Exists(Path.Combine(dir, "S1", "system", "study.xml")));

            IAgtStudyInfoRW loaded = new AgtStudyInfoRW();
            loaded.LoadStudy(Path.Combine(dir, "S1"));
            string[] names, inputs; double[] runTimes, timeouts;
            loaded.GetStudyOperations(out names, out inputs, out runTimes, out timeouts);
            Assert.Equal(new[] { "Acquisition", "Quant" }, names);
            Assert.Equal(new[] { 5.0, 4.0 }, runTimes);
            Assert.Equal(new[] { 60.0, -1.0 }, timeouts);
            loaded.GetStudyInfoField("EstimatedRunTime", out total);
            Assert.Equal("9", total);
            string started;
            loaded.GetStudyInfoField("StudyStartedAtUTC", out started);
            Assert.Matches(@"^\d{4}-\d\d-\d\dT\d\d:\d\d:\d\dZ$", started);

            // The checksum file lists the study file by its relative path with forward slashes.
            loaded.CreateStudyChecksum();
            Assert.Contains("system/study.xml", File.ReadAllText(Path.Combine(dir, "S1", "checksum.sha256")));
        }

        [Fact]
        public void OldStudiesAreMigratedAndUnknownFieldsRefused()
        {
            IAgtStudyInfoRW study = new AgtStudyInfoRW();
            // XML without Version and the newer fields is upgraded on load: Version 1.3, Codex
            // right after Submitter, AcqDataLockedMode False, an empty StudyStartedAtUTC, and run
            // time 0 and timeout -1 on each operation.
            study.LoadStudyXML("<StudyInfo><Parameters><Submitter>me</Submitter></Parameters><StudyOperations><StudyOperation><Name>A</Name><InputFile>f</InputFile></StudyOperation></StudyOperations></StudyInfo>");
            string xml;
            study.GetStudyXML(out xml);
            Assert.Contains("<Version>1.3</Version>", xml);
            Assert.Contains("<Submitter>me</Submitter><Codex />", xml);
            Assert.Contains("<AcqDataLockedMode>False</AcqDataLockedMode>", xml);
            Assert.Contains("<StudyStartedAtUTC />", xml);
            Assert.Contains("<EstimatedRunTime>0</EstimatedRunTime><Timeout>-1</Timeout>", xml);

            string value;
            // An unknown field name throws, and so does loading empty XML.
            Assert.ThrowsAny<System.Exception>(() => study.GetStudyInfoField("NoSuchField", out value));
            Assert.ThrowsAny<System.Exception>(() => ((IAgtStudyInfoRW)new AgtStudyInfoRW()).LoadStudyXML(""));
            // A missing study folder throws exactly System.Exception, since Throws does not accept
            // a subclass.
            Assert.Throws<System.Exception>(() => ((IAgtStudyInfoRW)new AgtStudyInfoRW()).LoadStudy(Path.Combine(dir, "none")));
        }
    }
}
