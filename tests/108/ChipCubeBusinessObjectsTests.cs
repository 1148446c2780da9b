/*
 * Exercises the chip module's business objects end to end: configuration, method, status,
 * commands, device settings, diagnosis, the chip type catalogue, timetable driver items and the
 * generated XML serializers. Each test builds a HostServices whose only service is a chip type
 * catalogue kept in a fresh temporary folder. It then casts Services.Service to the business
 * object service interface it needs, creates a configuration with a chip set, and derives the
 * other business objects from that configuration or its business object. Round trips go through
 * each object's own Serialize and Deserialize into a second object built the same way, so every
 * check compares what came back with what was set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Agilent.DriverBase.DriverBaseBO;
using Agilent.DriverBase.DriverItems;
using Agilent.LCDrivers.ChipCube.BusinessObjects;
using Agilent.LCDrivers.ChipCube.DriverItems;
using Xunit;

namespace Tests.P108
{
    /// <summary>The services a host hands the chip module's business objects: the chip type catalogue over a storage folder.</summary>
    public sealed class HostServices : IServiceProvider
    {
        /// <summary>
        /// Each HostServices gets its own temporary folder, so a catalogue saved by one test never
        /// reaches another.
        /// </summary>
        public readonly string Folder = TestUtil.TempDir();
        public readonly ChipTypeDefinitionsService ChipTypes;

        public HostServices()
        {
            // The catalogue reads and saves through a file storage service over Folder; the
            // catalogue test opens a second service on the same folder to see what Save wrote.
            ChipTypes = new ChipTypeDefinitionsService(new FileDriverStorageService(Folder));
        }

        public object GetService(Type serviceType)
        {
            // Every other requested type gets null, so a business object asking the host for any
            // other service receives none.
            return serviceType == typeof(IChipTypeDefinitionsService) ? ChipTypes : null;
        }
    }

    public class ChipCubeBusinessObjectsTests
    {
        /// <summary>
        /// The configuration is created with the host as its service provider, then SetNewChip
        /// picks the chip; the first test shows that this gives the configuration that chip's type,
        /// with two inner valve positions for CHIP-A.
        /// </summary>
        static ChipCubeConfigBO NewConfig(HostServices host, string chipId)
        {
            var configBO = (ChipCubeConfigBO)((IConfigBOService)Services.Service).Create(host);
            configBO.Config.SetNewChip(chipId);
            return configBO;
        }

        [Fact]
        public void Config_is_created_checked_and_written_and_read_back()
        {
            var host = new HostServices();
            var configBO = NewConfig(host, "CHIP-A");
            var config = configBO.Config;
            Assert.Equal("G4240A", config.ModuleType);
            Assert.Equal(2, config.ChipType.InnerValvePositions.Count);

            // The same pump is added twice, and Assert.Single below shows that the list keeps it
            // only once.
            config.AddAnalyticalPump("G1376A:DE001");
            config.AddAnalyticalPump("G1376A:DE001");
            config.SelectedAnalyticalPump.ModuleIdentifier = "G1376A:DE001";
            ((IChipCubeConfiguration)config).SetCarryOverReductionTime(2.5, 0.5);
            Assert.Single(config.AvailableAnalyticalPumps);
            Assert.Empty(configBO.CheckConsistency());

            // An identifier that no available pump has gives exactly one consistency error; it is
            // cleared back to empty before serializing so the saved XML is consistent.
            config.SelectedTrappingPump.ModuleIdentifier = "no pump id";
            Assert.Single(configBO.CheckConsistency());
            config.SelectedTrappingPump.ModuleIdentifier = string.Empty;

            string xml = configBO.Serialize();
            // The copy is built for CHIP-B, so reading CHIP-A back proves the chip came from the
            // XML and not from the setup.
            var copy = NewConfig(host, "CHIP-B");
            copy.Deserialize(xml);
            Assert.Equal("CHIP-A", copy.Config.ChipType.ChipId);
            Assert.Equal("G1376A:DE001", copy.Config.SelectedAnalyticalPump.ModuleIdentifier);
            Assert.True(copy.Config.CarryOverReductionTimeSpecified);
            Assert.Equal(2.5, copy.Config.CarryOverReductionTime.CycleTime);
        }

        [Fact]
        public void Method_follows_the_chip_checks_valve_positions_and_round_trips()
        {
            var host = new HostServices();
            var configBO = NewConfig(host, "CHIP-A");
            var methodBO = (ChipCubeMethodBO)((IMethodBOService)Services.Service).Create(configBO.Config);
            var method = methodBO.Method;
            // A new method for a chip with inner valve positions starts with the position
            // specified, and position 1 is named Analysis.
            Assert.True(method.InnerValvePositionSpecified);
            Assert.Equal("Analysis", method.GetInnerValvePositionName(1));

            var entry = (ChangeInnerValvePositionType)method.Timetable.CreateInstruction(typeof(ChangeInnerValvePositionType));
            entry.Time = 1.5;
            entry.Position = 5;
            method.Timetable.TimetableEntry.Add(entry);
            // Position 5 is not among the chip's two inner valve positions, so the plausibility
            // check reports an error against InnerValvePosition; with position 1 the list is
            // empty.
            var errors = methodBO.CheckPlausibility(null);
            Assert.Contains(errors, e => e.PropertyName == "InnerValvePosition");

            entry.Position = 1;
            Assert.Empty(methodBO.CheckPlausibility(null));
            string xml = methodBO.Serialize();
            Assert.Contains("ChangeInnerValvePositionType", xml);

            // The serialized text passes through the schema resolution engine before Deserialize,
            // the same path a stored method takes when it is read.
            var resolved = ((IMethodBOService)Services.Service).CreateSchemaResolutionEngine().Resolve(xml);
            var copyBO = (ChipCubeMethodBO)((IMethodBOService)Services.Service).Create(configBO.Config);
            copyBO.Deserialize(resolved);
            var copied = copyBO.Method.Timetable.TimetableEntry.OfType<ChangeInnerValvePositionType>().Single();
            Assert.Equal(1.5, copied.Time);
            Assert.Equal(1, copied.Position);

            // The chip is switched after the method was made; the consistency check then answers
            // NotAdjustable and clears the method's inner valve position.
            configBO.Config.SetNewChip("CHIP-B");
            var inconsistencies = new List<BOValidationError>();
            Assert.Equal(ResolutionEnum.NotAdjustable, copyBO.CheckConsistencyWithConfig(inconsistencies));
            Assert.False(copyBO.Method.InnerValvePositionSpecified);
        }

        [Fact]
        public void Status_maps_firmware_states_and_keeps_the_chip_tag()
        {
            var host = new HostServices();
            var configBO = NewConfig(host, "CHIP-A");
            var statusBO = (ChipCubeStatusBO)((IStatusBOService)Services.Service).Create(configBO);
            var status = statusBO.Status;
            // Firmware state 2 maps to Operate, and 3 lies outside the mapped values, so it throws
            // instead of returning a default.
            Assert.Equal(StatusChipLoadStateEnum.Operate, ChipCubeStatus.GetChipStateEnum(2));
            Assert.Throws<ArgumentOutOfRangeException>(() => ChipCubeStatus.GetChipStateEnum(3));

            status.ChipLoadState = StatusChipLoadStateEnum.Standby;
            status.ChipTag.ChipId = "CHIP-A";
            status.ChipTag.Comment = "first run";
            status.ChipTag.NumberOfInjections = 12;
            status.TipPositionOffset.X = -3;
            status.InnerValvePosition = 1;
            Assert.Equal("Analysis", status.InnerValvePositionName);
            // A position of -1 reads as Not used rather than a position name.
            status.OuterValvePosition = -1;
            Assert.Equal("Not used", status.OuterValvePositionName);

            var copyBO = (ChipCubeStatusBO)((IStatusBOService)Services.Service).Create(configBO);
            copyBO.Deserialize(statusBO.Serialize());
            Assert.Equal(StatusChipLoadStateEnum.Standby, copyBO.Status.ChipLoadState);
            Assert.Equal("first run", copyBO.Status.ChipTag.Comment);
            Assert.Equal(12, copyBO.Status.ChipTag.NumberOfInjections);
            Assert.Equal(-3, copyBO.Status.TipPositionOffset.X);
        }

        [Fact]
        public void Commands_are_read_from_xml_and_the_comment_is_checked()
        {
            var host = new HostServices();
            var configBO = NewConfig(host, "CHIP-A");
            var commandBO = (ChipCubeCommandBO)((ICommandBOService)Services.Service).Create(configBO.Config);

            var load = new ChipCubeCommand_ChangeChipLoadStateType(configBO.Config) { NewChipState = StatusChipLoadStateEnum.Operate };
            // Every command goes through SerializeCommand and then CreateCommand, so both its type
            // and its fields must come back from the XML alone.
            var read = (ChipCubeCommand_ChangeChipLoadStateType)commandBO.CreateCommand(commandBO.SerializeCommand(load));
            Assert.Equal(StatusChipLoadStateEnum.Operate, read.NewChipState);

            var comment = new ChipCubeCommand_EditChipCommentType(configBO.Config) { Comment = "short note" };
            Assert.True(comment.IsCommentValid);
            // A comment over 16 characters is invalid, and the indexer's error text for Comment
            // names the limit; a null comment counts as valid.
            comment.Comment = "a comment over sixteen characters";
            Assert.False(comment.IsCommentValid);
            Assert.Contains("16", comment["Comment"]);
            comment.Comment = null;
            Assert.True(comment.IsCommentValid);
            Assert.IsType<ChipCubeCommand_ResetChipCube>(commandBO.CreateCommand(commandBO.SerializeCommand(new ChipCubeCommand_ResetChipCube(configBO.Config))));
        }

        [Fact]
        public void Device_settings_diagnosis_and_capabilities_come_from_the_service()
        {
            var host = new HostServices();
            var configBO = NewConfig(host, "CHIP-A");
            // The capabilities come from the configuration: at most two inner valve positions, on
            // the modular firmware platform.
            var capability = configBO.Config.DeviceCapability;
            Assert.Equal(2, capability.SupportedChipCubeCapabilities.MaxNumberOfInnerValvePositions);
            Assert.Equal(Agilent.LCDrivers.LCBaseBO.FirmwarePlatformEnum.Modular, capability.FirmwarePlatform);

            // The settings object is created from the generic configuration business object and
            // shares the very same Configuration instance, as Assert.Same checks.
            var settingsBO = (ChipCubeDeviceSettingsBO)Services.Service.Create((IGenericConfigBO)configBO);
            Assert.Same(configBO.Config, settingsBO.DeviceSettings.Configuration);

            var diagBO = (ChipCubeDiagBO)((IDiagBOService)Services.Service).Create(configBO);
            diagBO.Diag.RunStart.ChipId = "CHIP-A";
            // NotifyRunStart marks only the run start as specified; the run stop stays
            // unspecified.
            diagBO.Diag.NotifyRunStart();
            Assert.True(diagBO.Diag.RunStartSpecified);
            Assert.False(diagBO.Diag.RunStopSpecified);
            Assert.Contains("CHIP-A", diagBO.Serialize());
        }

        [Fact]
        public void Chip_catalogue_is_saved_exported_and_imported()
        {
            var host = new HostServices();
            var service = host.ChipTypes;
            // The catalogue as first loaded lists CHIP-A and then CHIP-B, in that order.
            Assert.Equal(new[] { "CHIP-A", "CHIP-B" }, service.ChipTypes.ChipTypeArray.Select(c => c.ChipId).ToArray());

            string file = Path.Combine(host.Folder, "export.xml");
            // CHIP-B alone is exported, removed from a copy of the catalogue, and brought back
            // into that copy by importing the file.
            service.ExportXml(new IChipTypeDefinition[] { service.ChipTypes.FindChipType("CHIP-B") }, file);
            var current = new ChipTypeDefinitions();
            current.CopyFrom(service.ChipTypes);
            current.ChipTypeArray.Remove(current.FindChipType("CHIP-B"));
            service.ImportXmlFiles(current, file);
            Assert.NotNull(current.FindChipType("CHIP-B"));

            // After CHIP-A is removed and Save runs, a new service on the same folder sees only
            // CHIP-B, so Save writes the whole current list.
            service.ChipTypes.ChipTypeArray.Remove(service.ChipTypes.FindChipType("CHIP-A"));
            Assert.True(service.Save());
            var reopened = new ChipTypeDefinitionsService(new FileDriverStorageService(host.Folder));
            Assert.Equal(new[] { "CHIP-B" }, reopened.ChipTypes.ChipTypeArray.Select(c => c.ChipId).ToArray());
        }

        [Fact]
        public void Timetable_driver_items_read_and_add_valve_switches()
        {
            var host = new HostServices();
            var configBO = NewConfig(host, "CHIP-A");
            var method = ((ChipCubeMethodBO)((IMethodBOService)Services.Service).Create(configBO.Config)).Method;
            // The driver items are read from the method's timetable, and exactly one of them
            // handles the outer valve position.
            var items = new ChipCubeTimeTableDriverItem().GetTableEntries(method);
            var outer = items.OfType<TimeTableDriverItemOuterValvePosition>().Single();

            var values = new Dictionary<string, IAutomationItemValue>();
            // Every element of the item is given 2.0, so the entry added to the method has time
            // 2.0 and position 2.
            foreach (var element in outer.Elements)
                values[element.ID] = new AutomationItemValueDouble(element.ID, element.Name == "Time" ? 2.0 : 2.0);
            Assert.Equal(AutomationItemResultEnum.Ok, outer.AddEntry(values).Result);

            var entry = method.Timetable.TimetableEntry.OfType<ChangeOuterValvePositionType>().Single();
            Assert.Equal(2.0, entry.Time);
            Assert.Equal(2, entry.Position);
            Assert.Equal(2, outer.GetValues().Single().Entries.Count);
        }

        [Fact]
        public void Generated_serializers_write_and_read_the_xml_classes()
        {
            // The generated XmlSerializer works on the plain serializer class directly, without a
            // business object, writing to a string and reading that string back.
            var status = new Agilent.LCDrivers.ChipCube.Serializer.ChipCubeStatus
            {
                ChipId = "CHIP-A",
                ChipTag = new Agilent.LCDrivers.ChipCube.Serializer.ChipTagType { ChipId = "CHIP-A", Comment = "tag" },
            };
            var serializer = GeneratedSerializers.ChipCubeStatusSerializer.Create();
            var text = new StringWriter();
            serializer.Serialize(text, status);
            var read = (Agilent.LCDrivers.ChipCube.Serializer.ChipCubeStatus)serializer.Deserialize(new StringReader(text.ToString()));
            Assert.Equal("tag", read.ChipTag.Comment);
            Assert.Equal("CHIP-A", read.ChipId);
        }
    }
}
