/*
 * Tests a chip cube LC driver's configuration, control, method, process and module-action objects
 * without an instrument host. DriverDataHost stands in for the host: Serve hooks a driver object's
 * request, store and unlock events to a file storage service in a temporary folder and records the
 * IDs that get stored. ConfigXml produces the settings XML for a chip through a fresh ConfigIF.
 * Connected feeds that XML to a ControlIF and connects, after which the tests compare the
 * non-query instructions the device driver sent. Every connected ControlIF is disconnected in a
 * finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Agilent.DriverBase.DriverBaseBO;
using Agilent.DriverBase.DriverBaseBO.Serializer;
using Agilent.LCDrivers.ChipCube.BusinessObjects;
using Agilent.LCDrivers.LCBaseBO;
using Agilent.LCDrivers.RapidControl.ChipCube;
using Agilent.LCDrivers.RapidControl.ChipCube.Actions;
using Agilent.LCDrivers.RapidControl.RCDriverBase.UIControls.Base;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.DriverStorageInterfaces;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using LabDeviceToolkit.IO;
using Xunit;

namespace Tests.P035
{
    /// <summary>Plays the host: serves a driver object's data events from a storage folder.</summary>
    public sealed class DriverDataHost
    {
        /// <summary>
        /// One storage folder per host, and each test class instance makes its own host, so tests
        /// do not share stored data.
        /// </summary>
        public readonly FileDriverStorageService Storage = new FileDriverStorageService(TestUtil.TempDir());
        /// <summary>
        /// IDs in the order they were stored, with repeats kept, so a test can check that a save
        /// went through the host.
        /// </summary>
        public readonly List<string> Stored = new List<string>();

        /// <summary>
        /// Hooks all three data events and returns the same object, so creating and serving a
        /// driver object fit in one expression.
        /// </summary>
        public T Serve<T>(T driverObject) where T : IRCDriverDataEventsIF
        {
            driverObject.RequestDriverData += (string id, IRCDriverDataOptions o, ref IRCDriverData data, ref int cookie) =>
            {
                string text;
                // Request hands back the stored text and a cookie. The cookie reaches the driver
                // through the ref parameter, and a later store or unlock passes it back to the
                // storage.
                Storage.Request(id, Mode(o), (DriverDataScope)o.Scope, out cookie, out text);
                data.DriverData = text;
            };
            // The ID is recorded before the store, so it appears in Stored even if the store
            // throws.
            driverObject.StoreDriverData += (id, o, data, cookie) => { Stored.Add(id); Storage.Store(id, data.DriverData, cookie, Mode(o), (DriverDataScope)o.Scope); };
            driverObject.UnlockDriverData += (id, o, cookie) => Storage.Unlock(id, cookie, Mode(o), (DriverDataScope)o.Scope);
            return driverObject;
        }

        static DriverDataMode Mode(IRCDriverDataOptions o)
        {
            // Read-write maps to Store, and every other mode maps to RequestReadOnly.
            return o.Mode == EDriverDataMode.DDM_READWRITE ? DriverDataMode.Store : DriverDataMode.RequestReadOnly;
        }
    }

    public class ChipCubeDriverTests
    {
        /// <summary>
        /// A fresh host per test, since xUnit builds a new class instance for each test.
        /// </summary>
        readonly DriverDataHost m_host = new DriverDataHost();

        static T Field<T>(object target, string name)
        {
            // Walks up the base types because GetField with NonPublic does not return private
            // fields declared in a base class. A name found on no type throws
            // MissingFieldException.
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public);
                if (field != null)
                    return (T)field.GetValue(target);
            }
            throw new MissingFieldException(name);
        }

        string ConfigXml(string chipId)
        {
            // Each call uses its own ConfigIF, so the chip set here does not change any other
            // object's configuration.
            var configIF = m_host.Serve(new ConfigIF());
            configIF.ConfigBO.Config.SetNewChip(chipId);
            string xml;
            configIF.GetConfigSettings(out xml);
            return xml;
        }

        ControlIF Connected(string chipId)
        {
            var controlIF = m_host.Serve(new ControlIF());
            controlIF.SetConfigSettings(ConfigXml(chipId));
            // The caller must call Disconnect, as each test does in its finally block.
            Assert.True(controlIF.Connect());
            return controlIF;
        }

        static int Count(ControlIF controlIF)
        {
            // The number of instructions sent so far. It is taken before an action so that Sent
            // can skip the earlier ones.
            return Field<AgilentLCDevDrv>(controlIF, "m_LCDevDrv").SentInstructions.Count;
        }

        /// <summary>The instructions sent after the first ones, queries left out.</summary>
        static string[] Sent(ControlIF controlIF, int after)
        {
            // Queries are the instructions that end in '?'. Dropping them leaves only commands, so
            // the expected lists do not depend on polling.
            return Field<AgilentLCDevDrv>(controlIF, "m_LCDevDrv").SentInstructions.Skip(after).Where(i => !i.EndsWith("?")).ToArray();
        }

        [Fact]
        public void Configuration_takes_options_licence_slot_auto_configuration_and_the_config_UI()
        {
            var configIF = m_host.Serve(new ConfigIF());
            IRCConfigOptions options;
            configIF.GetConfigOptions(out options);
            Assert.Equal("AgilentChipCubeDriver", options.UniqueStorageName);
            int[] keySlots;
            configIF.GetKeySlots(out keySlots);
            Assert.Equal(new[] { 1200 }, keySlots);

            // An auto configuration result with a serial number, the CONTACTS option and the
            // pump's identifier in two query results.
            configIF.SetAutoConfigSettings("<AutoConfigResultType><MainModuleConfigResult><SerialNumber>DE00000042</SerialNumber>"
                + "<Options><Option>CONTACTS</Option></Options><QueryResults><QueryResult>PGRP \"G1376A:DE001\"</QueryResult>"
                + "<QueryResult>GRP \"G1376A:DE001\"</QueryResult></QueryResults></MainModuleConfigResult></AutoConfigResultType>");
            var config = configIF.ConfigBO.Config;
            Assert.Equal("DE00000042", config.SerialNumber);
            // The CONTACTS option must set the external contacts board flag.
            Assert.True(config.IsExternalContactsBoardInstalled);
            // The pump's identifier must come from the quoted text of the query results.
            Assert.Equal("G1376A:DE001", config.SelectedAnalyticalPump.ModuleIdentifier);
            string xml;
            configIF.GetConfigSettings(out xml);
            Assert.Contains("DE00000042", xml);

            using (var ui = m_host.Serve(new ConfigUI()))
            {
                ui.SetConfigSettings(xml);
                var pumps = Field<UltraComboEditor>(ui, "ultraComboEditorAnalyticalChipCube");
                var pumpItems = (List<string>)pumps.DataSource;
                // The pump list holds two items, and the identifier from auto configuration is the
                // second.
                Assert.Equal(2, pumpItems.Count);
                Assert.Equal("G1376A:DE001", pumpItems[1]);
                Assert.Equal("DE00000042", Field<UltraTextEditor>(ui, "ultraTextEditorSerialNumber").Text);
                string back;
                ui.GetConfigSettings(out back);
                Assert.Contains("<SerialNumber>DE001</SerialNumber>", back);
            }
        }

        [Fact]
        public void Config_UI_lays_out_its_controls_and_hands_on_an_edited_name_and_injection_volume()
        {
            // The UI is hosted in a shown form so its layout runs before the positions are
            // checked.
            using (var form = new Form())
            {
                var ui = m_host.Serve(new ConfigUI());
                ui.SetConfigSettings(ConfigXml("CHIP-A"));
                form.Controls.Add(ui);
                form.Show();
                // The list grows while the loop runs and the loop re-reads Count, so this walks
                // every nested control breadth-first: ui, then its children, then their children.
                var controls = new List<Control> { ui };
                for (int i = 0; i < controls.Count; i++)
                    controls.AddRange(controls[i].Controls.Cast<Control>());
                // Skip(1) leaves out ui itself, and hidden controls are not checked.
                foreach (var c in controls.Skip(1).Where(c => c.Visible))
                {
                    // Each control is the one found at its own centre, and shows its caption (a bound one shows data).
                    var centre = new System.Drawing.Point(c.Left + c.Width / 2, c.Top + c.Height / 2);
                    // Left and Top are in the parent's coordinates, which GetChildAtPoint also
                    // uses, so a sibling covering the centre would be returned instead and fail
                    // the assert.
                    Assert.Same(c, c.Parent.GetChildAtPoint(centre, GetChildAtPointSkip.Invisible));
                    // Controls placed directly on ui, text boxes, combo boxes and bound controls
                    // may be empty.
                    if (c.Parent != ui && !(c is TextBoxBase) && !(c is ComboBox) && c.DataBindings.Count == 0)
                        Assert.False(c.Text == "", c.Name + " shows no caption");
                }

                // The edits are made on the controls and read back through GetConfigSettings.
                Field<UltraTextEditor>(ui, "ultraTextEditorDeviceName").Text = "Cube A";
                Field<UltraNumericEditor>(ui, "tallalorNumericEditorInjectionPathVolume").Text = "12";
                string back;
                ui.GetConfigSettings(out back);
                Assert.Contains("<DisplayName>Cube A</DisplayName>", back);
                Assert.Contains("<InjectionPathVolume>12</InjectionPathVolume>", back);
            }
        }

        [Fact]
        public void Control_connects_the_module_merges_changes_and_sends_commands()
        {
            var controlIF = Connected("CHIP-A");
            try
            {
                var config = controlIF.ConfigBO.Config;
                Assert.NotNull(controlIF.ModuleAccess);

                controlIF.SetConfigSettings(ConfigXml("CHIP-B"));
                // Settings applied while connected are merged into the existing config object
                // rather than replacing it, so a reference taken earlier still shows the new chip.
                Assert.Same(config, controlIF.ConfigBO.Config);
                Assert.Equal("CHIP-B", config.ChipType.ChipId);

                int before = Count(controlIF);
                controlIF.DoDirectControl(new ChipCubeCommand_ResetChipCube(config));
                // The reset sends CLER and then RSET after the count taken just before it.
                Assert.Equal(new[] { "CLER", "RSET" }, Sent(controlIF, before));
            }
            finally
            {
                controlIF.Disconnect();
            }
        }

        [Fact]
        public void Method_UI_shows_and_edits_the_method()
        {
            var controlIF = Connected("CHIP-A");
            var item = new ShowChipCubeMethodUIInternallyItem();
            // The item is given the connected control's objects, and Execute then shows the method
            // UI.
            item.Initialize(controlIF.ConfigBO, controlIF.StatusBO, controlIF.ServiceProvider);
            item.Execute();
            // The form that holds the UI is kept so it can be closed in the finally block.
            var form = item.MethodUI.FindForm();
            try
            {
                var methodUI = (MethodUI)item.MethodUI;
                // MethodBO is read through the auto-property's backing field, by name.
                var method = ((ChipCubeMethodBO)Field<object>(methodUI, "<MethodBO>k__BackingField")).Method;
                var check = Field<UltraCheckEditor>(methodUI, "ultraCheckEditorUseGradientDelayReduction");
                // The check box and the method follow each other in both directions.
                Assert.Equal(method.UseGradientDelayReduction, check.Checked);
                check.Checked = !method.UseGradientDelayReduction;
                Assert.Equal(check.Checked, method.UseGradientDelayReduction);
                var carryOver = Field<UltraCheckEditor>(methodUI, "ultraCheckEditorEnableCarryOverReduction");
                var washCycles = Field<Control>(methodUI, "ultraNumericEditorWashCycles");
                carryOver.Checked = true;
                // Enabling carry-over reduction sets the method's flag and enables the wash cycles
                // editor.
                Assert.True(method.CarryOverReduction.Enabled && washCycles.Enabled);
                // With B set to 30, A shows 100 − 30 = 70.
                Field<UltraNumericEditor>(methodUI, "tallalorNumericEditorSolventBPercentage").Value = 30.0;
                Assert.Equal("70", Field<Control>(methodUI, "ultraLabelSolventAPercentage").Text); // solvent A follows B at once
                carryOver.Checked = false;
                // Unchecking carry-over reduction disables the wash cycles editor again.
                Assert.False(washCycles.Enabled);
                var channels = Field<UltraOptionSet>(methodUI, "ultraOptionSetChannelA");
                Assert.True(((RadioButton)channels.Controls[0]).Checked); // Channel1, the method's
                ((RadioButton)channels.Controls[1]).Checked = true; // Channel2
                // Checking the second radio button sets the first composition entry's channel to
                // Channel2.
                Assert.Equal((int)SelectedSolventChannelEnum.Channel2, method.CarryOverReduction.SolventComposition[0].SelectedSolventChannel);
                var inner = Field<UltraCombo>(methodUI, "ultraComboInnerValvePosition");
                inner.SelectedIndex = inner.FindStringExact("Analysis"); // picked in the drop-down
                string xml;
                methodUI.GetMethodSettings(out xml);
                Assert.Contains("UseGradientDelayReduction", xml);
                // Analysis is saved as inner valve position 1.
                Assert.Contains("<InnerValvePosition>1</InnerValvePosition>", xml);
            }
            finally
            {
                // The form is closed and disposed before the control is disconnected.
                form.Close();
                form.Dispose();
                controlIF.Disconnect();
            }
        }

        [Fact]
        public void Process_gives_the_expected_trace_of_the_method()
        {
            var processIF = m_host.Serve(new ProcessIF());
            processIF.SetConfigSettings(ConfigXml("CHIP-A"));
            int scaleType;
            double min, max;
            processIF.GetExpectedTraceScaling(1, out scaleType, out min, out max);
            Assert.Equal(1, scaleType);

            double[] time, data;
            // While no expected trace is declared, asking for trace 1 throws.
            Assert.Throws<ArgumentOutOfRangeException>(() => processIF.GetExpectedTraceData(1, out time, out data));

            // A capability that declares the inner valve trace: home position, then each timetable step.
            var traces = processIF.ConfigBO.Config.ExpectedTraces;
            // A StepUp trace for the inner valve. Its starting value comes from the method's
            // InnerValvePosition, and each ChangeInnerValvePositionType entry's Position gives a
            // later value.
            var trace = new ExpectedTracesProperties { TTEntryType = "ChangeInnerValvePositionType", TTEntryProperty = "Position", MethodProperty_Home = "InnerValvePosition", TraceRampType = ExpectedTracesPropertiesTraceRampType.StepUp };
            // The trace is added to the config's list and removed again in the finally block.
            traces.Add(trace);
            try
            {
                var method = processIF.MethodBO.Method;
                var entry = (ChangeInnerValvePositionType)method.Timetable.CreateInstruction(typeof(ChangeInnerValvePositionType));
                entry.Time = 1.5;
                // The entry's position is made to differ from the home position, so the step shows
                // in the data.
                entry.Position = method.InnerValvePosition == 0 ? 1 : 0;
                method.Timetable.TimetableEntry.Add(entry);
                // The changed method is serialized and applied back through SetMethodSettings.
                processIF.SetMethodSettings(processIF.MethodBO.Serialize());

                Assert.True(processIF.GetExpectedTraceData(1, out time, out data));
                // StepUp gives two points per change. With a home position of 0 and an entry at
                // 1.5 that moves to 1, time is 0, 1.5, 1.5 and data is 0, 0, 1, so the value holds
                // until 1.5 and then jumps.
                Assert.Equal(new[] { 0, 1.5, 1.5 }, time);
                Assert.Equal(new double[] { method.InnerValvePosition, method.InnerValvePosition, entry.Position }, data);
            }
            finally
            {
                traces.Remove(trace);
            }
        }

        [Fact]
        public void Chip_type_list_shows_the_chip_types_and_saves_them_through_the_host()
        {
            using (var ui = m_host.Serve(new ConfigUI()))
            {
                // ChipTypeList is reached by name in the driver's assembly.
                var type = typeof(ConfigUI).Assembly.GetType("Agilent.LCDrivers.RapidControl.ChipCube.ChipTypeList");
                // ConfigBO is a non-public property declared on ConfigUI itself, and DeclaredOnly
                // keeps the lookup to that type.
                var config = ((ChipCubeConfigBO)typeof(ConfigUI).GetProperty("ConfigBO", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly).GetValue(ui)).Config;
                using (var dialog = (Form)Activator.CreateInstance(type, config))
                {
                    var grid = Field<UltraGrid>(dialog, "ChipUltraGrid");
                    // The grid's ChipId cells list the chip types, including the two used
                    // elsewhere in these tests.
                    var ids = grid.Rows.Select(r => (string)r.Cells["ChipId"].Value).ToList();
                    Assert.Contains("CHIP-A", ids);
                    Assert.Contains("CHIP-B", ids);
                    // Export stays disabled until a row is active.
                    Assert.False(Field<Infragistics.Win.Misc.UltraButton>(dialog, "ultraButtonExport").Enabled);

                    grid.Rows[0].Activate();
                    // UpdateEnableStates is called directly after the first row is activated, so
                    // the buttons reflect that row.
                    type.GetMethod("UpdateEnableStates", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(dialog, null);
                    Assert.True(Field<Infragistics.Win.Misc.UltraButton>(dialog, "ultraButtonExport").Enabled);

                    // OK must save the user chip type definitions through the host's store event.
                    type.GetMethod("ultraButtonOk_Click", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(dialog, new object[] { null, EventArgs.Empty });
                    Assert.Contains("ChipTypeUserDefinitions", m_host.Stored);
                }
            }
        }

        [Fact]
        public void Module_actions_reset_move_the_chip_adjust_the_tip_and_show_details()
        {
            var controlIF = Connected("CHIP-A");
            try
            {
                // Every item type that the generic interface lists is created and initialized with
                // the connected objects.
                var itemTypes = new GenericIF().GetItemTypeList();
                Assert.Contains(typeof(ResetChipCubeItem), itemTypes);
                var items = itemTypes.Select(t => (ItemBase)Activator.CreateInstance(t)).ToList();
                foreach (var item in items)
                    item.Initialize(controlIF.ConfigBO, controlIF.StatusBO, controlIF.ServiceProvider);

                int before = Count(controlIF);
                // Single requires exactly one reset item.
                var reset = items.OfType<ResetChipCubeItem>().Single();
                Assert.True(reset.Enabled);
                reset.Execute();
                items.OfType<MoveChipToUnloadPositionItem>().Single().Execute();
                // Reset sends CLER and RSET, and moving the chip to the unload position sends LOAD
                // 0.
                Assert.Equal(new[] { "CLER", "RSET", "LOAD 0" }, Sent(controlIF, before));

                ((LCStatusBaseType)controlIF.StatusBO.Status).IsAcquisitionJobExecuting = true;
                // Reset is disabled while an acquisition job runs, and the flag is set back
                // straight after.
                Assert.False(reset.Enabled);
                ((LCStatusBaseType)controlIF.StatusBO.Status).IsAcquisitionJobExecuting = false;

                // The tip adjustment item is created and initialized on its own.
                var tip = new TipAdjustmentItem();
                tip.Initialize(controlIF.ConfigBO, controlIF.StatusBO, controlIF.ServiceProvider);
                using (var tipUI = tip.CreateControl())
                {
                    before = Count(controlIF);
                    var up = tipUI.GetType().GetMethod("ultraButtonUp_Click", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                    // Each up click sends ADYR 1. Cancel then sends ADYR -2, the negated sum of
                    // the two steps: 1 + 1 = 2.
                    up.Invoke(tipUI, new object[] { null, EventArgs.Empty });
                    up.Invoke(tipUI, new object[] { null, EventArgs.Empty });
                    tipUI.GetType().GetMethod("ultraButtonCancel_Click", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(tipUI, new object[] { null, EventArgs.Empty });
                    Assert.Equal(new[] { "ADYR 1", "ADYR 1", "ADYR -2" }, Sent(controlIF, before));
                }

                // The details item's control must be of type ChipDetailsUI.
                using (var details = items.OfType<ChipDetailsItem>().Single().CreateControl())
                    Assert.Equal("ChipDetailsUI", details.GetType().Name);
            }
            finally
            {
                controlIF.Disconnect();
            }
        }
    }
}
