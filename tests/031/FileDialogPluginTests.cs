/*
 * Tests the file-dialog plug-ins by building files and folders in a temp folder and comparing the
 * sorted names each filter's GetFilteredFiles returns against the expected names. xUnit creates a
 * new instance for every test, so each test gets its own folder through the dir field.
 */
using System;
using System.IO;
using System.Linq;
using Agilent.MassSpectrometry.CommonControls.TallalorFolderSelectionDialog;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.ObdeVex;
using Xunit;

namespace Tests.P031
{
    /// <summary>
    /// The file-dialog plug-ins as the file dialog (122) calls them through IFileFilter (and IOptionsControl for the
    /// method preview), on a folder of data files and methods made in a temp folder.
    /// </summary>
    [Collection("Registry")]
    public class FileDialogPluginTests
    {
        readonly string dir = TestUtil.TempDir();

        /// <summary>
        /// Creates a subfolder holding the named files; names ending in .xml get a small
        /// well-formed XML body and the others an empty one.
        /// </summary>
        string Folder(string name, params string[] files)
        {
            string path = Path.Combine(dir, name);
            Directory.CreateDirectory(path);
            foreach (string file in files)
                TestUtil.Write(Path.Combine(path, file), file.EndsWith(".xml") ? "<x/>" : "");
            return path;
        }

        /// <summary>
        /// Sorts the bare file names so the assertions don't depend on the order in which the file
        /// system lists entries.
        /// </summary>
        static string[] Names(string[] paths) { return paths.Select(Path.GetFileName).OrderBy(n => n).ToArray(); }

        [Fact]
        public void FileFilterListsTheFilesOfEachPattern()
        {
            File.WriteAllText(Path.Combine(dir, "a.txt"), "");
            File.WriteAllText(Path.Combine(dir, "b.csv"), "");
            // A folder named sub.txt matches the pattern but is not listed, because only files
            // count.
            Folder("sub.txt", "c.txt");
            IFileFilter filter = new FileFilter { FilterString = "*.txt|*.csv" };
            Assert.Equal(new[] { "a.txt", "b.csv" }, Names(filter.GetFilteredFiles(dir)));
            // DefaultExtension returns the whole filter string, not just the first pattern.
            Assert.Equal("*.txt|*.csv", filter.DefaultExtension);
        }

        [Fact]
        public void DataFileFilterListsDataFoldersWithTheirContents()
        {
            // Only a .d folder holding AcqData/Contents.xml counts: empty.d lacks that file and
            // other.m has the wrong extension.
            Folder("good.d", "AcqData/Contents.xml");
            Folder("empty.d");
            Folder("other.m", "AcqData/Contents.xml");
            IFileFilter filter = new DataFileFilter();
            Assert.Equal(new[] { "good.d" }, Names(filter.GetFilteredFiles(dir)));
            Assert.Equal(".d", filter.DefaultExtension);
        }

        [Fact]
        public void DAMethodFilterListsMethodsHoldingADataAnalysisMethod()
        {
            // Only an .m folder holding a DaMethod/Qual file counts: acq.m has none, and data.d
            // has the wrong extension.
            Folder("qual.m", "DaMethod/Qual/x.xml");
            Folder("acq.m", "info.xml");
            Folder("data.d", "DaMethod/Qual/x.xml");
            IFileFilter filter = new DAMethodFilter();
            Assert.Equal(new[] { "qual.m" }, Names(filter.GetFilteredFiles(dir)));
            Assert.Equal(".m", filter.DefaultExtension);
        }

        [Fact]
        public void MethodInfoListsAcquisitionMethodsAndPreviewsTheSelectedOne()
        {
            string method = Folder("run.m");
            File.WriteAllText(Path.Combine(method, "info.xml"), "<Properties><PreRunScript><DisplayString>SCP_Pre(5)</DisplayString></PreRunScript>" +
                "<PostRunScript><DisplayString>SCP_Post()</DisplayString></PostRunScript><Description>Isocratic run</Description></Properties>");
            // noinfo.m has no info.xml, so the listing skips it.
            Folder("noinfo.m");
            // The preview's help set-up asks the system helper, which needs the homes.
            Type g = typeof(PelriBex).Assembly.GetType("Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.Globals");
            TestUtil.SetRegistry((string)g.GetField("MASSHUNTER_WORKSTATION_ACQ").GetValue(null), "Home", dir);
            TestUtil.SetRegistry((string)g.GetField("MASSHUNTERBASEREGKEY").GetValue(null), "CustomerHome", dir);
            using (var control = new MethodInfoUC())
            {
                IFileFilter filter = control;
                Assert.Equal(new[] { "run.m" }, Names(filter.GetFilteredFiles(dir)));

                IOptionsControl options = control;
                // Loading a method copies the DisplayString of the pre-run and post-run scripts
                // and the description from its info.xml into the preview's text boxes; loading
                // null empties the description.
                options.LoadFileOptions(new[] { method });
                Assert.Equal("SCP_Pre(5)", TextOf(control, "txtPrerunScript"));
                Assert.Equal("SCP_Post()", TextOf(control, "txtPostrunScript"));
                Assert.Equal("Isocratic run", TextOf(control, "txtMethodDescription"));
                options.LoadFileOptions(null);
                Assert.Equal("", TextOf(control, "txtMethodDescription"));
            }
        }

        static string TextOf(MethodInfoUC control, string name) { return control.Controls[name].Text; }
    }
}
