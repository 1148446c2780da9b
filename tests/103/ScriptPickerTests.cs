/*
 * Tests the script picker dialog against a temporary customer home that is named in the registry.
 * The home holds a script configuration for the ab extension, two .ab files and a .txt file. It
 * also holds procedure lists in a folder named for the current UI language: run.ab has its own
 * list, and other.ab has a shared list and an MS list. Pick opens the dialog through the picker's
 * interface, runs an action once the dialog shows, and returns the script information filled in or
 * kept. The tests check the project and procedure lists, help texts, display string and the
 * restoring of a stored choice.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.RalvoRo;
using Xunit;

namespace Tests.P103
{
    /// <summary>
    /// Kept in the Registry collection so it never runs in parallel with other tests that rewrite
    /// the same registry value.
    /// </summary>
    [Collection("Registry")]
    public class ScriptPickerTests
    {
        /// <summary>
        /// The Globals type looked up by name; its MASSHUNTERBASEREGKEY field gives the key under
        /// which CustomerHome is set.
        /// </summary>
        static readonly Type G = typeof(Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex).Assembly.GetType("Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.Globals");

        /// <summary>A customer home, named in the registry, whose script configuration names the .ab files; it holds
        /// run.ab with its own procedure list (Run, Stop) and other.ab, which has only the shared and MS lists.</summary>
        static string Home()
        {
            string home = TestUtil.TempDir();
            TestUtil.SetRegistry((string)G.GetField("MASSHUNTERBASEREGKEY").GetValue(null), "CustomerHome", home);
            TestUtil.WriteBoth(home + @"/Configuration\system\default\script_config.xml",
                "<ScriptConfig><SupportedExtensions>ab</SupportedExtensions></ScriptConfig>");
            // notes.txt lacks the supported extension, so it must not appear among the projects.
            foreach (string file in new[] { "run.ab", "other.ab", "notes.txt" })
                TestUtil.Write(Path.Combine(home, "Scripts", "Acq", file), "x");
            // The language folder uses the three-letter Windows name of the current UI culture,
            // for example ENU for English (United States).
            string config = home + @"/Scripts\Acq\config\" + System.Globalization.CultureInfo.CurrentUICulture.ThreeLetterWindowsLanguageName + "/";
            // run.xml matches run.ab by name, giving that file its own list and tooltip; other.ab
            // has no such file, so its lists come from the folder named other.
            TestUtil.WriteBoth(config + "run.xml", "<ScriptList><ModuleToolTip>Run file help</ModuleToolTip><Script><Name>Run</Name><Tooltip>Runs the pump</Tooltip></Script>" +
                "<Script><Name>Stop</Name></Script></ScriptList>");
            TestUtil.WriteBoth(config + "other/shared.xml", "<ScriptList><ModuleToolTip>Shared</ModuleToolTip><Script><Name>Standby</Name></Script></ScriptList>");
            TestUtil.WriteBoth(config + "other/ms.xml", "<ScriptList><ModuleToolTip>MS scripts</ModuleToolTip><Script><Name>Tune</Name><Tooltip>Tunes the MS</Tooltip></Script></ScriptList>");
            return home;
        }

        static T Get<T>(Form dialog, string name) { return (T)TestUtil.Get(dialog, name); }

        static string[] Items(ComboBox box) { return box.Items.Cast<string>().ToArray(); }

        /// <summary>Opens the picker as its caller does, runs act on the dialog once it shows (closing it if act did not),
        /// and returns the script information the caller gets back.</summary>
        static ITallalorVoyScriptInfo Pick(ITallalorVoyScriptInfo info, Action<Form> act)
        {
            var picker = new RalvoRo();
            // The dialog already exists once the picker is constructed, so handlers can be
            // attached to the private field before GetScriptInfo shows it.
            var dialog = (Form)TestUtil.Get(picker, "m_ScriptDlg");
            Exception error = null;
            // BeginInvoke runs act after the Shown handlers finish, once the dialog is visible and
            // its lists are filled.
            dialog.Shown += (s, e) => dialog.BeginInvoke((Action)(() =>
            {
                try { act(dialog); }
                catch (Exception x) { error = x; }
                // Closing the dialog without OK leaves the stored choice in place, as the second
                // test relies on.
                if (dialog.Visible) dialog.Close();
            }));
            // info is passed by ref, so the picker may fill it in or replace it.
            try { ((IRalvoRo)picker).GetScriptInfo(ref info); }
            finally { dialog.Dispose(); }
            if (error != null) throw error;
            return info;
        }

        [Fact]
        public void PickerListsScriptFilesAndProceduresAndReturnsTheChoiceOnOk()
        {
            Home();
            string[] projects = null, scripts = null;
            string display = null, help = null;
            ITallalorVoyScriptInfo info = Pick(new TallalorVoyScriptInfo(), dialog =>
            {
                projects = Items(Get<ComboBox>(dialog, "cmbProject"));
                // Setting Text selects the file, which refills cmbScript with that file's
                // procedures.
                Get<ComboBox>(dialog, "cmbProject").Text = "run.ab";
                scripts = Items(Get<ComboBox>(dialog, "cmbScript"));
                // Picking Stop and then Run leaves only the second choice in effect.
                Get<ComboBox>(dialog, "cmbScript").Text = "Stop";
                Get<ComboBox>(dialog, "cmbScript").Text = "Run";
                Get<TextBox>(dialog, "txtParameters").Text = "1,2";
                // The display string has the form procedure(parameters){file}, for example
                // Run(1,2){run.ab}.
                display = Get<TextBox>(dialog, "txtDisplayStrings").Text;
                help = Get<TextBox>(dialog, "txtFileHelp").Text + "|" + Get<TextBox>(dialog, "txtScriptHelp").Text;
                Get<Button>(dialog, "butOK").PerformClick();
            });

            // Sorted before comparing, because only the set of projects is asserted, not their
            // order.
            Assert.Equal(new[] { "other.ab", "run.ab" }, projects.OrderBy(p => p));
            Assert.Equal(new[] { "Run", "Stop" }, scripts);
            Assert.Equal("Run(1,2){run.ab}", display);
            Assert.Equal("Run file help|Runs the pump", help);
            Assert.Equal("run.ab", info.ProjectName);
            Assert.Equal("Run", info.ProcedureName);
            Assert.Equal("1,2", info.InParameter);
            Assert.Equal("Run(1,2){run.ab}", info.DisplayString);
        }

        [Fact]
        public void AFileWithoutItsOwnListOffersTheSharedThenTheMSScriptsAndTheStoredChoiceIsRestored()
        {
            Home();
            // The stored choice fills the dialog and comes back unchanged when the dialog is
            // closed without OK.
            ITallalorVoyScriptInfo stored = new TallalorVoyScriptInfo();
            stored.ProjectName = "other.ab";
            stored.ProcedureName = "Tune";
            stored.InParameter = "fast";
            string[] scripts = null;
            string parameters = null, help = null;
            ITallalorVoyScriptInfo info = Pick(stored, dialog =>
            {
                scripts = Items(Get<ComboBox>(dialog, "cmbScript"));
                parameters = Get<TextBox>(dialog, "txtParameters").Text;
                help = Get<TextBox>(dialog, "txtFileHelp").Text + "|" + Get<TextBox>(dialog, "txtScriptHelp").Text;
            });

            // The shared list comes first, then the MS list.
            Assert.Equal(new[] { "Standby", "Tune" }, scripts);
            Assert.Equal("fast", parameters);
            Assert.Equal("MS scripts|Tunes the MS", help);
            // The picker hands back the very object it was given.
            Assert.Same(stored, info);
            Assert.Equal("Tune", info.ProcedureName);
        }
    }
}
