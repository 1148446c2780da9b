/*
 * Checks the PelriBex helper and the classes beside it against registry values and files that each
 * test writes into fresh temporary folders. Helper puts an instrument info file into a temp
 * customer home, points the install and customer registry keys at temp homes, and only then builds
 * a PelriBex, so every path the helper returns lands inside those folders. Set and Keys do the
 * shared groundwork: Set takes the registry key path from a Globals constant, and Keys builds the
 * Application_Keys XML used by instrument and application key files. A test that raises a registry
 * flag lowers it again, because the registry is shared by every test in the "Registry" collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Agilent.MassSpectrometry.Configuration;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Xunit;

namespace Tests.P075
{
    /// <summary>Resolver type the key resolver loads by reflection.</summary>
    public class Resolvers
    {
        /// <summary>
        /// An instance method that receives the key name, so resolving "Home" gives "v-Home".
        /// </summary>
        public string Resolve(string key) { return "v-" + key; }
        /// <summary>
        /// Static with no parameters; the resolver has to invoke it without passing the key.
        /// </summary>
        public static string Fixed() { return "fixed"; }
        /// <summary>
        /// Runs inside the second AppDomain through DoCallBack, which cannot return a value, so the
        /// resolved string goes back through the domain's data slot "out"; both %Home% and %Fixed%
        /// are expected to be replaced, giving "v-Home/a/fixed".
        /// </summary>
        public static void Run() { AppDomain.CurrentDomain.SetData("out", KeyResolver.Resolve("%Home%/a/%Fixed%")); }
    }

    /// <summary>
    /// xUnit runs tests that share a collection name one after another, which keeps these registry
    /// writes from overlapping with other tests that read the same keys.
    /// </summary>
    [Collection("Registry")]
    public class PelriBexTests
    {
        /// <summary>
        /// The Globals type is looked up by its full name in the PelriBex assembly; its public
        /// static fields hold the registry key paths that Set reads by name.
        /// </summary>
        static readonly Type G = typeof(PelriBex).Assembly.GetType("Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.Globals");
        /// <summary>
        /// The private static instrument file path is read by reflection so the tests write the
        /// file exactly where PelriBex looks, relative to the customer home.
        /// </summary>
        static readonly string InstrFile = (string)typeof(PelriBex).GetField("DefaultInstrumentConfigFilePath", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        /// <summary>Sets a value under the key the code names by its Globals constant.</summary>
        static void Set(string keyConst, string name, object value)
        {
            // keyConst names a Globals field, for example "MASSHUNTER_WORKSTATION_ACQ", and that
            // field's string value is the registry key under which name is set.
            TestUtil.SetRegistry((string)G.GetField(keyConst).GetValue(null), name, value);
        }

        /// <summary>
        /// Takes name/value pairs in alternating order: Keys("A", "1") gives
        /// &lt;Application_Keys&gt;&lt;Key&gt;&lt;Name&gt;A&lt;/Name&gt;&lt;Value&gt;1&lt;/Value&gt;&lt;/Key&gt;&lt;/Application_Keys&gt;.
        /// An odd number of arguments fails at nameValues[i + 1].
        /// </summary>
        static string Keys(params string[] nameValues)
        {
            string s = "<Application_Keys>";
            // Names and values go into the markup unescaped, so they must not contain XML special
            // characters.
            for (int i = 0; i < nameValues.Length; i += 2) s += "<Key><Name>" + nameValues[i] + "</Name><Value>" + nameValues[i + 1] + "</Value></Key>";
            return s + "</Application_Keys>";
        }

        /// <summary>Install and customer homes in temp folders, with the instrument file naming the technique.</summary>
        static IPelriBex Helper(out string install, out string customer, string technique = "qtof")
        {
            // New temp folders on every call keep each test's files apart from the others'.
            install = TestUtil.TempDir(); customer = TestUtil.TempDir();
            TestUtil.WriteBoth(Path.Combine(customer, InstrFile), Keys("ConfiguredMSDevice", technique, "ConfiguredMSModel", "M1"));
            // Both registry values are set before the constructor runs; the test further down
            // shows that the constructor throws when the install Home is empty.
            Set("MASSHUNTER_WORKSTATION_ACQ", "Home", install);
            Set("MASSHUNTERBASEREGKEY", "CustomerHome", customer);
            return new PelriBex();
        }

        [Fact]
        public void ResolvesPathsFromRegistryAndFallsBack()
        {
            string install, customer;
            IPelriBex h = Helper(out install, out customer);
            // Both homes come back with "/" appended to the registry value, and so does the data
            // path under the customer home.
            Assert.Equal(install + "/", h.GetAcqHome());
            Assert.Equal(customer + "/", h.GetCustomerHome());
            Assert.Equal(Path.Combine(customer, "Data") + "/", h.GetDefaultAcqDataPath());
            // The method path and the report folder join fixed backslash-separated parts onto the
            // customer home; only the report folder ends in a separator.
            Assert.Equal(Path.Combine(customer, "methods\\default.m"), h.GetDefaultMethodPath());
            Assert.Equal(Path.Combine(customer, "ReportOutput\\Acquisition\\"), h.GetDefaultReportOutputFolder());
            // The schemas folder is the install home plus "schemas\" plus the technique, here
            // "qtof" from the instrument file, while the Default and core folders use fixed names.
            Assert.Equal(Path.Combine(install, "schemas\\", "qtof"), h.GetSchemasFolder());
            Assert.Equal(Path.Combine(install, "schemas\\", "Default"), h.GetSchemasDefaultFolder());
            Assert.Equal(Path.Combine(install, "schemas\\", "core"), h.GetSchemasCoreFolder());
            Assert.Equal(Path.Combine(install, "help\\", "acq.chm"), h.GetAcqHelpFile());
            Assert.Equal("qtof", h.GetMSTechnique());
            Assert.Equal("M1", h.GetConfiguredMSModelNo());
            Set("QuantRegPath", "Home", install);
            // The quant home is returned exactly as stored, with nothing appended; an empty value
            // gives null.
            Assert.Equal(install, h.GetQuantHome());
            Set("QuantRegPath", "Home", "");
            Assert.Null(h.GetQuantHome());
            Set("MASSHUNTER_WORKSTATION_ACQ", "OpenLabActive", 7);
            // The Ex lookup returns the stored integer unchanged, here 7.
            Assert.Equal(7, h.GetRegistryKeyValueDataEx((string)G.GetField("MASSHUNTER_WORKSTATION_ACQ").GetValue(null), "OpenLabActive", PelriBex.RegistryCallOptions.Both32and64));
            // Put back to 0 so that later tests start with OpenLab off.
            Set("MASSHUNTER_WORKSTATION_ACQ", "OpenLabActive", 0);

            // Another technique gives the Default schemas; no customer home falls back to the install home.
            h = Helper(out install, out customer, "LC");
            Set("MASSHUNTERBASEREGKEY", "CustomerHome", "");
            // A new instance is built because the customer home is read while it is set up; with
            // CustomerHome empty it falls back to the install home plus "/".
            h = new PelriBex();
            Assert.Equal(install + "/", h.GetCustomerHome());
            Assert.Equal(Path.Combine(install, "schemas\\", "Default"), h.GetSchemasFolder());
            Set("MASSHUNTER_WORKSTATION_ACQ", "Home", "");
            // With an empty install Home, construction fails with InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => new PelriBex());
            // Writes the registry values again so that later tests find valid homes.
            Helper(out install, out customer);
        }

        [Fact]
        public void WritesReadsAndDeletesApplicationKeys()
        {
            string install, customer;
            IPelriBex h = Helper(out install, out customer);
            string app = Path.Combine(customer, "app.xml");
            h.WriteApplicationKeys(app, new[] { "A", "B" }, new[] { "1", "2" });
            // Writing "a" replaces the value of "A", so key names match without regard to case,
            // and the earlier "B" entry stays.
            h.WriteApplicationKeys(app, new[] { "a" }, new[] { "3" });
            // Values come back in the order the names were asked for, and a name that is absent
            // (C) gives null.
            Assert.Equal(new[] { "3", "2", null }, h.ReadApplicationKeys(app, new[] { "A", "B", "C" }));
            // Deleting "b" removes "B", which again matches without regard to case.
            h.DeleteApplicationKeys(app, new[] { "b" });
            Assert.Equal(new string[] { null }, h.ReadApplicationKeys(app, new[] { "B" }));
            // A file that does not exist raises FileNotFoundException instead of giving nulls.
            Assert.Throws<FileNotFoundException>(() => h.ReadApplicationKeys("none.xml", new[] { "A" }));
            // Name and value arrays of different lengths raise ArgumentException.
            Assert.Throws<ArgumentException>(() => h.WriteApplicationKeys("app.xml", new[] { "A" }, new string[0]));
        }

        [Fact]
        public void ComplianceAndOpenLabModesFollowRegistryFlags()
        {
            string install, customer;
            IPelriBex h = Helper(out install, out customer);
            try
            {
                // All three flags are raised to reach the state where compliance is on.
                Set("MASSHUNTER_WORKSTATION_ACQ", "OpenLabActive", 1);
                Set("MASSHUNTER_WORKSTATION_ACQ", "ComplianceSupported", 1);
                Set("MASSHUNTER_WORKSTATION_ACQ", "ComplianceOn", 1);
                Assert.True(h.IsComplianceOn());
                Assert.True(h.IsComplianceSupported());
                // With OpenLab active and compliance on, the method dialog uses OpenLab and the
                // OpenLab menu is hidden; once compliance is off the two swap.
                Assert.True(h.GetOperationMode("MethodDialogUsesOpenLab"));
                Assert.False(h.GetOperationMode("ShowOpenLabMenu"));
                Set("MASSHUNTER_WORKSTATION_ACQ", "ComplianceOn", 0);
                // The same instance sees the new flag, so these flags are read from the registry
                // each time they are asked for.
                Assert.False(h.IsComplianceOn());
                Assert.True(h.GetOperationMode("ShowOpenLabMenu"));
                Assert.False(h.GetOperationMode("MethodDialogUsesOpenLab"));
            }
            finally
            {
                Set("MASSHUNTER_WORKSTATION_ACQ", "OpenLabActive", 0);
                Set("MASSHUNTER_WORKSTATION_ACQ", "ComplianceSupported", 0);
            }
        }

        [Fact]
        public void AnswersXmlLookupsMethodVersionImagesAndPid()
        {
            string install, customer;
            IPelriBex h = Helper(out install, out customer);
            string xml = "<r><a><Name>x</Name><Value>1</Value></a><b><c><Name>Key</Name><Value>2</Value></c></b></r>", value;
            // The lookup matches the Name element without regard to case ("KEY" finds "Key") and
            // searches Name/Value pairs at any depth, here inside b/c.
            h.GetValueFromXmlString(xml, "KEY", out value);
            Assert.Equal("2", value);
            string file = Path.Combine(customer, "v.xml");
            File.WriteAllText(file, xml);
            h.GetValueFromXmlFile(file, "y", out value);
            // A name that is absent leaves the value null and does not throw; an empty name raises
            // ArgumentException.
            Assert.Null(value);
            Assert.Throws<ArgumentException>(() => h.GetValueFromXmlString(xml, "", out value));

            File.WriteAllText(Path.Combine(customer, "info.xml"), "<Info><Version>B.06.00</Version></Info>");
            // The method folder is judged by the Version in its info.xml: B.06.00 counts as a
            // Voyager method and A.01.00 does not.
            Assert.True(h.IsVoyagerMethod(customer));
            File.WriteAllText(Path.Combine(customer, "info.xml"), "<Info><Version>A.01.00</Version></Info>");
            Assert.False(h.IsVoyagerMethod(customer));

            Directory.CreateDirectory(Path.Combine(install, "Images"));
            // Images are loaded by file name from the Images folder under the install home; a
            // missing file gives null.
            using (var bmp = new Bitmap(3, 2)) bmp.Save(Path.Combine(install, "Images", "i.png"));
            Assert.Equal(3, h.GetImage("i.png").Width);
            Assert.Null(h.GetImage("none.png"));
            Assert.Equal(Process.GetCurrentProcess().Id, h.GetPID());
        }

        [Fact]
        public void CreatesHelpXmlAndAssignsHelpIdsForF1()
        {
            string install, customer;
            IPelriBex h = Helper(out install, out customer);
            // A three-level tree, form, panel and text box, so the help XML shows nested
            // ChildControl elements.
            var form = new Form { Name = "f" };
            var panel = new Panel { Name = "p" };
            var text = new TextBox { Name = "t" };
            panel.Controls.Add(text);
            form.Controls.Add(panel);
            string file = Path.Combine(customer, "help.xml");
            h.CreateHelpXml(form, file);
            var doc = new XmlDocument();
            doc.Load(file);
            // The box's entry sits two ChildControl levels below the form's Control element.
            Assert.Equal("t", doc.SelectSingleNode("/Pane/Control/ChildControl/ChildControl/Name").InnerText);
            // Only the panel receives a HelpID, so the box's entry in the map shows what it takes
            // from its parent.
            doc.SelectSingleNode("/Pane/Control/ChildControl/HelpID").InnerText = "100";

            string asked = null;
            Dictionary<Control, string> map = h.AssignHelpIds(form, (XmlElement)doc.SelectSingleNode("/Pane/Control"), (s, e) => asked = ((Control)s).Name);
            // The box has no HelpID of its own and is given its panel's ID 100.
            Assert.Equal("100", map[panel]);
            Assert.Equal("100", map[text]);
            // OnHelpRequested is protected, so it is called by reflection to act like F1; the
            // handler passed in gets the box as its sender.
            TestUtil.Call(text, "OnHelpRequested", new HelpEventArgs(Point.Empty));
            Assert.Equal("t", asked);
        }

        [Fact]
        public void ErrorProviderSetsReadsAndClearsNotices()
        {
            var form = new Form();
            var box = new TextBox();
            form.Controls.Add(box);
            var p = new SyvaTiaErrorProvider();
            p.SetErrorIcon(NotificationType.Error, box, "bad");
            Assert.Equal("bad", p.GetError(NotificationType.Error, box));
            // The form has no message of its own, but while one of its child controls holds an
            // error it reports "Error State".
            Assert.Equal("Error State", p.GetError(NotificationType.Error, form));
            p.ClearIcons(box);
            // After clearing, the error reads as an empty string, not null.
            Assert.Equal("", p.GetError(NotificationType.Error, box));

            // In the colour scheme errors are read from the tooltips (Mono's ErrorProvider adds an icon
            // control to the parent for each control it is asked about, so the icon-scheme walk never ends here).
            p.ErrorScheme = ErrorSchemeType.UpdateScheme;
            p.SetErrorIcon(NotificationType.Error, box, "colour");
            Assert.Equal("colour", p.GetError(NotificationType.Error, box));
            Assert.Equal(new Control[] { box }, p.GetControlsWithError(form));
            // In the colour scheme an error changes the box's back colour, and ClearIcons puts
            // back SystemColors.Window.
            Assert.NotEqual(SystemColors.Window, box.BackColor);
            p.ClearIcons(box);
            Assert.Equal(SystemColors.Window, box.BackColor);
        }

        [Fact]
        public void AppConfigManagerReadsPlugInsFromTechniqueThenDefaultConfig()
        {
            string install, customer;
            // The technique is written in upper case, and the configuration folder is named the
            // same way.
            Helper(out install, out customer, "QTOF");
            // Maps a technique name to its folder under the customer home's Configuration\system.
            Func<string, string> dir = t => Path.Combine(Path.Combine(customer, @"Configuration\system\"), t);
            // The technique's app_config lists Tof with only a ProgID, and Bare with a license key
            // but no ProgID.
            TestUtil.WriteBoth(Path.Combine(dir("QTOF"), "app_config.xml"), "<Cfg><AppPlugIns><P><PlugInName>Tof</PlugInName><ProgID>T.P</ProgID></P>" +
                "<P><PlugInName>Bare</PlugInName><LicenseKey>L</LicenseKey></P></AppPlugIns></Cfg>");
            // Core appears only in the Default folder's core_config, so finding it shows that
            // lookup falls back from the technique's file.
            TestUtil.WriteBoth(Path.Combine(dir("Default"), "core_config.xml"), "<Cfg><AppPlugIns><P><PlugInName>Core</PlugInName><ProgID>C.P</ProgID>" +
                "<LicenseKey>K</LicenseKey><AssemblyName>C.dll</AssemblyName></P></AppPlugIns></Cfg>");
            ITallalorVoyAppConfigMgr m = new SyvaTiaAppConfigMgr();
            string prog = "", key = "", asm = "";
            // "tof" finds the "Tof" entry, so plug-in names match without regard to case.
            m.GetPlugInInfo("tof", ref prog, ref key, ref asm);
            Assert.Equal("T.P", prog);
            m.GetPlugInInfo("Core", ref prog, ref key, ref asm);
            // A complete entry fills all three ref values.
            Assert.Equal(new[] { "C.P", "K", "C.dll" }, new[] { prog, key, asm });
            prog = asm = "";
            // An entry without a ProgID raises the manager's own exception.
            Assert.Throws<SyvaTiaAppConfigMgrException>(() => m.GetPlugInInfo("Bare", ref prog, ref key, ref asm));
        }

        [Fact]
        public void DeviceCommandParserReadsStatusAndControlStrings()
        {
            string file = Path.Combine(TestUtil.TempDir(), "dev.xml");
            File.WriteAllText(file, "<Root><DeviceList><Device><Name>MS</Name><Model>M2</Model><StatusXML><S><LocationStrings><L>b</L><L>a</L></LocationStrings></S></StatusXML>" +
                "<ControlXML><Power><On>cmdOn</On></Power></ControlXML></Device></DeviceList></Root>");
            var p = new DeviceCommandXMLParser(file, "MS");
            // Collects the location strings from the selected device's StatusXML before any value
            // can be set.
            p.BuildActualNValuePair();
            p.SetValueForLocString("a", "5");
            // Location strings come out in sorted order (a, then b), not file order, and b, which
            // was never set, gets an empty Value.
            Assert.Equal("<Actual><LocationString>a<Value>5</Value></LocationString><LocationString>b<Value></Value></LocationString></Actual>", p.BuildStatusXMLString());
            // Reads the text under ControlXML's Power/On for the device chosen in the constructor.
            Assert.Equal("cmdOn", p.GetControlActionString("Power", "On"));
            Assert.Equal("M2", p.GetValue("Model"));
            var list = new SortedList();
            p.BuildControlActionAndValue("<ControlXML><Standby><parameter>1</parameter></Standby></ControlXML>", ref list);
            // Parsing a ControlXML string into the sorted list and building it again gives the
            // same string.
            Assert.Equal("<ControlXML><Standby><parameter>1</parameter></Standby></ControlXML>", p.BuildControlActionString(list));
            // With 1 and 2 only x and y from the three-item list appear, wrapped in the given root
            // element and a Set element.
            Assert.Equal("<R><Set><Item>x</Item><Item>y</Item></Set></R>", p.BuildResponseString("R", 1, 2, new List<string> { "x", "y", "z" }));
            // A device name that is not in the file fails, and the message contains that name.
            Assert.Contains("LC", Assert.ThrowsAny<Exception>(() => new DeviceCommandXMLParser(file, "LC")).Message);
        }

        [Fact]
        public void KeyResolverResolvesKeysThroughConfiguredTypes()
        {
            string dir = TestUtil.TempDir();
            // Each ResolverInfo maps a key name to an assembly, class and method; Home points to
            // an instance method and Fixed to a static one.
            string info = "<ResolverInfo><KeyName>Home</KeyName><AssemblyName>Tests</AssemblyName><ClassName>Tests.P075.Resolvers</ClassName><MethodName>Resolve</MethodName></ResolverInfo>" +
                "<ResolverInfo><KeyName>Fixed</KeyName><AssemblyName>Tests</AssemblyName><ClassName>Tests.P075.Resolvers</ClassName><MethodName>Fixed</MethodName></ResolverInfo>";
            File.WriteAllText(Path.Combine(dir, "keys.xml"), "<Resolvers>" + info + "</Resolvers>");
            var r = new KeyResolver(Path.Combine(dir, "keys.xml"));
            // Keys are listed in file order.
            Assert.Equal(new[] { "Home", "Fixed" }, r.GetAvailableKeys());
            Assert.Equal("fixed", r.GetKeyValue("Fixed"));
            // Only the named key's token is replaced, so %Fixed% stays in the text.
            Assert.Equal("v-Home/x/%Fixed%", r.ResolveKey("Home", "%Home%/x/%Fixed%"));
            // A key that no ResolverInfo names raises ArgumentException.
            Assert.Throws<ArgumentException>(() => r.GetKeyValue("None"));

            // The static Resolve reads the Resolvers section of the application's configuration file.
            File.WriteAllText(Path.Combine(dir, "app.config"), "<configuration><configSections><section name='Resolvers' type='" +
                typeof(KeyResolver).AssemblyQualifiedName + "'/></configSections><Resolvers>" + info + "</Resolvers></configuration>");
            // The new domain shares the test's base directory so the Tests assembly loads there,
            // and it uses the written file as its configuration file, which the static Resolve
            // reads.
            var domain = AppDomain.CreateDomain("kr", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = Path.Combine(dir, "app.config") });
            domain.DoCallBack(Resolvers.Run);
            Assert.Equal("v-Home/a/fixed", domain.GetData("out"));
            // The result is read before the domain is unloaded, because its data goes away with
            // it.
            AppDomain.Unload(domain);
        }
    }
}
