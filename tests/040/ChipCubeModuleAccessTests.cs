/*
 * Tests ChipCubeModuleAccess against the device object m_device. Tests set its query replies with
 * SetValue, push actuals and events through RaiseComponentData, and check the instructions it
 * collected in SentInstructions. Each test builds a configuration through the service, connects,
 * and disconnects at the end. The chip tag is read on a background thread, so WaitFor polls while
 * re-sending the load state and SentAfter drops the queries that reading interleaves.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Agilent.DriverBase.DriverBaseBO;
using Agilent.LCDrivers.ChipCube.BusinessObjects;
using Agilent.LCDrivers.ChipCube.ModuleAccess;
using Agilent.LCDrivers.Common.ModuleAccess;
using LabDeviceToolkit.IO;
using Tests.P108;
using Xunit;

namespace Tests.P040
{
    public class ChipCubeModuleAccessTests
    {
        /// <summary>
        /// Actuals are tagged with this serial; data tagged with another serial must leave the
        /// status unchanged.
        /// </summary>
        const string Serial = "DE00000042";

        /// <summary>
        /// Fresh host and device for each test instance.
        /// </summary>
        readonly HostServices m_host = new HostServices();
        readonly AgilentLCDevDrv m_device = new AgilentLCDevDrv("G4240A", Serial);

        ChipCubeConfigBO NewConfig(string chipId)
        {
            // The configuration comes from the registered configuration service for this host;
            // SetNewChip sets the chip ID expected in the module.
            var configBO = (ChipCubeConfigBO)((IConfigBOService)Services.Service).Create(m_host);
            configBO.Config.SetNewChip(chipId);
            return configBO;
        }

        ChipCubeModuleAccess Connected(string chipId)
        {
            var moduleAccess = new ChipCubeModuleAccess(m_device, NewConfig(chipId));
            // Connect must return true; every caller relies on a live connection.
            Assert.True(moduleAccess.Connect());
            return moduleAccess;
        }

        /// <summary>The instructions sent after the first ones, queries left out (the tag is read in the background meanwhile).</summary>
        string[] SentAfter(int count)
        {
            // Skips the first count instructions and drops queries ending in "?", since background
            // tag reads mix queries in.
            return m_device.SentInstructions.Skip(count).Where(i => !i.EndsWith("?")).ToArray();
        }

        ChipCubeStatus Status(ChipCubeModuleAccess moduleAccess)
        {
            return (ChipCubeStatus)moduleAccess.GetDeviceStatus();
        }

        /// <summary>Lets the module send its load state until the status shows what the test waits for (the tag is read in the background).</summary>
        void WaitFor(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            // Polls every 50 ms for up to 10 seconds, re-sending ACT:LOAD 1 each time so the
            // module keeps processing load state.
            while (!condition() && watch.Elapsed < TimeSpan.FromSeconds(10))
            {
                Thread.Sleep(50);
                m_device.RaiseComponentData(new LCActualsData(Serial, new[] { "ACT:LOAD 1" }));
            }
            // Rechecking after the loop makes a timeout fail the test.
            Assert.True(condition());
        }

        [Fact]
        public void Connection_and_actuals_make_the_status()
        {
            // Replies set before Connect are what the module reads on connecting.
            m_device.SetValue("ACT:LOAD", "0");
            var moduleAccess = Connected("CHIP-A");
            Assert.Contains(m_device.SentInstructions, i => i.StartsWith("MONI:STRT 2,"));

            // One actuals batch carries runtime, load state, valve, operation time, trapping and
            // chip ID together.
            m_device.RaiseComponentData(new LCActualsData(Serial, new[] { "ACT:STPT 1.5", "ACT:LOAD 1", "ACT:VIP 1", "ACT:TOPT 1234", "ACT:TRAP 1", "ACT:ACHP \"CHIP-A\"" }));
            // Ignored, because of its serial: the runtime stays 1.5.
            m_device.RaiseComponentData(new LCActualsData("OTHER", new[] { "ACT:STPT 9" }));
            var status = Status(moduleAccess);
            Assert.Equal(1.5, status.Runtime);
            Assert.Equal(StatusChipLoadStateEnum.Standby, status.ChipLoadState);
            Assert.Equal(1, status.InnerValvePosition);
            // The sent 1234 is read as 123.4, a factor of ten.
            Assert.Equal(123.4, status.TotalOperationTimeOfChip, 6);
            Assert.True(status.IsTrappingInProgress);
            Assert.Equal("CHIP-A", status.ChipId);
            Assert.Equal(DeviceRunStates.Ready, status.RunState);

            moduleAccess.Disconnect();
            // Disconnect sends "moni:stop" last and sets the status object read earlier to
            // Offline, since the status is updated in place.
            Assert.Equal("moni:stop", m_device.SentInstructions.Last());
            Assert.Equal(DeviceConnectionStates.Offline, status.ConnectionState);
        }

        [Fact]
        public void Chip_tag_is_read_and_an_unknown_chip_ejected()
        {
            m_device.SetValue("ACT:LOAD", "1");
            // The tag replies are comma-separated fields, with quoted strings.
            m_device.SetValue("CTAG:ID", "\"CHIP-A\",\"SN7\",\"B\"");
            m_device.SetValue("CTAG:OP", "3,1,1,1,400");
            // The first field, 7, is the number of injections, and 86400 seconds after the Unix
            // epoch is 1970-01-02, the time of first load.
            m_device.SetValue("CTAG:HIST", "7,86400,172800");
            m_device.SetValue("CTAG:CMNT", "\"first chip\"");
            var moduleAccess = Connected("CHIP-A");
            var tag = Status(moduleAccess).ChipTag;
            WaitFor(() => tag.ChipId == "CHIP-A");
            Assert.Equal("first chip", tag.Comment);
            Assert.Equal(7, tag.NumberOfInjections);
            Assert.Equal(new DateTime(1970, 1, 2), tag.TimeOfFirstLoad);
            Assert.Equal(400.0, tag.MaximumPressure);
            // The chip matches the expected CHIP-A, so no LOAD 0 is sent to eject it.
            Assert.DoesNotContain("LOAD 0", m_device.SentInstructions);

            var messages = new List<string>();
            // Handlers are called off the test thread, hence the lock around the list.
            moduleAccess.LogModuleEvent += (s, e) => { lock (messages) messages.Add(e.Message); };
            m_device.SetValue("CTAG:ID", "\"CHIP-X\",\"SN8\",\"A\"");
            // After the tag changes to CHIP-X, event 5405 makes the module read the tag again,
            // eject the chip with LOAD 0, and log a message naming it.
            m_device.RaiseComponentData(new LCEventData(Serial, 5405, string.Empty));
            WaitFor(() => m_device.SentInstructions.Contains("LOAD 0"));
            WaitFor(() => { lock (messages) return messages.Any(m => m.Contains("CHIP-X")); });
            moduleAccess.Disconnect();
        }

        [Fact]
        public void Direct_commands_become_firmware_instructions()
        {
            m_device.SetValue("ACT:LOAD", "0");
            var moduleAccess = Connected("CHIP-A");
            var config = NewConfig("CHIP-A").Config;
            // Only instructions sent after this count are compared.
            int before = m_device.SentInstructions.Count;

            moduleAccess.SendDirectControlCommand(new ChipCubeCommand_ChangeChipLoadStateType(config) { NewChipState = StatusChipLoadStateEnum.Unload });
            var adjust = new ChipCubeCommand_AdjustChipTipType(config) { XSpecified = true, YSpecified = true };
            adjust.X.MovingMode = MovingModeEnum.Stepwise;
            adjust.X.Value = 5;
            adjust.Y.MovingMode = MovingModeEnum.Relative;
            adjust.Y.Value = -2;
            moduleAccess.SendDirectControlCommand(adjust);
            moduleAccess.SendDirectControlCommand(new ChipCubeCommand_EditChipCommentType(config) { Comment = "run 12" });
            moduleAccess.SendDirectControlCommand(new ChipCubeCommand_EditChipCommentType(config) { Comment = "far too long for the chip tag" });
            moduleAccess.SendDirectControlCommand(new ChipCubeCommand_ResetChipCube(config));

            // The five commands give these six instructions in order: Unload becomes LOAD 0,
            // stepwise X 5 becomes ADXS 5, relative Y -2 becomes ADYR -2, and no instruction
            // carries the long comment.
            Assert.Equal(new[] { "LOAD 0", "ADXS 5", "ADYR -2", "CTAG:CMNT \"run 12\"", "CLER", "RSET" }, SentAfter(before));
            moduleAccess.Disconnect();
        }

        [Fact]
        public void Configuration_is_read_from_query_replies_compared_and_sent()
        {
            var config = NewConfig("CHIP-A").Config;
            // Parses query replies into the configuration and returns true. PGRP lists the
            // available pumps, GRP and TRP select them, and the second field of CORT, 0.5, becomes
            // Overhead.
            Assert.True(ChipCubeModuleAccess.ProcessConfigQueryResults(new[]
            {
                "PGRP \"G1376A:DE001,G1376A:DE002\"", "PTRP \"G1376A:DE003\"", "GRP \"G1376A:DE001\"", "TRP \"G1376A:DE003\"",
                "ACT:ACHP \"CHIP-B\"", "CORT 2.5,0.5", "TVOL 1.25"
            }, config));
            Assert.Equal(2, config.AvailableAnalyticalPumps.Count);
            Assert.Equal("G1376A:DE001", config.SelectedAnalyticalPump.ModuleIdentifier);
            Assert.Equal("G1376A:DE003", config.SelectedTrappingPump.ModuleIdentifier);
            Assert.Equal("CHIP-B", config.ChipType.ChipId);
            Assert.Equal(0.5, config.CarryOverReductionTime.Overhead);
            Assert.Equal(1.25, config.InjectionPathVolume);

            m_device.SetValue("ACT:LOAD", "0");
            var moduleAccess = Connected("CHIP-A");
            // Downloading sends the selected analytical pump back as GRP.
            moduleAccess.DownloadConfig(config);
            Assert.Contains("GRP \"G1376A:DE001\"", m_device.SentInstructions);

            var software = NewConfig("CHIP-A").Config;
            // Against a fresh software configuration the chip differs, so reconnection is
            // necessary. The software side takes CHIP-B, and the device side's available pumps are
            // cleared.
            var results = moduleAccess.CompareAndAdaptConfigurations(software, config);
            Assert.Contains(ModuleAccessBase.CompareConfigResultEnum.ReconnectionNecessary, results);
            Assert.Equal("CHIP-B", software.ChipType.ChipId);
            Assert.Empty(config.AvailableAnalyticalPumps);
            m_device.SetValue("PGRP", "\"G1376A:DE009\"");
            // Uploading queries the device again, so the new PGRP reply gives a single pump.
            var uploaded = (ChipCubeConfig)moduleAccess.UploadDeviceConfig();
            Assert.Equal("G1376A:DE009", uploaded.AvailableAnalyticalPumps.Single().ModuleIdentifier);
            moduleAccess.Disconnect();
        }

        [Fact]
        public void Configuration_comparison_registers_what_differs()
        {
            m_device.SetValue("ACT:LOAD", "0");
            var moduleAccess = Connected("CHIP-A");
            var reference = NewConfig("CHIP-A").Config;
            var device = NewConfig("CHIP-A").Config;
            // Two configurations made alike compare with no results.
            Assert.Empty(moduleAccess.CompareAndAdaptConfigurations(reference, device));

            ((IChipCubeConfiguration)device).SetCarryOverReductionTime(2.0, 0.5);
            // A change on either side reports ConfigurationChanged alone.
            Assert.Equal(new[] { ModuleAccessBase.CompareConfigResultEnum.ConfigurationChanged }, moduleAccess.CompareAndAdaptConfigurations(reference, device));
            ((IChipCubeConfiguration)reference).SetCarryOverReductionTime(3.0, 0.5);
            Assert.Equal(new[] { ModuleAccessBase.CompareConfigResultEnum.ConfigurationChanged }, moduleAccess.CompareAndAdaptConfigurations(reference, device));

            reference.AddTrappingPump("G1376A:DE001");
            device.AddTrappingPump("G1376A:DE002");
            ((IChipCubeConfiguration)reference).SetCarryOverReductionTime(2.0, 0.5);
            // With the times equal again, differing trapping pumps report ReconnectionNecessary
            // alone and clear both pump lists.
            Assert.Equal(new[] { ModuleAccessBase.CompareConfigResultEnum.ReconnectionNecessary }, moduleAccess.CompareAndAdaptConfigurations(reference, device));
            Assert.Empty(reference.AvailableTrappingPumps);
            Assert.Empty(device.AvailableTrappingPumps);
            moduleAccess.Disconnect();
        }

        [Fact]
        public void Method_and_device_settings_translate_to_firmware()
        {
            m_device.SetValue("ACT:LOAD", "0");
            var moduleAccess = Connected("CHIP-A");
            var configBO = NewConfig("CHIP-A");
            // The method is created through the registered method service from the configuration.
            var method = ((ChipCubeMethodBO)((IMethodBOService)Services.Service).Create(configBO.Config)).Method;
            method.StopTime.StopTimeValue = 12;
            // Index 1 of the solvent composition is what CORS carries first, formatted with one
            // decimal.
            method.CarryOverReduction.SolventComposition[1].Percentage = 30;
            var entry = (ChangeInnerValvePositionType)method.Timetable.CreateInstruction(typeof(ChangeInnerValvePositionType));
            entry.Time = 1.5;
            entry.Position = 1;
            method.Timetable.TimetableEntry.Add(entry);

            string message;
            int before = m_device.SentInstructions.Count;
            Assert.True(moduleAccess.DownloadMethod(method, out message));
            var sent = SentAfter(before).ToList();
            // The stop time is sent with two decimals: 12 becomes "STPT 12.00".
            Assert.Contains("STPT 12.00", sent);
            Assert.Contains(sent, i => i.StartsWith("CORS 30.0,"));
            // The timetable is cleared with AT:DEL and then rewritten, so the 1.5-minute
            // inner-valve entry follows as the last instruction.
            Assert.Equal(new[] { "AT:DEL", "AT:VIP 1.50,1" }, sent.Skip(sent.IndexOf("AT:DEL")).ToArray());

            // Entries are ordered by time rather than as given: the 2.0 inner-valve entry comes
            // first, the 3.0 outer-valve entry second.
            var uploaded = (ChipCubeMethod)moduleAccess.UploadMethod(new[] { "STPT 20.00", "AT:VOP 3.00,2", "AT:VIP 2.00,0" });
            Assert.Equal(20.0, uploaded.StopTime.StopTimeValue);
            Assert.Equal(new[] { 2.0, 3.0 }, uploaded.Timetable.TimetableEntry.Select(e => e.Time).ToArray());
            Assert.Equal(2, ((ChangeOuterValvePositionType)uploaded.Timetable.TimetableEntry[1]).Position);

            // The ATON reply 1 reads as AutomaticTurnOn true; writing false sends "ATON 0" last.
            m_device.SetValue("ATON", "1");
            var settings = (ChipCubeDeviceSettings)moduleAccess.ReadDeviceSettings();
            Assert.True(settings.AutomaticTurnOn);
            settings.AutomaticTurnOn = false;
            moduleAccess.WriteDeviceSettings(settings);
            Assert.Equal("ATON 0", m_device.SentInstructions.Last());
            moduleAccess.Disconnect();
        }

        [Fact]
        public void Ready_and_standby_move_the_chip()
        {
            m_device.SetValue("ACT:LOAD", "0");
            var moduleAccess = Connected("CHIP-A");
            // The module must see load state 1 before GetSystemReady.
            m_device.RaiseComponentData(new LCActualsData(Serial, new[] { "ACT:LOAD 1" }));
            int before = m_device.SentInstructions.Count;
            moduleAccess.GetSystemReady();
            m_device.RaiseComponentData(new LCActualsData(Serial, new[] { "ACT:LOAD 2" }));
            moduleAccess.GetSystemStandby();
            // Ready sends LOAD 2; once state 2 is reported, standby sends CLER, LOAD 1 and LAMP 0.
            Assert.Equal(new[] { "LOAD 2", "CLER", "LOAD 1", "LAMP 0" }, SentAfter(before));
            moduleAccess.Disconnect();
        }
    }
}
