/*
 * Saves sample info into a run folder's AcqData subfolder with TallalorSampleInfo and reads it
 * back through the reader interface. The first test shows that the saved file is read-only, that a
 * later save still replaces it, and that a save aimed at "Reprocessing" throws
 * ApplicationException. The second test shows that empty or null display names fall back to the
 * field names, and that a failed save leaves the earlier file intact.
 */
using System;
using System.IO;
using Agilent.MSAcquisition.SampleInfoRW;
using Xunit;

namespace Tests.P114
{
    public class SampleInfoTests
    {
        [Fact]
        public void SavedSampleInfoIsReadBackAndReplacedOnTheNextSave()
        {
            string d = Path.Combine(TestUtil.TempDir(), "r1.d");
            Directory.CreateDirectory(Path.Combine(d, "AcqData"));
            ITallalorSampleInfoWriter writer = new TallalorSampleInfo();
            // Types and units are passed as null; the read below still returns a type of 8 for
            // both fields.
            string[] names = { "Sample Name", "Vial" }, display = { "", "Vial No" }, values = { "Blank 1", "7" }, units = null;
            int[] types = null;
            writer.SaveSampleInfo(d, "AcqData", ref names, ref display, ref values, ref types, ref units);
            // The saved file is marked read-only, yet the next save into AcqData must still
            // overwrite it.
            Assert.True(File.GetAttributes(Path.Combine(d, "AcqData", "sample_info.xml")).HasFlag(FileAttributes.ReadOnly));
            values = new[] { "Blank 2", "8" };
            writer.SaveSampleInfo(d, "AcqData", ref names, ref display, ref values, ref types, ref units);
            Assert.Throws<ApplicationException>(() => writer.SaveSampleInfo(d, "Reprocessing", ref names, ref display, ref values, ref types, ref units));

            string[] n, dn, v, u;
            int[] t;
            ((ITallalorSampleInfoReader)new TallalorSampleInfo()).GetSampleInfo(d, "", out n, out dn, out v, out t, out u);
            // The reader is given an empty subfolder and still finds the file written under
            // AcqData. It returns the values of the second save, so the failed "Reprocessing" save
            // changed nothing.
            Assert.Equal(names, n);
            // The empty display name of "Sample Name" comes back as the field name itself; the
            // given "Vial No" is kept.
            Assert.Equal(new[] { "Sample Name", "Vial No" }, dn);
            Assert.Equal(new[] { "Blank 2", "8" }, v);
            Assert.Equal(new[] { 8, 8 }, t);
        }

        [Fact]
        public void EmptyDisplayNamesTakeDefaultsAndAFailedSaveKeepsTheSavedFile()
        {
            string d = Path.Combine(TestUtil.TempDir(), "r2.d");
            Directory.CreateDirectory(Path.Combine(d, "AcqData"));
            ITallalorSampleInfoWriter writer = new TallalorSampleInfo();
            string[] names = { "Sample Name", "Vial" }, display = { "", null }, values = { "Blank 1", "7" }, units = null;
            int[] types = null;
            writer.SaveSampleInfo(d, "AcqData", ref names, ref display, ref values, ref types, ref units);
            // Two equal field names make the save throw, and the read below still sees "Blank 1"
            // and "7" from the first save.
            string[] same = { "Vial", "Vial" };
            Assert.ThrowsAny<Exception>(() => writer.SaveSampleInfo(d, "AcqData", ref same, ref display, ref values, ref types, ref units));

            string[] n, dn, v, u;
            int[] t;
            ((ITallalorSampleInfoReader)new TallalorSampleInfo()).GetSampleInfo(d, "", out n, out dn, out v, out t, out u);
            Assert.Equal(new[] { "Blank 1", "7" }, v);
            // A null display name also falls back to the field name.
            Assert.Equal("Vial", dn[1]);
        }
    }
}
