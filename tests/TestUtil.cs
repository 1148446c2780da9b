using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Microsoft.Win32;

// Tests share the console, the registry and static singletons of the parts: run them one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Small reflection and process helpers shared by the part tests.</summary>
    public static class TestUtil
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>Runs a program's Main in this process and returns what it printed.</summary>
        public static string RunMain(string typeName, params string[] args)
        {
            var output = new StringWriter();
            var old = Console.Out;
            Console.SetOut(output);
            try { Type.GetType(typeName, true).GetMethod("Main", All).Invoke(null, new object[] { args }); }
            finally { Console.SetOut(old); }
            return output.ToString();
        }

        /// <summary>Starts bin/NAME.exe under mono in a working folder and returns its output.</summary>
        public static string RunExe(string exe, string workDir, string arguments)
        {
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe) + "\" " + arguments)
            { WorkingDirectory = workDir, UseShellExecute = false, RedirectStandardOutput = true };
            using (var p = Process.Start(info))
            {
                string text = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return text;
            }
        }

        public static object Get(object target, string name) { return target.GetType().GetField(name, All).GetValue(target); }

        public static object Call(object target, string name, params object[] args)
        {
            try { return target.GetType().GetMethod(name, All).Invoke(target, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        /// <summary>Sets a value under an HKLM key, making the key; returns the value it replaced.</summary>
        public static object SetRegistry(string key, string name, object value)
        {
            using (RegistryKey k = Registry.LocalMachine.CreateSubKey(key))
            {
                object old = k.GetValue(name);
                k.SetValue(name, value);
                return old;
            }
        }

        /// <summary>Writes a file, making its folder; backslashes in the path are taken as separators.</summary>
        public static void Write(string path, string text)
        {
            path = path.Replace('\\', '/');
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
        }

        /// <summary>Writes a file at a path the code builds with backslashes: Mono takes them literally in File calls
        /// but as separators where XML is loaded by name, so both forms are written.</summary>
        public static void WriteBoth(string path, string text)
        {
            foreach (string p in new[] { path, path.Replace('\\', '/') })
            {
                Directory.CreateDirectory(Path.GetDirectoryName(p));
                File.WriteAllText(p, text);
            }
        }

        public static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "t" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
