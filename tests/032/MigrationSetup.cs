using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Tests.P032
{
    /// <summary>
    /// What the migration tests of 032 and 086 share: homes of their own in the registry, method folders made under a one-letter
    /// top folder (the code takes a path's first folder for its drive letter) with the working folder at the root (it trims the
    /// leading separator of a path), and the message boxes the migration shows answered.
    /// </summary>
    public sealed class MigrationSetup : IDisposable
    {
        static readonly Type G = typeof(Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex).Assembly.GetType("Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.Globals");
        const string Drive = "/q";
        readonly bool driveMade;
        readonly string oldDir = Environment.CurrentDirectory;
        public readonly string Root, Customer = TestUtil.TempDir(), Install = TestUtil.TempDir();
        /// <summary>The texts of the message boxes answered.</summary>
        public readonly List<string> Messages = new List<string>();
        Timer dismisser;

        public MigrationSetup()
        {
            TestUtil.SetRegistry((string)G.GetField("MASSHUNTER_WORKSTATION_ACQ").GetValue(null), "Home", Install);
            TestUtil.SetRegistry((string)G.GetField("MASSHUNTERBASEREGKEY").GetValue(null), "CustomerHome", Customer);
            driveMade = !Directory.Exists(Drive);
            Root = Path.Combine(Drive, "t" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Root);
            Environment.CurrentDirectory = "/";
        }

        /// <summary>A method folder of the older format: info.xml and one set-point file per device (type_ordinal.stg).</summary>
        public string Method(string parent, string name, params string[] setpoints)
        {
            string dir = Path.Combine(parent, name);
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "info.xml"), "<?xml version=\"1.0\"?><Properties><Version>B.05.00</Version>" +
                "<PreRunScript><ProjectName /><ProcedureName /><InParameter /><DisplayString /></PreRunScript>" +
                "<PostRunScript><ProjectName /><ProcedureName /><InParameter /><DisplayString /></PostRunScript>" +
                "<Description>" + name + "</Description><EstimatedRunTime>0</EstimatedRunTime></Properties>");
            for (int i = 0; i < setpoints.Length; i += 2)
                File.WriteAllText(Path.Combine(dir, setpoints[i] + ".stg"), setpoints[i + 1]);
            return dir;
        }

        /// <summary>A pump's set-point: its model, flow, stop time and one time table row.</summary>
        public static string Pump(string model, double flow)
        {
            return "<Setpoint><Value Location=\"ObjType\">154</Value>" +
                "<Value Location=\"reg[configuration].obj[1].ndr[ComponentModel]\">" + model + "</Value>" +
                "<Value Location=\"reg[configuration].obj[1].ndr[ComponentOrdinal]\">1</Value>" +
                "<Value Location=\"reg[setpoint].obj[1].ndr[Flow]\" Type=\"Double\">" + flow + "</Value>" +
                "<Value Location=\"reg[setpoint].obj[1].ndr[ColumnFlow]\" Type=\"Double\">" + (flow * 10) + "</Value>" +
                "<Value Location=\"reg[setpoint].obj[1].ndr[StopTime]\" Type=\"Double\">12.5</Value>" +
                "<Value Location=\"reg[setpoint].obj[1].ndr[FPTimetable].tabhdr[NumberOfRows]\" Type=\"Int\">1</Value>" +
                "<Value Location=\"reg[setpoint].obj[1].ndr[FPTimetable].tabcell[1,Time]\" Type=\"Double\">5</Value>" +
                "<Value Location=\"reg[setpoint].obj[1].ndr[FPTimetable].tabcell[1,Flow]\" Type=\"Double\">0.6</Value>" +
                "<Value Location=\"reg[setpoint].obj[1].ndr[FPTimetable].tabcell[1,Pressure]\" Type=\"Double\">-1</Value></Setpoint>";
        }

        /// <summary>Done to each window before it is answered (e.g. a file name typed).</summary>
        public Action<Form> Fill = f => { };

        /// <summary>
        /// Answers every window the code opens beside the given ones, noting its text, until Dispose: presses its default
        /// button (OK, Save), or closes it.
        /// </summary>
        public void AnswerDialogs(params Form[] own)
        {
            dismisser = new Timer { Interval = 100 };
            dismisser.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => !own.Contains(f) && f.Visible).ToList())
                {
                    var message = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance); // (a message box's text)
                    Messages.Add(string.Join(" ", new[] { f.Text, message == null ? "" : message.GetValue(f) }.Concat(f.Controls.Cast<Control>().Select(c => c.Text))));
                    Fill(f);
                    if (f.AcceptButton != null) f.AcceptButton.PerformClick(); else f.Close();
                }
            };
            dismisser.Start();
        }

        /// <summary>Pumps the window messages until the condition holds (or the time is up).</summary>
        public static bool WaitFor(Func<bool> done, int seconds = 30)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return done();
        }

        public static string Xml(string file)
        {
            return File.ReadAllText(file);
        }

        public void Dispose()
        {
            if (dismisser != null) dismisser.Dispose();
            Environment.CurrentDirectory = oldDir;
            try { Directory.Delete(Root, true); if (driveMade) Directory.Delete(Drive, true); } catch (IOException) { }
        }
    }
}
