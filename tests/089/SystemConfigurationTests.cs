/*
 * Runs the system configuration program end to end inside the test process. Machine seeds the
 * install home and the switches under the acquisition key and its sibling product key. Start
 * invokes the program's entry point on the test thread. A forms timer on that same thread performs
 * the test's action on the dialog once, and it acknowledges every message box and collects its
 * text. Expected texts come from the program's own resources through R, and stored results are
 * read back with Read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Microsoft.Win32;
using Xunit;
using Dialog = Agilent.MassSpectrometry.LCMSAcquisition.SystemConfiguration.SystemConfiguration;

namespace Tests.P089
{
    /// <summary>
    /// Serialises this class with every other class in the xUnit "Registry" collection, since they
    /// all rewrite the same machine-wide registry values.
    /// </summary>
    [Collection("Registry")]
    public class SystemConfigurationTests
    {
        /// <summary>
        /// Covers non-public members too, so R finds the generated resource properties whatever
        /// their accessibility.
        /// </summary>
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
        /// <summary>The acquisition key part 075 names; the dialog's product key is its sibling named by the first start argument.</summary>
        static readonly string AcqKey = (string)typeof(PelriBex).Assembly.GetType(typeof(PelriBex).Namespace + ".Globals").GetField("MASSHUNTER_WORKSTATION_ACQ").GetValue(null);

        /// <summary>
        /// Looks up the named static string on the dialog assembly's Properties.Resources class, so
        /// assertions compare against exactly what the program shows; a misspelt name makes
        /// GetProperty return null and the call throw.
        /// </summary>
        static string R(string name) { return (string)typeof(Dialog).Assembly.GetType(typeof(Dialog).Namespace + ".Properties.Resources").GetProperty(name, Any).GetValue(null); }

        static string ProductKey
        {
            get
            {
                string[] args = Environment.GetCommandLineArgs();
                // Replaces the last segment of the acquisition key: with "A\B\C" and a first
                // argument "D" the result is "A\B\D", and with no arguments the default software
                // name from the resources takes its place. Main is invoked with no parameters, so
                // the program can only see this process's command line.
                return Path.Combine(AcqKey.Substring(0, AcqKey.LastIndexOf('\\')), args.Length > 1 ? args[1] : R("IDS_DEFAULT_SOFTWARE"));
            }
        }

        /// <summary>
        /// Opens the key read-only under HKEY_LOCAL_MACHINE; a missing value gives null, while a
        /// missing key makes OpenSubKey return null and GetValue throw.
        /// </summary>
        static object Read(string key, string name) { using (var k = Registry.LocalMachine.OpenSubKey(key)) return k.GetValue(name); }

        /// <summary>Install home in a temp folder, setup done, compliance support and both switches as given.</summary>
        static string Machine(int supported, int complianceOn, int tda)
        {
            // A fresh folder per call, so each start sees its own install home; the help test
            // checks that the help path lies beneath it.
            string home = TestUtil.TempDir();
            TestUtil.SetRegistry(AcqKey, "Home", home);
            TestUtil.SetRegistry(ProductKey, "Setup", 1); TestUtil.SetRegistry(ProductKey, "ComplianceSupported", supported);
            // The compliance switch's value name comes from the resources, the same name the
            // second test reads back; the TDA switch sits under the acquisition key instead.
            TestUtil.SetRegistry(ProductKey, R("IDS_COMPLIANCE_ON"), complianceOn); TestUtil.SetRegistry(AcqKey, "TDAConversion", tda);
            return home;
        }

        /// <summary>Starts the program through Main, runs act on the dialog once it is up, answers every message box; returns their texts.</summary>
        static List<string> Start(Action<Dialog> act)
        {
            var texts = new List<string>();
            bool acted = false;
            // A Windows Forms timer ticks on the thread pumping messages: here the test thread
            // once Main shows the dialog, and also inside each modal box's loop, which is how
            // those boxes get answered.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                Form box = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name == "MessageBoxForm");
                // A box is answered only when it is the topmost visible form; setting DialogResult
                // ends its modal loop with OK.
                if (box != null && box == top) { texts.Add((string)TestUtil.Get(top, "msgbox_text")); top.DialogResult = DialogResult.OK; }
                // not while a box the load handler opened is still closing: the load goes on after it
                else if (box == null && top is Dialog && !acted) { acted = true; top.BeginInvoke((Action)(() => act((Dialog)top))); }
            };
            timer.Start();
            // Runs Main synchronously; it returns once the dialog closes, and the timer is
            // disposed even if Main throws, so no tick reaches the next start.
            try { typeof(Dialog).Assembly.EntryPoint.Invoke(null, null); }
            finally { timer.Dispose(); }
            return texts;
        }


        static CheckBox Box(Dialog d, string name) { return (CheckBox)TestUtil.Get(d, name); }
        static void Press(Dialog d, string button) { ((Button)TestUtil.Get(d, button)).PerformClick(); }

        [Fact]
        public void StartShowsTheSwitchesAsStoredAndLocksComplianceWhereUnsupported()
        {
            bool[] seen = null;
            Machine(1, 1, 0);
            Assert.Empty(Start(d => { seen = new[] { Box(d, "checkComplianceEnabler").Checked, Box(d, "checkComplianceEnabler").Enabled, Box(d, "checkTDAEnabler").Checked }; Press(d, "Cancel"); }));
            Assert.Equal(new[] { true, true, false }, seen);

            // Unsupported with the switch stored on: the box is shown cleared and disabled, and
            // the not-supported message appears at start.
            Machine(0, 1, 1);
            Assert.Equal(new[] { R("IDS_COMPLIANCE_NOTSUPPORTED") }, Start(d => { seen = new[] { Box(d, "checkComplianceEnabler").Checked, Box(d, "checkComplianceEnabler").Enabled, Box(d, "checkTDAEnabler").Checked }; Press(d, "Cancel"); }));
            Assert.Equal(new[] { false, false, true }, seen);
        }

        [Fact]
        public void EnablingComplianceReportsEachGroupCommandNetExeCannotRunThenSwitchesOnDisablingOnlySwitchesOff()
        {
            Machine(1, 0, 0);
            List<string> texts = Start(d => { Box(d, "checkComplianceEnabler").Checked = true; Press(d, "Ok"); });
            // four groups, each created and then added to Power Users: eight failed starts of the absent net.exe
            Assert.Equal(9, texts.Count);
            // All eight failures share one text; the restart notice comes last.
            Assert.Single(texts.Take(8).Distinct());
            Assert.Equal(R("IDS_RESTART_ENGINE_MESSAGE"), texts[8]);
            Assert.Equal(1, Read(ProductKey, R("IDS_COMPLIANCE_ON")));

            // Switching off creates no groups, so only the restart notice appears and the switch
            // goes back to 0.
            Assert.Equal(new[] { R("IDS_RESTART_ENGINE_MESSAGE") }, Start(d => { Box(d, "checkComplianceEnabler").Checked = false; Press(d, "Ok"); }));
            Assert.Equal(0, Read(ProductKey, R("IDS_COMPLIANCE_ON")));
        }

        [Fact]
        public void TdaConversionSwitchedOnIsShownOnTheNextStart()
        {
            Machine(1, 0, 0);
            Start(d => { Box(d, "checkTDAEnabler").Checked = true; Press(d, "Ok"); });
            Assert.Equal(1, Read(AcqKey, "TDAConversion"));
            bool tda = false;
            // The next start reads the saved switch back into the box; Cancel leaves the registry
            // as it was.
            Start(d => { tda = Box(d, "checkTDAEnabler").Checked; Press(d, "Cancel"); });
            Assert.True(tda);
        }

        [Fact]
        public void UnchangedOkSaysSoAndF1OpensHelpOnlyWhereInstalled()
        {
            string home = Machine(1, 0, 0);
            Assert.Equal(new[] { R("ConfigurationUnchanged") }, Start(d => Press(d, "Ok")));

            string help = null;
            List<string> texts = Start(d =>
            {
                var m = new Message();
                // The first F1 comes before any help file exists, so it shows the not-installed
                // box; that box is modal, so this call returns only after the timer has answered
                // it.
                TestUtil.Call(d, "ProcessCmdKey", m, Keys.F1);
                help = (string)TestUtil.Get(d, "_helpFilePath");
                Directory.CreateDirectory(Path.GetDirectoryName(help));
                // An empty file is enough for the second F1 to be handled with no message, leaving
                // the not-installed text as the only one collected.
                File.WriteAllText(help, "");
                Assert.True((bool)TestUtil.Call(d, "ProcessCmdKey", m, Keys.F1));
                Press(d, "Cancel");
            });
            Assert.Equal(new[] { R("IDS_ERR_HELP_NOT_INSTALLED") }, texts);
            Assert.StartsWith(home, help);
            Assert.EndsWith("acq.chm", help);
        }
    }
}
