// Test helper, not shipped: runs the console (part 076) in a process of its own for its tests (see tests/076/ConsoleHost.cs).
using System;
using System.Reflection;
using System.Threading;

namespace Tests.P076
{
    /// <summary>
    /// Started by a test as "mono ConsoleDriver.exe APPBASE": makes an application domain on APPBASE (which holds the
    /// build's bin by link), in which the console's exe is the entry assembly, and reads commands from standard input:
    /// "call TYPE METHOD ARG" runs that static method of the tests in the domain (with "arg" set) and answers what it left
    /// in "result"; "start ARGS" runs the console's Main there on a thread of its own; a second start makes a new domain
    /// (a second console in the same process). Answers go to standard output, one line each; the console's own output
    /// goes to standard error. Fields are tab-separated, with tabs, newlines and percent signs escaped.
    /// </summary>
    static class ConsoleDriver
    {
        static AppDomain domain;
        static bool started;
        static int count;

        static void Main(string[] args)
        {
            string appBase = args[0];
            domain = NewDomain(appBase);
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                string[] f = line.Split('\t');
                try
                {
                    if (f[0] == "start")
                    {
                        if (started)
                            domain = NewDomain(appBase);
                        started = true;
                        AppDomain d = domain;
                        string[] mainArgs = new string[f.Length - 1];
                        for (int i = 1; i < f.Length; i++) mainArgs[i - 1] = Unescape(f[i]);
                        var ui = new Thread(() => d.ExecuteAssembly(appBase + "/bin/AgtMassHunterAcquisition.exe", mainArgs)) { IsBackground = true };
                        ui.SetApartmentState(ApartmentState.STA);
                        ui.Start();
                        Console.Out.WriteLine("=");
                    }
                    else
                    {
                        MethodInfo m = Type.GetType(Unescape(f[1]), true).GetMethod(f[2], BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                        domain.SetData("arg", f.Length > 3 ? Unescape(f[3]) : null);
                        domain.SetData("result", null);
                        domain.DoCallBack((CrossAppDomainDelegate)Delegate.CreateDelegate(typeof(CrossAppDomainDelegate), m));
                        object result = domain.GetData("result");
                        Console.Out.WriteLine(result == null ? "=" : "=\t" + Escape(result.ToString()));
                    }
                }
                catch (Exception e)
                {
                    Console.Out.WriteLine("!\t" + Escape(e.ToString()));
                }
                Console.Out.Flush();
            }
        }

        static AppDomain NewDomain(string appBase)
        {
            AppDomain d = AppDomain.CreateDomain("console" + ++count, null, new AppDomainSetup { ApplicationBase = appBase + "/", PrivateBinPath = "bin;bin/tests" });
            // The tests' assembly is loaded first, so the console's pane catalog finds it loaded (one copy of its statics).
            d.Load("Tests");
            d.DoCallBack(ToStandardError);
            return d;
        }

        static void ToStandardError() { Console.SetOut(Console.Error); }

        public static string Escape(string s) { return s.Replace("%", "%25").Replace("\t", "%09").Replace("\n", "%0A").Replace("\r", "%0D"); }

        public static string Unescape(string s) { return Uri.UnescapeDataString(s); }
    }
}
