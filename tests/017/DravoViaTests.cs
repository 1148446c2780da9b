/*
 * Exercises the method-properties reader and writer (DravoViaRW) and its tab control (DravoViaUI)
 * on method folders written into temp directories. Each test first points the registry's home
 * values at a temp folder holding methods\default.m, because NewMethodInfo, loading an empty path
 * and GetDefaultMethodDir all resolve the default method from there. Info builds the info.xml text
 * the reader parses, and Method puts it into a test.m folder. The tests then load, edit, save and
 * reload through fresh reader instances, so each round trip has to pass through the file rather
 * than through shared in-memory state. The xUnit Registry collection keeps these tests from
 * running in parallel with others in that collection.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using Agilent.MassSpectrometry.LCMSAcquisition.DravoVia;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Xunit;

namespace Tests.P017
{
    /// <summary>
    /// The method properties reader and writer and its method-pane tab, on method folders made in temp folders,
    /// with the customer home (default method) pointed there through the registry (put back after each test).
    /// </summary>
    [Collection("Registry")]
    public class DravoViaTests
    {
        /// <summary>
        /// The Globals type is reached by reflection so that the registry key names come from the
        /// code under test; if a named field is missing, GetField returns null and the setup fails
        /// with NullReferenceException.
        /// </summary>
        static readonly Type G = typeof(PelriBex).Assembly.GetType("Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.Globals");

        /// <summary>An info.xml as the writer leaves it.</summary>
        public static string Info(string description, string preProcedure, string preParameter, string project, double runTime)
        {
            // Arguments are concatenated without escaping, so they must hold no XML markup
            // characters. runTime is formatted with the current culture, so 12.5 is written as
            // "12.5" only where the decimal separator is a period. The pre-run DisplayString is a
            // fixed "x", so the expected "Init(5){...}" can only come from the reader composing
            // it.
            return "<?xml version=\"1.0\"?><Properties><Version>B.05.00</Version>" +
                "<PreRunScript><ProjectName>" + project + "</ProjectName><ProcedureName>" + preProcedure + "</ProcedureName><InParameter>" + preParameter +
                "</InParameter><DisplayString>x</DisplayString></PreRunScript>" +
                "<PostRunScript><ProjectName /><ProcedureName /><InParameter /><DisplayString /></PostRunScript>" +
                "<Description>" + description + "</Description><EstimatedRunTime>" + runTime + "</EstimatedRunTime></Properties>";
        }

        /// <summary>A method folder holding that info.xml.</summary>
        public static string Method(string info)
        {
            // Each call gets its own fresh temp directory, so two folders named test.m in one test
            // never collide.
            string method = Path.Combine(TestUtil.TempDir(), "test.m");
            Directory.CreateDirectory(method);
            // With null the folder is left without any info.xml.
            if (info != null) File.WriteAllText(Path.Combine(method, "info.xml"), info);
            return method;
        }

        /// <summary>A customer home in a temp folder holding the default method (the code names it methods\default.m).</summary>
        static string CustomerHome(string defaultInfo)
        {
            string home = TestUtil.TempDir();
            // The same folder is stored under two keys, the base key's CustomerHome and the
            // acquisition key's Home, so the default method is found here whichever of the two the
            // code under test reads.
            TestUtil.SetRegistry((string)G.GetField("MASSHUNTERBASEREGKEY").GetValue(null), "CustomerHome", home);
            TestUtil.SetRegistry((string)G.GetField("MASSHUNTER_WORKSTATION_ACQ").GetValue(null), "Home", home);
            // CreateDirectory also creates the intermediate methods folder.
            string method = Path.Combine(home, "methods\\default.m");
            Directory.CreateDirectory(method);
            File.WriteAllText(Path.Combine(method, "info.xml"), defaultInfo);
            // The path is returned so that tests can compare it with MethodPath and
            // GetDefaultMethodDir.
            return method;
        }

        [Fact]
        public void LoadsMethodInfoAndHandsOutACopy()
        {
            CustomerHome(Info("d", "", "", "", 0));
            // The project is given as AcqEngSystem.mac so that the reader's mapping of it to the
            // scripts program can be checked below.
            string method = Method(Info("Gradient 5-95", "Init", "5", "AcqEngSystem.mac", 12.5));
            IDravoViaRW rw = new DravoViaRW();
            rw.LoadMethodInfo(method);

            IDravoVia info = rw.GetMethodInfo();
            Assert.Equal("Gradient 5-95", info.MethodDescription);
            Assert.Equal(method, info.MethodPath);
            Assert.Equal(12.5, info.EstimateSampleRuntime);
            // The legacy project is read as the scripts program, and the display string is rebuilt from the parts.
            Assert.Equal("MH_Acq_Scripts.exe", info.PreRunScriptInfo.ProjectName);
            // The display string has the form Procedure(Parameter){Project}. Here "Init", "5" and
            // the mapped project give "Init(5){MH_Acq_Scripts.exe}". With every post-run part
            // empty, the result is "" rather than "(){}".
            Assert.Equal("Init(5){MH_Acq_Scripts.exe}", info.PreRunScriptInfo.DisplayString);
            Assert.Equal("", info.PostRunScriptInfo.DisplayString);
            info.MethodDescription = "changed";
            Assert.Equal("Gradient 5-95", rw.GetMethodParam(EnumMethodParam.MU_DESCRIPTION));

            // Loading by version, given the acquisition method type, reads the same info.xml and
            // yields the same description.
            rw.LoadMethodInfoFromVersion(method, EnumMethodType.MU_MTYPE_ACQ);
            Assert.Equal("Gradient 5-95", rw.GetMethodInfo().MethodDescription);

            // A file without the nodes the reader needs is reported as corrupt; a folder not ending in .m is refused.
            File.WriteAllText(Path.Combine(method, "info.xml"), "<Properties />");
            // "<Properties />" has the root but none of the child nodes, and LoadMethodInfo2
            // reports this by throwing.
            Assert.Throws<TallalorVoyException>(() => rw.LoadMethodInfo2(method));
            // The parent of test.m is a plain temp folder without the .m extension.
            Assert.Throws<ArgumentException>(() => rw.LoadMethodInfo2(Path.GetDirectoryName(method)));
        }

        [Fact]
        public void SavesMethodInfoIntoANewMethodFolder()
        {
            CustomerHome(Info("d", "", "", "", 0));
            // Neither New nor Saved.m exists yet, so SaveMethodInfoEx has to create the whole
            // folder chain from info.MethodPath.
            string method = Path.Combine(TestUtil.TempDir(), "New", "Saved.m");
            IDravoViaRW rw = new DravoViaRW();
            IDravoVia info = new DravoVia();
            info.MethodPath = method;
            info.MethodDescription = "Saved method";
            info.EstimateSampleRuntime = 7;
            info.PreRunScriptInfo = new Agilent.MassSpectrometry.LCMSAcquisition.RalvoRo.TallalorVoyScriptInfo();
            info.PreRunScriptInfo.ProcedureName = "Flush";
            info.PreRunScriptInfo.ProjectName = "MH_Acq_Scripts.exe";
            info.PreRunScriptInfo.InParameter = "";
            info.PreRunScriptInfo.DisplayString = "Flush(){MH_Acq_Scripts.exe}";
            // The post-run script info is given an object with its default fields, so both script
            // sections have something to write.
            info.PostRunScriptInfo = new Agilent.MassSpectrometry.LCMSAcquisition.RalvoRo.TallalorVoyScriptInfo();
            rw.SaveMethodInfoEx(info);

            Assert.True(File.Exists(Path.Combine(method, "info.xml")));
            // A separate reader instance makes every value checked below come from the saved file.
            IDravoViaRW reader = new DravoViaRW();
            reader.LoadMethodInfo(method);
            Assert.Equal("Saved method", reader.GetMethodInfo().MethodDescription);
            Assert.Equal(7, reader.GetMethodInfo().EstimateSampleRuntime);
            Assert.Equal("Flush", reader.GetMethodInfo().PreRunScriptInfo.ProcedureName);

            // Edited and saved again through the loaded instance.
            reader.SetMethodParam(EnumMethodParam.MU_DESCRIPTION, "Edited");
            // Save writes to the given folder the state that was changed through SetMethodParam on
            // the loaded instance.
            reader.Save(method);
            IDravoViaRW again = new DravoViaRW();
            again.LoadMethodInfo(method);
            Assert.Equal("Edited", again.GetMethodParam(EnumMethodParam.MU_DESCRIPTION));

            // The COM callers' form: path, script infos as variants and the description.
            object pre = info.PreRunScriptInfo, post = info.PostRunScriptInfo;
            string second = Path.Combine(TestUtil.TempDir(), "second.m");
            // second.m does not exist yet; the description is passed apart from the script infos.
            rw.SaveMethodInfo(second, ref pre, ref post, "Second");
            // Reusing the instance `again` shows that a load replaces its previous state.
            again.LoadMethodInfo(second);
            Assert.Equal("Second", again.GetMethodInfo().MethodDescription);
            Assert.Equal("Flush", again.GetMethodInfo().PreRunScriptInfo.ProcedureName);

            info.MethodPath = Path.Combine(TestUtil.TempDir(), "notamethod");
            // A save target without the .m extension is refused, just as on load.
            Assert.Throws<ArgumentException>(() => rw.SaveMethodInfoEx(info));
        }

        [Fact]
        public void NewMethodStartsFromTheDefaultMethod()
        {
            string defaultMethod = CustomerHome(Info("Default method", "", "", "", 3));
            IDravoViaRW rw = new DravoViaRW();
            // Before any method is loaded or created there is nothing to edit, so SetMethodParam
            // throws.
            Assert.Throws<InvalidOperationException>(() => rw.SetMethodParam(EnumMethodParam.MU_DESCRIPTION, "x"));

            // NewMethodInfo starts from the default method, so MethodPath is the default folder
            // and not a new path.
            rw.NewMethodInfo();
            Assert.Equal(defaultMethod, rw.GetMethodInfo().MethodPath);
            Assert.Equal("Default method", rw.GetMethodParam(EnumMethodParam.MU_DESCRIPTION));
            rw.SetMethodParam(EnumMethodParam.MU_DESCRIPTION, "Mine");
            Assert.Equal("Mine", rw.GetMethodParam(EnumMethodParam.MU_DESCRIPTION));
            // For this default method the MU_DAOPERATIONS parameter is an empty string array.
            Assert.Empty((string[])rw.GetMethodParam(EnumMethodParam.MU_DAOPERATIONS));

            // An empty path loads the default method too.
            rw.LoadMethodInfo2("");
            Assert.Equal("Default method", rw.GetMethodInfo().MethodDescription);
        }

        [Fact]
        public void ChecksMethodFolders()
        {
            string defaultMethod = CustomerHome(Info("d", "", "", "", 0));
            IDravoViaRW rw = new DravoViaRW();
            string method = Method(Info("ok", "", "", "", 0));
            Assert.True(rw.IsMethodValid(method));
            // A folder whose info.xml has a different root counts as invalid rather than throwing.
            Assert.False(rw.IsMethodValid(Method("<Other />")));
            Assert.False(rw.IsMethodValid(method, EnumMethodType.MU_MTYPE_DA));
            Directory.CreateDirectory(Path.Combine(method, "DaMethod"));
            Assert.True(rw.IsMethodValid(method, EnumMethodType.MU_MTYPE_DA));
            // A folder that does not exist makes IsMethodValid throw instead of returning false.
            Assert.ThrowsAny<Exception>(() => rw.IsMethodValid(method + "x"));

            Assert.False(rw.IsMethodReadOnly(method));
            // The read-only attribute on info.xml alone is enough for IsMethodReadOnly to return
            // true.
            File.SetAttributes(Path.Combine(method, "info.xml"), FileAttributes.ReadOnly);
            Assert.True(rw.IsMethodReadOnly(method));

            Assert.Equal(defaultMethod, rw.GetDefaultMethodDir());
            // The extension comes back without a dot; the combined ACQ_DA type has no single
            // extension, so it throws.
            Assert.Equal("m", rw.GetMethodExt(EnumMethodType.MU_MTYPE_DA));
            Assert.Throws<ArgumentException>(() => rw.GetMethodExt(EnumMethodType.MU_MTYPE_ACQ_DA));
        }

        /// <summary>A console context that allows the actions it is given.</summary>
        class Context : ITallalorVoyContextInfo
        {
            /// <summary>
            /// Context allows an action only when its id exactly matches one of the given strings.
            /// CanExecuteAction defers to that and always gives an empty reason, every pane is
            /// allowed, and GetActionInfo returns null.
            /// </summary>
            readonly string[] actions;
            public Context(params string[] actions) { this.actions = actions; }
            public string Name { get { return "Acquisition"; } }
            public string DisplayName { get { return Name; } }
            public string[] AllowedAction { get { return actions; } }
            public string[] SupportedPanes { get { return new[] { "MethodPane" }; } }
            public object ComplianceObject { get; set; }
            public object SecurityObject { get; set; }
            public bool CanExecuteAction(string actionName, out string reason) { reason = ""; return IsAllowedAction(actionName); }
            public IContextActionInfo GetActionInfo(string actionID) { return null; }
            public bool IsAllowedAction(string actionId) { return Array.IndexOf(actions, actionId) >= 0; }
            public bool IsAllowedPane(string paneId) { return true; }
        }

        [Fact]
        public void PropertiesTabShowsAndEditsTheMethodInfo()
        {
            CustomerHome(Info("d", "", "", "", 0));
            string method = Method(Info("Shown", "Init", "1", "MH_Acq_Scripts.exe", 4));
            IDravoViaRW rw = new DravoViaRW();
            rw.LoadMethodInfo(method);

            using (var form = new Form())
            {
                var tab = new DravoViaUI();
                form.Controls.Add(tab);
                // The tab sits on a shown form so that its controls have handles before Init and
                // data binding.
                form.Show();
                IDravoViaUI ui = tab;
                // Init runs before SetMethodInfoEx; the test always uses this order.
                ui.Init();
                ui.SetMethodInfoEx(rw.GetMethodInfo());
                // Loading method info into the tab does not count as an edit.
                Assert.False(ui.IsDirty());
                var description = (TextBox)TestUtil.Get(tab, "txtDescription");
                Assert.Equal("Shown", description.Text);
                Assert.Equal("Init(1){MH_Acq_Scripts.exe}", ((TextBox)TestUtil.Get(tab, "txtPreRunScript")).Text);
                var group = (GroupBox)TestUtil.Get(tab, "gpbMethod");
                // The edit group stays disabled until a context grants the enabling action.
                Assert.False(group.Enabled);

                // The console's context allows editing; a run locks the tab again.
                ITallalorVoyContext context = tab;
                bool ready; string reason;
                // Both the return value and the out flag must be true; a context with no actions
                // is enough to be ready to switch.
                Assert.True(context.ReadyToSwitch(new Context(), out ready, out reason) && ready);
                // Granting "MethodPane.EnablePropertiesUI" is what enables the group.
                context.SetContext(new Context("MethodPane.EnablePropertiesUI"));
                Assert.True(group.Enabled);
                // Reporting a run in progress disables the group; only this direction is asserted.
                ui.NotifyRunState(true);
                Assert.False(group.Enabled);
                ui.NotifyRunState(false);
                // A null context is rejected by throwing TallalorVoyException.
                Assert.Throws<TallalorVoyException>(() => context.SetContext(null));

                description.Text = "Typed";
                // Typing makes the tab dirty. Because && short-circuits, ApplyDirty runs only if
                // IsDirty is true, and SaveDirty only if ApplyDirty is true.
                Assert.True(ui.IsDirty() && ui.ApplyDirty() && ui.SaveDirty());
                ITallalorVoyScriptInfo pre = null, post = null;
                string text = null;
                // The by-ref form fills in the script infos and the typed description; the pre-run
                // info still holds "Init" from the file.
                ui.GetMethodInfo(ref pre, ref post, ref text);
                Assert.Equal("Typed", text);
                Assert.Equal("Init", pre.ProcedureName);

                // What the tab holds is saved back by the reader and writer, as the method pane does.
                rw.SaveMethodInfoEx(ui.GetMethodInfoEx());
                IDravoViaRW reader = new DravoViaRW();
                reader.LoadMethodInfo(method);
                Assert.Equal("Typed", reader.GetMethodInfo().MethodDescription);
                Assert.Equal(56170, ui.GetCurrentHelpTopicId());
            }
        }
    }
}
