/*
 * Runs the acquisition-method exporter against a throwaway install and method and checks the XML
 * it writes. Method points both registry home values at one temp folder and writes the device
 * catalog and export stylesheet there, so it has to run before any exporter call. It then builds a
 * separate method folder with a description and one detector set-point. Each test exports in a
 * different way and hands the output to AssertExport. The shared registry is why the class joins
 * the "Registry" collection.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.MSAcquisition.MethodExporter;
using Xunit;

namespace Tests.P001
{
    /// <summary>
    /// The method exporter as its callers (method comparator, report plug-in) create it, on an install home with the
    /// device catalog and the device's export template, and a method folder holding a detector set-point, all made in
    /// temp folders (registry put back after each test).
    /// </summary>
    [Collection("Registry")]
    public class MethodExporterTests
    {
        /// <summary>
        /// Globals is found by name in PelriBex's assembly, and its registry-key fields are read by
        /// reflection. GetValue(null) works because they are static fields.
        /// </summary>
        static readonly Type G = typeof(PelriBex).Assembly.GetType("Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.Globals");

        /// <summary>Homes with the detector's catalog entry and export template; returns a method folder of that name.</summary>
        static string Method(string name)
        {
            string home = TestUtil.TempDir();
            // Both registry values get the same folder, so the catalog and the templates below are
            // found under one home.
            TestUtil.SetRegistry((string)G.GetField("MASSHUNTERBASEREGKEY").GetValue(null), "CustomerHome", home);
            TestUtil.SetRegistry((string)G.GetField("MASSHUNTER_WORKSTATION_ACQ").GetValue(null), "Home", home);
            // The catalog maps model G1315 to display name "Diode Array Detector" and name "DAD".
            // AssertExport expects the first in DeviceList and the second as the Detector name
            // attribute, which the stylesheet takes from its Device parameter.
            TestUtil.Write(Path.Combine(home, "Configuration/System/AllSCICDeviceTypes.xml"),
                "<AllSCICDeviceTypes><DeviceTypes><DeviceType><ModelNumber>G1315</ModelNumber><DisplayName>Diode Array Detector</DisplayName>" +
                "<Name>DAD</Name></DeviceType></DeviceTypes></AllSCICDeviceTypes>");
            // The code names the template with backslashes.
            TestUtil.WriteBoth(home + "/ReportTemplates\\acquisitionmethod\\xml\\" + CultureInfo.InstalledUICulture.ThreeLetterWindowsLanguageName + "\\DAD_export.xsl",
                "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\"><xsl:output omit-xml-declaration=\"yes\" /><xsl:param name=\"Device\" />" +
                "<xsl:template match=\"/*\"><Detector name=\"{$Device}\"><xsl:copy-of select=\"ComponentModelName|Wavelength|Bandwidth\" /></Detector></xsl:template></xsl:stylesheet>");
            // The method folder lives in its own temp folder, apart from home. Its name becomes
            // MethodName, and without an explicit output it also names the output file ("run.m"
            // gives "run.xml").
            string method = Path.Combine(TestUtil.TempDir(), name);
            Directory.CreateDirectory(method);
            // The description "Isocratic run" is the one AssertExport expects as
            // MethodDescription.
            File.WriteAllText(Path.Combine(method, "info.xml"), Tests.P017.DravoViaTests.Info("Isocratic run", "", "", "", 5));
            // A set-point for 30 and model G1315 with Wavelength 254 and Bandwidth 4. The
            // stylesheet copies these into Detector/Wavelength and Detector/Bandwidth.
            File.WriteAllText(Path.Combine(method, "dad.stg"), Tests.P121.VoyMethodFileTests.Setpoint("30", "G1315", "1",
                "reg[setpoint].obj[1].ndr[Wavelength]", "254", "reg[setpoint].obj[1].ndr[Bandwidth]", "4"));
            return method;
        }

        /// <summary>
        /// Checks the exported file. The header elements come from the method and catalog, and the
        /// Detector element from the stylesheet, which keeps only ComponentModelName, Wavelength
        /// and Bandwidth.
        /// </summary>
        static void AssertExport(string file, string methodName)
        {
            var doc = new XmlDocument();
            doc.Load(file);
            XmlElement root = doc.DocumentElement;
            Assert.Equal("AcqMethod", root.Name);
            Assert.Equal("1.0", root.SelectSingleNode("Version").InnerText);
            Assert.Equal(methodName, root.SelectSingleNode("MethodName").InnerText);
            Assert.Equal("Isocratic run", root.SelectSingleNode("MethodDescription").InnerText);
            Assert.Equal("Diode Array Detector", root.SelectSingleNode("DeviceList").InnerText);
            Assert.Equal("DAD", root.SelectSingleNode("Detector/@name").Value);
            Assert.Equal("254", root.SelectSingleNode("Detector/Wavelength").InnerText);
            Assert.Equal("4", root.SelectSingleNode("Detector/Bandwidth").InnerText);
        }

        [Fact]
        public void ExportsTheSetpointsOfAMethodAndRemovesTheExport()
        {
            string method = Method("run.m");
            IAgtExportAcqMethod exporter = new AgtExportAcqMethod();
            // With a null output path the export goes into the method folder, named after the
            // method without its extension.
            exporter.ExportAcqMethod(new object[] { 30 }, method, null);
            string file = Path.Combine(method, "run.xml");
            AssertExport(file, "run.m");

            // Given the method folder, the remove call deletes the default export. Given an
            // explicit file path, as further down, it deletes that file.
            exporter.RemoveAcqMethodExportOutput(method);
            Assert.False(File.Exists(file));
            string other = Path.Combine(TestUtil.TempDir(), "out.xml");
            exporter.ExportAcqMethod(new object[] { 30 }, method, other);
            exporter.RemoveAcqMethodExportOutput(other);
            Assert.False(File.Exists(other));
            // A null list of device types fails with an ApplicationException. ThrowsAny also
            // accepts a subclass of it.
            Assert.ThrowsAny<ApplicationException>(() => exporter.ExportAcqMethod(null, method, null));
        }

        [Fact]
        public void ExportsTheSetpointsItIsHanded()
        {
            string method = Method("handed.m");
            object imos = null;
            // Reads the method's objects of type 30 read-only into imos. ExportAcqMethodFromIMOs
            // then exports those objects and takes only the name from the method path.
            new AGTPICSYSSERVICESLib.UtilityClass().GetIMOsOfType(30, method, AGTPICSYSSERVICESLib.IMO_ACCESS_MODE_ENUM.IMO_ACCESS_READ_ONLY, ref imos);
            string file = Path.Combine(TestUtil.TempDir(), "handed.xml");
            new AgtExportAcqMethod().ExportAcqMethodFromIMOs(imos, method, file);
            AssertExport(file, "handed.m");
            // A relative output path writes nothing.
            new AgtExportAcqMethod().ExportAcqMethodFromIMOs(imos, method, "relative.xml");
            // The relative name is checked against the current directory, where a write would have
            // landed.
            Assert.False(File.Exists("relative.xml"));
        }

        [Fact]
        public void ExportsAFolderNotNamedAsAMethodOnlyWithoutValidation()
        {
            // The folder name has no ".m". ExportAcqMethod writes nothing for it, but
            // ExportAcqMethodEx with true writes the full export, with "coupled" as MethodName.
            string method = Method("coupled");
            var exporter = new AgtExportAcqMethod();
            string file = Path.Combine(TestUtil.TempDir(), "coupled.xml");
            exporter.ExportAcqMethod(new object[] { 30 }, method, file);
            Assert.False(File.Exists(file));
            exporter.ExportAcqMethodEx(new object[] { 30 }, method, file, true);
            AssertExport(file, "coupled");
        }
    }
}
