/*
 * Checks that the plate-assignment manager and the sample-container manager read the sampler's
 * tray settings and the container catalogue from a freshly written home. Setup points the registry
 * homes at a temporary folder. It writes three files there: a device-type list whose only LC
 * module, ALS, is flagged as a sampler; an empty SCIC device list; and an instrument configuration
 * holding ALS_1 with the given settings. It then copies the container catalogue from the test
 * output folder. Each test except the last calls Setup before it builds a manager, so every
 * manager reads files that match the settings under test.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Agilent.MassSpectrometry.LCMSAcquisition.DrabeNia;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Xunit;

namespace Tests.P052
{
    /// <summary>An instrument with an RC sampler (ALS_1) whose settings hold a 96-well plate on tray 1 and a vial tray on
    /// tray 2, homes in a temporary folder (registry keys from part 075's constants), the shipped container catalogue.</summary>
    public class PlateAssignmentTests
    {
        static readonly Type Globals = typeof(Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex).Assembly.GetType("Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.Globals");
        /// <summary>
        /// Reads a public static string field of Globals by reflection; Globals is found by its
        /// full name in PelriBex's assembly.
        /// </summary>
        static string Const(string name) { return (string)Globals.GetField(name).GetValue(null); }

        /// <summary>Points the customer and acquisition homes at the folder, under the keys as the code spells them (Mono
        /// caches a key's values by its spelling).</summary>
        public static void SetHomes(string dir)
        {
            string acq = Const("MASSHUNTER_WORKSTATION_ACQ");
            // The customer home key is the acquisition key with its trailing \Workstation\Acq
            // segment removed.
            TestUtil.SetRegistry(acq.Substring(0, acq.Length - @"\Workstation\Acq".Length), "CustomerHome", dir);
            TestUtil.SetRegistry(acq, "Home", dir);
        }

        static string Setup(string samplerConfig)
        {
            string dir = TestUtil.TempDir();
            SetHomes(dir);
            // Makes ALS the one known RC module type, marked as a sampler, so the ALS_1 module
            // below is treated as the instrument's sampler.
            TestUtil.WriteBoth(ConfigHelper.GetAllRCDeviceXML(), "<InstrTypes><instrType><Name>LC</Name><DeviceModuleTypes>" +
                "<DeviceModuleType><Name>ALS</Name><ModuleType><Name>ALS</Name><Priority>1</Priority><isSampler>true</isSampler><Technique>LC</Technique></ModuleType></DeviceModuleType>" +
                "</DeviceModuleTypes></instrType></InstrTypes>");
            TestUtil.WriteBoth(ConfigHelper.GetAllSCICCDeviceXML(), "<AllSCICDeviceTypes><DeviceTypes /></AllSCICDeviceTypes>");
            // The sampler settings are XML carried as text inside ConfigXML, so they are escaped;
            // unescaped, they would parse as child elements of ConfigXML instead of its value.
            TestUtil.WriteBoth(ConfigHelper.GetDefaultInstrConfigXml(), "<InstrConfig><instrDevice><VoyModuleList><VoyModule><DevID>ALS_1</DevID><DevName>ALS</DevName><ConfigXML>" +
                System.Security.SecurityElement.Escape(samplerConfig) + "</ConfigXML><isRCDevice>true</isRCDevice></VoyModule></VoyModuleList></instrDevice>" +
                "<instrumentInfo><DevConfigs /><isVirtual>false</isVirtual></instrumentInfo></InstrConfig>");
            // The shipped catalogue is taken from beside the test binaries and written into the
            // temporary home, where the container manager reads it.
            TestUtil.WriteBoth(Path.Combine(dir, @"Configuration\System\Core\SampleContainerInfo.xml"),
                File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Configuration/System/Core/SampleContainerInfo.xml")));
            return dir;
        }

        /// <summary>
        /// Tray 1 holds a 96-well plate of 8 rows by 12 columns, and tray 2 a 54-vial tray.
        /// </summary>
        const string Trays = "<Config><Tray_Type>WellPlateTray</Tray_Type><Tray_Wellplate_Identifier>WellPlate96</Tray_Wellplate_Identifier>" +
            "<Tray_Wellplate_NumberOfRows>8</Tray_Wellplate_NumberOfRows><Tray_Wellplate_NumberOfColumns>12</Tray_Wellplate_NumberOfColumns><Tray2_Type>VialTray54</Tray2_Type></Config>";

        [Fact]
        public void PlateInfoListXmlHoldsTheSamplersPlates()
        {
            Setup(Trays);
            string xml;
            using (var mgr = new AgtPlateAssignMgr())
                xml = ((IAgtPlateAssignment)mgr).GetPlateInfoListXml();
            Assert.Contains("<PlateInfoList>", xml);
            Assert.Contains("<Value>WellPlate96</Value>", xml);
            Assert.Contains("<Value>VialTray54</Value>", xml);
            // With an empty Config, no trays are installed, and the plate info list comes back as
            // an empty string rather than an empty PlateInfoList element.
            Setup("<Config />");
            using (var mgr = new AgtPlateAssignMgr())
                Assert.Equal(string.Empty, ((IAgtPlateAssignment)mgr).GetPlateInfoListXml());
        }

        [Fact]
        public void CurrentContainerGroupsFollowTheInstalledTrays()
        {
            Setup(Trays);
            // Sorted by group number so the assertions do not depend on the order the manager
            // returns; "Tray1" sorts before "VialTray1".
            var groups = new SampleContainerInfoMgr().GetCurrentContainerGroup().OrderBy(g => g.ContainerGroupNumber.Value).ToArray();
            Assert.Equal(new[] { "Tray1", "VialTray1" }, groups.Select(g => g.ContainerGroupNumber.Value));
            // The plate tray holds its plate and the fixed 10-vial unit; the vial tray takes name and size from the catalogue.
            Assert.Equal(new[] { "WellPlate96", "10 x 2 mL Fixed Unit" }, groups[0].SampleContainers.Select(c => c.ContainerName.Value));
            Assert.Equal("P1", groups[0].SampleContainers[0].Location.Value);
            var vials = groups[1].SampleContainers.Single();
            // The vial group's size, 6 rows by 9 columns, gives 54 vials, which matches the "54
            // Vial Tray" name.
            Assert.Equal(new[] { "Tray B (T2)", "54 Vial Tray", "6", "9" }, new[] { vials.Location.Value, vials.ContainerName.Value, vials.Rows.Value, vials.Columns.Value });
        }

        [Fact]
        public void AllContainerGroupsComeFromTheCatalogue()
        {
            Setup("<Config />");
            var groups = new SampleContainerInfoMgr().GetAllContainerGroups();
            // The sampler settings are empty here, so these groups must come from the catalogue
            // alone and not from installed trays.
            Assert.Equal(new[] { "VialTray", "PlateTray", "CTCPAL", "CETray" }, groups.Select(g => g.ContainerGroupNumber.Value));
            Assert.Equal(new[] { "96 Well Plate", "384 Well Plate", "96 Well Plate", "384 Well Plate" }, groups[1].SampleContainers.Select(c => c.ContainerName.Value));
        }

        [Fact]
        public void ACatalogueContainerGroupCopies()
        {
            Setup("<Config />");
            var group = new SampleContainerInfoMgr().GetAllContainerGroups()[1];
            // Cloned through ICloneable. The copy must be a separate object that carries the same
            // group number and container names.
            var copy = (SampleContainerGroup)((ICloneable)group).Clone();
            Assert.NotSame(group, copy);
            Assert.Equal("PlateTray", copy.ContainerGroupNumber.Value);
            Assert.Equal(group.SampleContainers.Select(c => c.ContainerName.Value), copy.SampleContainers.Select(c => c.ContainerName.Value));
        }

        [Fact]
        public void PlateDataAndContainersCopy()
        {
            var plate = new PlateData { Tray = 1, UnitID = "WellPlate96", NumRows = 8, IsWellPlate = true };
            var xs = new XmlSerializer(typeof(PlateData));
            var text = new StringWriter();
            xs.Serialize(text, plate);
            var back = (PlateData)xs.Deserialize(new StringReader(text.ToString()));
            // Tray and NumRows are compared as boxed doubles (1.0, 8.0), so the round trip must
            // hand them back as double; a boxed int would not equal them.
            Assert.Equal(new object[] { 1.0, "WellPlate96", 8.0, true }, new object[] { back.Tray, back.UnitID, back.NumRows, back.IsWellPlate });

            // The constructor's arguments are name, display name, value and value type, in the
            // order the copy's properties are read back below.
            var name = new AgtVoyField("ContainerName", "Container Name", "96 Well Plate", "string");
            var copy = (IAgtVoyField)name.Clone();
            Assert.NotSame(name, copy);
            Assert.Equal(new[] { "ContainerName", "Container Name", "96 Well Plate", "string" }, new[] { copy.Name, copy.DisplayName, copy.Value, copy.ValueType });
        }
    }
}
