/*
 * Tests the DA method UI, which builds one tab per enabled DA operation found under the install
 * home named in the registry. Home writes each operation's XML under
 * Configuration/DA_Operations/<name>/<culture>/. Ui builds the MethodUI element that gives a tab's
 * display text and the control type to load. QualAndQuant combines these into a home with two
 * usable operations, one disabled and one lacking an assembly and class. The tests reach the
 * private tab control by reflection and drive the UI through its ITallalorMethodDAUI and
 * ITallalorVoyContext interfaces: Init first, then new, save, load, consistency checks and reset.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.JalvoTec;
using Agilent.MassSpectrometry.LCMSAcquisition.RalveZo;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorMethodDADefinitions;
using Agilent.MassSpectrometry.LCMSAcquisition.VelmeVel;
using Infragistics.Win.UltraWinTabControl;
using Xunit;

namespace Tests.P097
{
    /// <summary>The console's context as the DA method UI sees it: the actions it allows.</summary>
    class Context : ITallalorVoyContextInfo
    {
        /// <summary>
        /// Empty by default, so IsAllowedAction answers false for every action until a test fills
        /// the list.
        /// </summary>
        public string[] Allowed = new string[0];
        public string Name => "Test";
        public string DisplayName => Name;
        public string[] AllowedAction => Allowed;
        public string[] SupportedPanes => new string[0];
        public object ComplianceObject { get; set; }
        public object SecurityObject { get; set; }
        /// <summary>
        /// Every action may run; in this context only IsAllowedAction depends on Allowed.
        /// </summary>
        public bool CanExecuteAction(string action, out string reason) { reason = ""; return true; }
        public IContextActionInfo GetActionInfo(string id) => null;
        public bool IsAllowedAction(string id) => Allowed.Contains(id);
        public bool IsAllowedPane(string id) => true;
    }

    /// <summary>
    /// Tests in the same xUnit collection run one at a time, so these never overlap with other
    /// tests that rewrite the same registry value.
    /// </summary>
    [Collection("Registry")]
    public class MethodDAUITests
    {
        /// <summary>
        /// Globals is looked up by name in the PelriBex assembly; Home reads its
        /// MASSHUNTER_WORKSTATION_ACQ field to know which registry key to write.
        /// </summary>
        static readonly Type G = typeof(Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex).Assembly.GetType("Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.Globals");

        /// <summary>An install home named in the registry, with DA operations (name, body of DAOperation) for the current culture.</summary>
        static string Home(params string[] operations)
        {
            string home = TestUtil.TempDir();
            TestUtil.SetRegistry((string)G.GetField("MASSHUNTER_WORKSTATION_ACQ").GetValue(null), "Home", home);
            // The operations array holds pairs, name then DAOperation body, and i steps by 2. For
            // example, ("Qual", body) writes Qual/<culture>/Qual.xml with <Name>Qual</Name>
            // followed by the body.
            for (int i = 0; i < operations.Length; i += 2)
                TestUtil.Write(Path.Combine(home, "Configuration", "DA_Operations", operations[i], CultureInfo.CurrentCulture.ToString(), operations[i] + ".xml"),
                    "<DAOperation><Name>" + operations[i] + "</Name>" + operations[i + 1] + "</DAOperation>");
            return home;
        }

        static string Ui(string enabled, string display, Type type)
        {
            // The assembly's file location and the type's full name let the control be found and
            // created from the file.
            return "<MethodUI Enabled=\"" + enabled + "\"><DisplayName>" + display + "</DisplayName><AssemblyName>" + type.Assembly.Location +
                "</AssemblyName><ClassName>" + type.FullName + "</ClassName></MethodUI>";
        }

        /// <summary>The DA method UI of a home with the Qual and Quant tabs, a disabled operation and a broken one.</summary>
        static MethodDAUI QualAndQuant()
        {
            // Enabled is written as Yes, yes and No, and both Qual and Quant get tabs, so the
            // check ignores case. Off is left out as disabled, and Broken has neither AssemblyName
            // nor ClassName.
            Home("Qual", Ui("Yes", "Qualitative Analysis", typeof(MethodDAQualUI)),
                 "Quant", Ui("yes", "Quantitative Analysis", typeof(MethodDAQuantUI)),
                 "Off", Ui("No", "Off", typeof(MethodDAQualUI)),
                 "Broken", "<MethodUI Enabled=\"Yes\"><DisplayName>Broken</DisplayName></MethodUI>");
            return new MethodDAUI();
        }

        /// <summary>
        /// daMethodTab is private, so it is read by reflection.
        /// </summary>
        static UltraTabControl Tabs(MethodDAUI ui) { return (UltraTabControl)TestUtil.Get(ui, "daMethodTab"); }

        static UltraTab Tab(MethodDAUI ui, string text) { return Tabs(ui).Tabs.Single(t => t.Text == text); }

        [Fact]
        public void ConfigurationGivesOneTabForEachEnabledOperation()
        {
            using (MethodDAUI ui = QualAndQuant())
            {
                // Sorted before comparing, since the tab order is not what this checks.
                Assert.Equal(new[] { "Qualitative Analysis", "Quantitative Analysis" }, Tabs(ui).Tabs.Select(t => t.Text).OrderBy(t => t));
                Assert.IsType<MethodDAQualUI>(Tab(ui, "Qualitative Analysis").TabPage.Controls[0]);
                Assert.IsType<MethodDAQuantUI>(Tab(ui, "Quantitative Analysis").TabPage.Controls[0]);
            }
            // No operation: the UI hides itself.
            Home();
            using (var none = new MethodDAUI())
                Assert.False(none.Visible);
        }

        [Fact]
        public void InitReadiesEveryTab()
        {
            using (MethodDAUI ui = QualAndQuant())
            {
                ((ITallalorMethodDAUI)ui).Init();
                // After Init, each tab's control holds its private info reader-writer, found by
                // field name.
                Assert.NotNull(TestUtil.Get(Tab(ui, "Qualitative Analysis").TabPage.Controls[0], "m_pQualInfoRW"));
                Assert.NotNull(TestUtil.Get(Tab(ui, "Quantitative Analysis").TabPage.Controls[0], "m_pQuantInfoRW"));
            }
        }

        [Fact]
        public void MethodEditingIsHandedToEveryTab()
        {
            string method = Path.Combine(TestUtil.TempDir(), "Acq.m");
            using (MethodDAUI ui = QualAndQuant())
            {
                ITallalorMethodDAUI da = ui;
                da.Init();
                // A new method counts as unsaved.
                da.NewMethodInfo();
                Assert.True(da.IsDirty());
                // Saving writes one folder per operation under DaMethod, e.g.
                // Acq.m/DaMethod/Qual/info.xml, and clears the dirty state.
                da.SaveMethodInfo(method);
                Assert.False(da.IsDirty());
                Assert.True(File.Exists(Path.Combine(method, "DaMethod", "Qual", "info.xml")));
                Assert.True(File.Exists(Path.Combine(method, "DaMethod", "Quant", "info.xml")));

                // Loading back what was just saved gives a consistent method.
                da.LoadMethodInfo(method);
                Assert.True(da.IsConsistent());
                // Automation on without a method: inconsistent, and that tab is shown.
                Control quant = Tab(ui, "Quantitative Analysis").TabPage.Controls[0];
                ((CheckBox)TestUtil.Get(quant, "chkQuantAutomation")).Checked = true;
                Assert.True(da.IsDirty());
                Assert.False(da.IsConsistent());
                // Qual is selected first, so ShowInConsistentField has to switch to the tab
                // holding the inconsistency.
                Tabs(ui).SelectedTab = Tab(ui, "Qualitative Analysis");
                da.ShowInConsistentField();
                Assert.Equal("Quantitative Analysis", Tabs(ui).SelectedTab.Text);
                // Reset drops the checkbox change, leaving the method clean and consistent again.
                da.Reset();
                Assert.False(da.IsDirty());
                Assert.True(da.IsConsistent());
            }
        }

        [Fact]
        public void ContextEnablesTheTabsOnlyWithTheEnableAction()
        {
            using (MethodDAUI ui = QualAndQuant())
            {
                ITallalorVoyContext context = ui;
                // A context without the enable action disables every tab's control.
                context.SetContext(new Context());
                Assert.All(Tabs(ui).Tabs, t => Assert.False(t.TabPage.Controls[0].Enabled));
                // Only MethodPane.EnableDAMethodUI turns them back on.
                context.SetContext(new Context { Allowed = new[] { "MethodPane.EnableDAMethodUI" } });
                Assert.All(Tabs(ui).Tabs, t => Assert.True(t.TabPage.Controls[0].Enabled));
            }
        }

        [Fact]
        public void HelpTopicIsTheActiveTabs()
        {
            using (MethodDAUI ui = QualAndQuant())
            {
                Tabs(ui).ActiveTab = Tab(ui, "Qualitative Analysis");
                // Each tab has its own help topic id, and the answer follows ActiveTab.
                Assert.Equal(53000, ((ITallalorMethodDAUI)ui).GetCurrentHelpTopicId());
                Tabs(ui).ActiveTab = Tab(ui, "Quantitative Analysis");
                Assert.Equal(53001, ((ITallalorMethodDAUI)ui).GetCurrentHelpTopicId());
            }
        }
    }
}
