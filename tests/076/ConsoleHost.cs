using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Tests.P076
{
    /// <summary>
    /// Starts the console as a user does, in a process of its own: its Main, with the console's exe as the entry assembly
    /// (bin/tests/ConsoleDriver.exe makes that domain), on install and customer homes made in temp folders and on a registry
    /// of its own (MONO_REGISTRY_PATH, a temp folder) that holds only the values the test gives. The test acts in that
    /// process through static methods of this assembly (Call, WaitFor); Dispose ends the process, which ends the console,
    /// its mutex and its windows, and removes the temp folders.
    /// </summary>
    public sealed class ConsoleHost : IDisposable
    {
        static readonly Type G = typeof(Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex).Assembly.GetType("Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.Globals");
        public readonly string Install = TestUtil.TempDir(), Customer = TestUtil.TempDir();
        readonly string registry = TestUtil.TempDir(), appBase = TestUtil.TempDir();

        /// <summary>Registry values of the console's process (HKLM key, name, string or int value) and its environment, given before the start.</summary>
        public readonly List<Tuple<string, string, object>> Values = new List<Tuple<string, string, object>>();
        public readonly Dictionary<string, string> Environment = new Dictionary<string, string>();

        readonly string[] args;
        Process process;
        BlockingCollection<string> answers;
        readonly StringBuilder log = new StringBuilder();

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
            Run("ln", "-s \"" + target + "\" \"" + link + (link.EndsWith("\\") ? "\\" : "") + "\"");
        }

        static void Run(string program, string args)
        {
            using (var p = Process.Start(new ProcessStartInfo(program, args) { UseShellExecute = false }))
                p.WaitForExit();
        }

        public ConsoleHost(string panes, bool complianceOn = false, Action<ConsoleHost> prepare = null, params string[] args)
        {
            Values.Add(Tuple.Create((string)G.GetField("MASSHUNTER_WORKSTATION_ACQ").GetValue(null), "Home", (object)Install));
            Values.Add(Tuple.Create((string)G.GetField("MASSHUNTER_WORKSTATION_ACQ").GetValue(null), "ComplianceOn", (object)(complianceOn ? 1 : 0)));
            Values.Add(Tuple.Create((string)G.GetField("MASSHUNTERBASEREGKEY").GetValue(null), "CustomerHome", (object)Customer));
            Link(Install, "Configuration\\System");
            Link(Customer, "appstore\\_default\\");
            Link(Customer, "appstore\\_default\\Console\\");
            Link(Customer, "Configuration\\System\\Console\\CustomMenus");
            TestUtil.Write(Install + "/Configuration/System/Core/Core_Panelist.xml", "<PaneList>" + panes + "</PaneList>");
            TestUtil.Write(Install + "/Configuration/System/Core/contexts.xml", "<DSContextInfo><Context><ContextID>Acquisition</ContextID><DisplayName>Acquisition</DisplayName>" +
                "<IsDefault>true</IsDefault></Context><SupportedPane><ContextID>Acquisition</ContextID><PaneID>MethodPane</PaneID></SupportedPane>" +
                "<SupportedPane><ContextID>Acquisition</ContextID><PaneID>SpectrumPane</PaneID></SupportedPane><SupportedPane><ContextID>Acquisition</ContextID>" +
                "<PaneID>ActualsPane</PaneID></SupportedPane><Action><ContextID>Acquisition</ContextID>" +
                "<ActionID>MethodPane.LaunchAuditTrail</ActionID><OwnerID>MethodPane</OwnerID></Action></DSContextInfo>");
            TestUtil.Write(Customer + "/Configuration/System/Console/CustomMenus/CustomMenu.xsd",
                File.ReadAllText(Path.Combine(Bin, "../076_AgilentMassSpectrometryLCMSAcqui/config/CustomerHome/Configuration/System/Console/CustomMenus/CustomMenu.xsd")));
            if (prepare != null)
                prepare(this);

            // The domain's base is a temp folder holding the build's bin (and its reports) by link: the report manager
            // joins that base and its report folder with a backslash, which names a link made beside it.
            Symlink(Bin, appBase + "/bin");
            Symlink(Bin + "/Reports", appBase + "/Reports");
            Symlink(appBase + "/Reports", appBase + "\\Reports");
            this.args = args.Length > 0 ? args : new[] { "Console" };
            try { Begin(this.args); }
            catch { Dispose(); throw; }
        }

        /// <summary>Starts the console's process on the homes and registry of this host: the values, then Main with the arguments.</summary>
        void Begin(string[] args)
        {
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(Bin, "tests/ConsoleDriver.exe") + "\" \"" + appBase + "\"")
            { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = appBase };
            info.EnvironmentVariables["MONO_REGISTRY_PATH"] = registry;
            foreach (var e in Environment)
                info.EnvironmentVariables[e.Key] = e.Value;
            var answers = new BlockingCollection<string>();
            process = new Process { StartInfo = info };
            process.OutputDataReceived += (s, e) => { if (e.Data != null) answers.Add(e.Data); else answers.CompleteAdding(); };
            process.ErrorDataReceived += (s, e) => { lock (log) log.AppendLine(e.Data); };
            this.answers = answers;
            process.Start();
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            Call(SetValues, string.Join("\n", Values.Select(v => v.Item1 + "\t" + v.Item2 + "\t" + (v.Item3 is int ? "d" : "s") + "\t" + v.Item3)));
            Start(args);
        }

        /// <summary>Ends the console's process, then starts the console again on the same homes and registry.</summary>
        public void Restart()
        {
            End();
            Begin(args);
        }

        /// <summary>Runs the console's Main with these arguments, in a new domain of the same process when one has run already.</summary>
        public void Start(params string[] args) { Send("start" + string.Concat(args.Select(a => "\t" + Escape(a)))); }

        static string Bin { get { return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..")); } }

        static string Escape(string s) { return s.Replace("%", "%25").Replace("\t", "%09").Replace("\n", "%0A").Replace("\r", "%0D"); }

        /// <summary>Sends a command to the console's process and returns its answer (null for none); its error is thrown here.</summary>
        string Send(string command)
        {
            string answer = null;
            try
            {
                process.StandardInput.WriteLine(command);
                process.StandardInput.Flush();
                answers.TryTake(out answer, 120000);
            }
            catch (IOException) { }
            if (answer == null || answer.StartsWith("!"))
                throw new InvalidOperationException("The console's process " + (answer == null ? "did not answer" : "failed: " + Uri.UnescapeDataString(answer.Substring(2))) + "\n" + Log);
            return answer.Length > 2 ? Uri.UnescapeDataString(answer.Substring(2)) : null;
        }

        /// <summary>What the console's process has written to its standard error so far.</summary>
        public string Log { get { lock (log) return log.ToString(); } }

        /// <summary>True once the console's process has ended.</summary>
        public bool Ended { get { return process.WaitForExit(0); } }

        /// <summary>Runs the static method in the console's domain (with "arg" set) and returns what it left in "result".</summary>
        public string Call(CrossAppDomainDelegate action, object arg = null)
        {
            return Send("call\t" + Escape(action.Method.DeclaringType.AssemblyQualifiedName) + "\t" + action.Method.Name + (arg == null ? "" : "\t" + Escape(arg.ToString())));
        }

        /// <summary>Waits until the action (in the console's domain) leaves a result; returns it (null on time-out).</summary>
        public string WaitFor(CrossAppDomainDelegate action, object arg = null, int seconds = 60)
        {
            for (int i = 0; i < seconds * 10; i++)
            {
                string result = Call(action, arg);
                if (result != null)
                    return result;
                System.Threading.Thread.Sleep(100);
            }
            return null;
        }

        /// <summary>In the console's process, before the start: writes the registry values given as "key TAB name TAB s|d TAB value" lines.</summary>
        static void SetValues()
        {
            foreach (string[] f in ((string)Arg).Split('\n').Select(l => l.Split('\t')))
                using (RegistryKey k = Registry.LocalMachine.CreateSubKey(f[0]))
                    k.SetValue(f[1], f[2] == "d" ? (object)int.Parse(f[3]) : f[3]);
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

        void End()
        {
            if (process == null)
                return;
            try { process.Kill(); } catch (Exception) { }
            process.WaitForExit();
            process.Dispose();
        }

        public void Dispose()
        {
            End();
            foreach (string dir in new[] { Install, Customer, registry, appBase })
                Run("rm", "-rf \"" + dir + "\"");
        }
    }
}
