using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Tests.P076
{
    /// <summary>
    /// Starts the console as a user does (its Main, in an application domain of its own so that the console's exe is the
    /// entry assembly) on install and customer homes made in temp folders, and lets a test act in that domain.
    /// </summary>
    public sealed class ConsoleHost : IDisposable
    {
        static readonly Type G = typeof(Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex).Assembly.GetType("Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.Globals");
        public readonly string Install = TestUtil.TempDir(), Customer = TestUtil.TempDir();
        readonly AppDomain domain;

        /// <summary>A pane catalog row: the test pane under the given pane id.</summary>
        public static string Pane(string id) { return "<Pane><Id>" + id + "</Id><DisplayName>" + id + " view</DisplayName><Assembly>tests/Tests.dll</Assembly><ClassName>Tests.P076.TestPane</ClassName></Pane>"; }

        /// <summary>
        /// The console builds some folders with backslashes, which Mono without MONO_IOMAP takes as part of a name:
        /// a link of that name makes them the same folder.
        /// </summary>
        public static void Link(string root, string backslashed)
        {
            string target = Path.Combine(root, backslashed.Replace('\\', '/').TrimEnd('/'));
            Directory.CreateDirectory(target);
            Symlink(target, Path.Combine(root, backslashed));
        }

        static void Symlink(string target, string link)
        {
            // A trailing backslash is doubled so that it does not quote the closing quote.
            string args = "-s \"" + target + "\" \"" + link + (link.EndsWith("\\") ? "\\" : "") + "\"";
            using (var ln = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("ln", args) { UseShellExecute = false }))
                ln.WaitForExit();
        }

        public ConsoleHost(string panes, bool complianceOn = false, Action<ConsoleHost> prepare = null, params string[] args)
        {
            using (var k = Registry.LocalMachine.CreateSubKey((string)G.GetField("MASSHUNTER_WORKSTATION_ACQ").GetValue(null)))
            {
                k.SetValue("Home", Install);
                k.SetValue("ComplianceOn", complianceOn ? 1 : 0);
            }
            using (var k = Registry.LocalMachine.CreateSubKey((string)G.GetField("MASSHUNTERBASEREGKEY").GetValue(null)))
                k.SetValue("CustomerHome", Customer);
            Link(Install, "Configuration\\System");
            Link(Customer, "appstore\\_default\\");
            Link(Customer, "appstore\\_default\\Console\\");
            Link(Customer, "Configuration\\System\\Console\\CustomMenus");
            TestUtil.Write(Install + "/Configuration/System/Core/Core_Panelist.xml", "<PaneList>" + panes + "</PaneList>");
            TestUtil.Write(Install + "/Configuration/System/Core/contexts.xml", "<DSContextInfo><Context><ContextID>Acquisition</ContextID><DisplayName>Acquisition</DisplayName>" +
                "<IsDefault>true</IsDefault></Context><SupportedPane><ContextID>Acquisition</ContextID><PaneID>MethodPane</PaneID></SupportedPane>" +
                "<SupportedPane><ContextID>Acquisition</ContextID><PaneID>SpectrumPane</PaneID></SupportedPane><Action><ContextID>Acquisition</ContextID>" +
                "<ActionID>MethodPane.LaunchAuditTrail</ActionID><OwnerID>MethodPane</OwnerID></Action></DSContextInfo>");
            TestUtil.Write(Customer + "/Configuration/System/Console/CustomMenus/CustomMenu.xsd",
                File.ReadAllText(Path.Combine(Bin, "../076_AgilentMassSpectrometryLCMSAcqui/config/CustomerHome/Configuration/System/Console/CustomMenus/CustomMenu.xsd")));
            if (prepare != null)
                prepare(this);

            // The domain's base is a temp folder holding the build's bin (and its reports) by link: the report manager
            // joins that base and its report folder with a backslash, which names a link made beside it.
            string appBase = TestUtil.TempDir();
            Symlink(Bin, appBase + "/bin");
            Symlink(Bin + "/Reports", appBase + "/Reports");
            Symlink(appBase + "/Reports", appBase + "\\Reports");
            domain = AppDomain.CreateDomain("console", null, new AppDomainSetup { ApplicationBase = appBase + "/", PrivateBinPath = "bin;bin/tests" });
            domain.DoCallBack(Loaded);
            var ui = new Thread(() => { try { domain.ExecuteAssembly(appBase + "/bin/AgtMassHunterAcquisition.exe", args.Length > 0 ? args : new[] { "Console" }); } catch { } }) { IsBackground = true };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
        }

        static string Bin { get { return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..")); } }

        /// <summary>In the console's domain: this assembly is loaded first, so the console's pane catalog finds it loaded.</summary>
        static void Loaded() { }

        /// <summary>Runs the action in the console's domain (with "arg" set) and returns what it left in "result".</summary>
        public string Call(CrossAppDomainDelegate action, object arg = null)
        {
            domain.SetData("arg", arg);
            domain.SetData("result", null);
            domain.DoCallBack(action);
            return (string)domain.GetData("result");
        }

        /// <summary>Waits until the action (in the console's domain) leaves a result; returns it (null on time-out).</summary>
        public string WaitFor(CrossAppDomainDelegate action, object arg = null, int seconds = 60)
        {
            for (int i = 0; i < seconds * 10; i++)
            {
                string result = Call(action, arg);
                if (result != null)
                    return result;
                Thread.Sleep(100);
            }
            return null;
        }

        /// <summary>In the console's domain: the shown dialog of that class, acted on with its UI thread (null while none is shown).</summary>
        public static void OnDialog(string type, Action<Form> act)
        {
            Form d = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name == type && f.Visible);
            if (d != null)
                d.Invoke(new Action(() => act(d)));
            Result(d == null ? null : "shown");
        }

        /// <summary>Clicks the button after the current UI callback returns (a click may open a modal loop of its own).</summary>
        public static void Click(Form f, string button) { f.BeginInvoke(new Action(Field<Button>(f, button).PerformClick)); }

        /// <summary>In the console's domain: the console window once it is shown (null before).</summary>
        public static Form Console { get { return Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == "AppConsoleForm" && f.Visible); } }

        public static object Arg { get { return AppDomain.CurrentDomain.GetData("arg"); } }

        public static void Result(object value) { AppDomain.CurrentDomain.SetData("result", value == null ? null : value.ToString()); }

        /// <summary>In the console's domain: the answer of the function, run on the UI thread with the shown console (none before).</summary>
        public static void OnUi(Func<Form, object> f)
        {
            Form c = Console;
            Result(c == null ? null : c.Invoke(new Func<object>(() => f(c))));
        }

        /// <summary>A private field of the object, by name.</summary>
        public static T Field<T>(object o, string name) { return (T)TestUtil.Get(o, name); }

        /// <summary>
        /// In the console's domain, on its UI thread: the single-console mutex is released, the console's error dialog for
        /// UI-thread exceptions is replaced by nothing, open dialogs are cancelled and the windows hidden.
        /// </summary>
        static void Stop()
        {
            Type main = Type.GetType("Agilent.MassSpectrometry.LCMSAcquisition.ObvoVio.MainProgram, AgtMassHunterAcquisition");
            Type app = main.GetNestedType("SingletonApp");
            Form any = Application.OpenForms.Cast<Form>().FirstOrDefault();
            if (any != null)
                any.Invoke(new Action(() =>
                {
                    Application.ThreadException -= (ThreadExceptionEventHandler)Delegate.CreateDelegate(typeof(ThreadExceptionEventHandler),
                        main.GetMethod("Application_ThreadException", BindingFlags.Static | BindingFlags.NonPublic));
                    Application.ThreadException += (s, e) => { };
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                        dialog.DialogResult = DialogResult.Cancel;
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                        form.Hide();
                    if (app.GetField("m_Mutex", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null) != null)
                        app.GetMethod("OnExit", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { null, EventArgs.Empty });
                }));
        }

        public void Dispose()
        {
            // The domain is left to end with the test process: unloading it while its window loop runs can hang Mono.
            try { domain.DoCallBack(Stop); } catch { }
        }
    }
}
