using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Win32;

// Tests share the registry and static singletons of the parts: run them one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
// After each test, the registry values it set through TestUtil are put back.
[assembly: Tests.RestoreRegistry]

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

        /// <summary>An HKLM value as it was before the first test changed it, with each spelling of its key the tests used.</summary>
        sealed class Kept
        {
            public string Key, Name;
            public object Old;
            public RegistryValueKind Kind;
            public bool KeyExisted, Changed;
            public readonly List<string> Spellings = new List<string>();
        }

        static readonly List<Kept> kept = new List<Kept>();

        /// <summary>Sets a value under an HKLM key, making the key; returns the value it had before the tests (put back after the test).</summary>
        public static object SetRegistry(string key, string name, object value)
        {
            object old = KeepRegistry(key, name);
            WriteRegistry(key, name, value, RegistryValueKind.Unknown);
            return old;
        }

        /// <summary>
        /// Notes an HKLM value that the test changes, to be put back after the test (removed, with its key if the key was new
        /// and is left empty, when it was not there); returns it. Mono keeps a cache of a key's values for each spelling of
        /// the key in a process, which is read once and written out whole: the value is read once in the test process (before
        /// any test changed it), written to disk at once, and put back through every spelling that the tests used.
        /// </summary>
        static object KeepRegistry(string key, string name)
        {
            string same = string.Join("\\", key.ToLowerInvariant().Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries));
            Kept e = kept.Find(x => x.Key == same && string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));
            if (e == null)
                using (RegistryKey k = Registry.LocalMachine.OpenSubKey(key))
                {
                    e = new Kept { Key = same, Name = name, KeyExisted = k != null, Old = k == null ? null : k.GetValue(name) };
                    e.Kind = e.Old == null ? RegistryValueKind.Unknown : k.GetValueKind(name);
                    kept.Add(e);
                }
            if (!e.Spellings.Contains(key))
                e.Spellings.Add(key);
            e.Changed = true;
            return e.Old;
        }

        static void WriteRegistry(string key, string name, object value, RegistryValueKind kind)
        {
            using (RegistryKey k = Registry.LocalMachine.CreateSubKey(key))
            {
                if (value == null) k.DeleteValue(name, false);
                else if (kind == RegistryValueKind.Unknown) k.SetValue(name, value);
                else k.SetValue(name, value, kind);
                k.Flush();
            }
        }

        /// <summary>Puts back the values changed since the last call.</summary>
        public static void RestoreRegistry()
        {
            foreach (Kept e in kept.Where(x => x.Changed))
            {
                e.Changed = false;
                foreach (string key in e.Spellings)
                    WriteRegistry(key, e.Name, e.Old, e.Kind);
                if (e.KeyExisted)
                    continue;
                bool empty;
                using (RegistryKey k = Registry.LocalMachine.OpenSubKey(e.Spellings[0]))
                    empty = k != null && k.ValueCount == 0 && k.SubKeyCount == 0;
                if (empty)
                    Registry.LocalMachine.DeleteSubKey(e.Spellings[0], false);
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

    /// <summary>Puts back the registry values that a test set through TestUtil, after it has run, failed or not.</summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class RestoreRegistryAttribute : Xunit.Sdk.BeforeAfterTestAttribute
    {
        public override void After(MethodInfo methodUnderTest) { TestUtil.RestoreRegistry(); }
    }
}
