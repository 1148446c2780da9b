/*
 * Tests the engine launcher's tray form. The form is created by type name and shown so its Load
 * runs, and its menu items are clicked through their private fields. A shared launcher shuts all
 * engines down before each form starts, so every test begins with engines stopped; the same
 * launcher reports the engine states the tests compare. Each test ends by clicking Exit, which the
 * last test shows disposes the form.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using AgtVoyEngLauncherLib;
using Xunit;

namespace Tests.P098
{
    public class LauncherUITests
    {
        /// <summary>
        /// One launcher for all tests, used to stop engines, read their states and fetch an engine
        /// by name.
        /// </summary>
        static readonly AgtVoyEngLauncherClass Launcher = new AgtVoyEngLauncherClass();

        // The tray form as the program starts it: shown, so its Load creates the launcher and reads the states.
        static Form StartUI()
        {
            // Stops engines an earlier test left running, so the menu starts with Start enabled
            // and Shutdown disabled.
            Launcher.ShutdownEngines(1);
            // The true argument makes a missing type throw instead of returning null.
            var ui = (Form)Activator.CreateInstance(Type.GetType("Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyEngLauncherUI.LauncherUI, AgtVoyEngLauncherUI", true));
            ui.Show();
            return ui;
        }

        static ToolStripMenuItem Item(Form ui, string name) { return (ToolStripMenuItem)TestUtil.Get(ui, name); }

        static EngineState[] States()
        {
            Array names, states;
            Launcher.GetEngineStates(out names, out states);
            // states comes back as an untyped Array and is cast element by element.
            return states.Cast<EngineState>().ToArray();
        }

        [Fact]
        public void StartEnginesFromTrayMenuRunsAllEnginesAndOffersShutdownOnly()
        {
            Form ui = StartUI();
            Assert.True(Item(ui, "mnuStartEngines").Enabled);
            Assert.False(Item(ui, "mnuShutdownEngines").Enabled);
            Item(ui, "mnuStartEngines").PerformClick();
            // All three engines are running after Start.
            Assert.Equal(new[] { EngineState.Running, EngineState.Running, EngineState.Running }, States());
            Assert.False(Item(ui, "mnuStartEngines").Enabled);
            Assert.True(Item(ui, "mnuShutdownEngines").Enabled);
            Item(ui, "mnuExit").PerformClick();
        }

        [Fact]
        public void ShutdownIsRefusedWhileAWorklistRunsThenStopsTheEngines()
        {
            Form ui = StartUI();
            Item(ui, "mnuStartEngines").PerformClick();
            object wkls = null;
            Launcher.GetEngine("WklsEng", ref wkls);
            ((AgtVoyWklsEngLib.IAgtVoyWklsEng)wkls).RunWorklist(new object());
            Item(ui, "mnuShutdownEngines").PerformClick();
            Assert.All(States(), s => Assert.Equal(EngineState.Running, s));
            ((AgtVoyWklsEngLib.IAgtVoyWklsEng)wkls).AbortExecution();
            Item(ui, "mnuShutdownEngines").PerformClick();
            Assert.All(States(), s => Assert.Equal(EngineState.NotRunning, s));
            Assert.True(Item(ui, "mnuStartEngines").Enabled);
            Item(ui, "mnuExit").PerformClick();
        }

        [Fact]
        public void EnginesStartedByAnotherClientOnAnotherThreadUpdateTheTrayMenu()
        {
            Form ui = StartUI();
            // Started from a thread-pool thread by a second launcher object, without using the
            // form's menu.
            Task.Run(() => new AgtVoyEngLauncherClass().StartupEngines()).Wait();
            // The form learns of this through its message loop, so messages are pumped for up to
            // 50 × 20 ms = 1 s until Start turns disabled.
            for (int i = 0; i < 50 && Item(ui, "mnuStartEngines").Enabled; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
            Assert.False(Item(ui, "mnuStartEngines").Enabled);
            Assert.True(Item(ui, "mnuShutdownEngines").Enabled);
            Item(ui, "mnuExit").PerformClick();
        }

        [Fact]
        public void KnownEngineErrorCodesGetAWarningBoxOthersTheErrorDialogAndExitCloses()
        {
            Form ui = StartUI();
            var shown = new System.Collections.Generic.List<string>();
            // A WinForms timer ticks on the UI thread even while a modal box runs its own message
            // loop, so it can record and close each box DisplayErrorMessage opens.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (box == null) return;
                shown.Add(box.GetType().Name);
                box.Close();
            };
            timer.Start();
            // The first two codes get a MessageBoxForm and the third the SyvaTiaErrorDialog, in
            // that order.
            foreach (int code in new[] { unchecked((int)0x80040FA3), unchecked((int)0x80040FA4), unchecked((int)0x80040FA1) })
                TestUtil.Call(ui, "DisplayErrorMessage", code, new Exception("engine failed"));
            timer.Stop();
            Assert.Equal(new[] { "MessageBoxForm", "MessageBoxForm", "SyvaTiaErrorDialog" }, shown);

            Item(ui, "mnuExit").PerformClick();
            Assert.True(ui.IsDisposed);
        }
    }
}
