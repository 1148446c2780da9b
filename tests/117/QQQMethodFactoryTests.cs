/*
 * Drives QQQMethodFactory.CreateQQQMethod against a template method folder built on disk, then
 * reads back the method XML it writes. Template writes a folder holding one scan segment with a
 * single scan element, plus an AcqData subfolder. Transitions supplies two rows, and Segments
 * loads the output's 192_1.xml to list its scan segments. Each test works in a fresh
 * TestUtil.TempDir folder, so templates and outputs never collide between tests. The asserts show
 * one segment per transition row, which template values survive or are replaced, and which paths
 * and method types are refused.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml;
using Agilent.MassSpectrometry.Optimator;
using Agilent.MassSpectrometry.Optimator.Optimizer;
using Xunit;

namespace Tests.P117
{
    public class QQQMethodFactoryTests
    {
        /// <summary>A template method T.m: its 192_1.xml with one segment of the scan type, an acquisition subfolder.</summary>
        static string Template(string dir, string scanType)
        {
            // The scan element holds values the tests look for later (ms1LowMz 1, dwell 75,
            // deltaEMV 300, isISTD true, Negative polarity), so the asserts can tell which ones
            // the factory overwrites from a transition row and which it keeps. An ionMode of APCI
            // is written only when scanType is MRM.
            string template = Path.Combine(dir, "T.m");
            TestUtil.Write(Path.Combine(template, "192_1.xml"), "<Method><ionSource>ChipCube</ionSource><timeSegments><timeSegment><scanSegments>"
                + "<scanSegment><index>1</index><scanType>" + scanType + "</scanType>" + (scanType == "MRM" ? "<ionMode>APCI</ionMode>" : "")
                + "<ionPolarity>Negative</ionPolarity><scanElements><scanElement><compoundName>old</compoundName><isISTD>true</isISTD><ms1LowMz>1</ms1LowMz>"
                + "<ms2LowMz>1</ms2LowMz><dwell>75</dwell><fragmentor>1</fragmentor><collisionEnergy>1</collisionEnergy><deltaEMV>300</deltaEMV></scanElement>"
                + "</scanElements></scanSegment></scanSegments></timeSegment></timeSegments></Method>");
            // This file is not part of the method XML; tests read it back from the output to show
            // that template subfolders are copied with their contents.
            TestUtil.Write(Path.Combine(template, "AcqData", "info.txt"), "acquisition");
            return template;
        }

        /// <summary>
        /// Row one has an empty DwellTime, "False" and "Positive", while row two has lower-case
        /// "negative" and "true" and a dwell of 40. This lets the asserts show that an empty dwell
        /// keeps the template value and that the case of the input text does not matter.
        /// </summary>
        static DataTable Transitions()
        {
            var table = new DataTable("Transitions");
            foreach (string column in new[] { "CompoundName", "PrecursorIon", "ProductIon", "Fragmentor", "CollisionEnergy", "Polarity", "DwellTime", "ISTDFlag" })
                table.Columns.Add(column);
            table.Rows.Add("Caffeine", "195.1", "138", "110", "20", "Positive", "", "False");
            table.Rows.Add("Caffeine-d3", "198.1", "141", "110", "22", "negative", "40", "true");
            return table;
        }

        static XmlNodeList Segments(string method)
        {
            var doc = new XmlDocument();
            doc.Load(Path.Combine(method, "192_1.xml"));
            // The leading "*" matches the root element whatever its name, and the result is in
            // document order, so item i is the i-th written segment.
            return doc.SelectNodes("*/timeSegments/timeSegment/scanSegments/scanSegment");
        }

        [Fact]
        public void BuildsAnMrmMethodFromATemplate()
        {
            string dir = TestUtil.TempDir(), output = Path.Combine(dir, "Out.m");
            // The output folder already exists with a file in it before the call.
            TestUtil.Write(Path.Combine(output, "stale.txt"), "old");
            QQQMethod method = QQQMethodFactory.CreateQQQMethod(QQQMethodType.MRM, Template(dir, "MRM"), output, Transitions());

            Assert.Equal("Out.m", method.QQQMethodName);
            Assert.Equal(new DirectoryInfo(output).FullName, method.QQQMethodPath);
            // The stale file is gone, so an existing output folder is replaced rather than merged
            // into.
            Assert.False(File.Exists(Path.Combine(output, "stale.txt")));
            Assert.Equal("acquisition", File.ReadAllText(Path.Combine(output, "AcqData", "info.txt")));
            XmlNodeList segments = Segments(output);
            Assert.Equal(2, segments.Count);
            // The template's single segment numbered 1 becomes two segments numbered 1 and 2, one
            // per transition row.
            Assert.Equal(new[] { "1", "2" }, segments.Cast<XmlNode>().Select(s => s["index"].InnerText));
            Assert.Equal(new[] { "APCI", "APCI" }, segments.Cast<XmlNode>().Select(s => s["ionMode"].InnerText));
            XmlNode first = segments[0].SelectSingleNode("scanElements/scanElement"), second = segments[1].SelectSingleNode("scanElements/scanElement");
            // ms1LowMz comes from PrecursorIon: row one's 195.1 replaces the template's 1.
            Assert.Equal("195.1", first["ms1LowMz"].InnerText);
            // Row one's empty DwellTime keeps the template's 75, while row two's 40 replaces it at
            // 66.
            Assert.Equal("75", first["dwell"].InnerText);
            // The row flagged "False" gets deltaEMV 0, while the row flagged "true" keeps the
            // template's 300.
            Assert.Equal("0", first["deltaEMV"].InnerText);
            Assert.Equal("false", first["isISTD"].InnerText);
            // Polarity is set per segment from its row and overrides the template's Negative; row
            // two's "negative" comes out capitalised.
            Assert.Equal("Positive", segments[0]["ionPolarity"].InnerText);
            Assert.Equal("40", second["dwell"].InnerText);
            Assert.Equal("300", second["deltaEMV"].InnerText);
            Assert.Equal("true", second["isISTD"].InnerText);
            Assert.Equal("Negative", segments[1]["ionPolarity"].InnerText);
        }

        [Fact]
        public void TakesTransitionsAsXmlAndTheMrmLayoutForAnotherScanType()
        {
            string dir = TestUtil.TempDir(), output = Path.Combine(dir, "Out.m");
            var transitions = new DataSet("Transitions");
            transitions.Tables.Add(Transitions());
            // Transitions arrive as the XML string of a DataSet wrapping the same table, and the
            // template's segment is of type MS2Scan rather than MRM.
            QQQMethod method = QQQMethodFactory.CreateQQQMethod(QQQMethodType.MRM, Template(dir, "MS2Scan"), output, transitions.GetXml());

            XmlNodeList segments = Segments(method.QQQMethodPath);
            Assert.Equal(2, segments.Count);
            Assert.Equal("MRM", segments[0]["scanType"].InnerText);
            // The template wrote no ionMode for a non-MRM segment, so this value comes from the
            // factory's own MRM layout rather than from the template.
            Assert.Equal("NanoESI", segments[0]["ionMode"].InnerText);
            Assert.Equal("Caffeine-d3", segments[1].SelectSingleNode("scanElements/scanElement/compoundName").InnerText);
        }

        [Fact]
        public void CopiesTheTemplateSubfoldersIntoARelativeOutputPath()
        {
            string dir = TestUtil.TempDir(), template = Template(dir, "MRM"), cwd = Environment.CurrentDirectory;
            // A relative output path resolves against the current directory. The finally block
            // restores it even if the call throws, so later tests see the original directory.
            Environment.CurrentDirectory = dir;
            try { QQQMethodFactory.CreateQQQMethod(QQQMethodType.MRM, template, "Out.m", Transitions()); }
            finally { Environment.CurrentDirectory = cwd; }
            Assert.Equal("acquisition", File.ReadAllText(Path.Combine(dir, "Out.m", "AcqData", "info.txt")));
        }

        [Fact]
        public void RefusesBadPathsAndOtherMethodTypes()
        {
            string dir = TestUtil.TempDir(), template = Template(dir, "MRM");
            // A template path that is not the T.m folder Template created is refused with a plain
            // Exception.
            Assert.Throws<Exception>(() => QQQMethodFactory.CreateQQQMethod(QQQMethodType.MRM, Path.Combine(dir, "T"), Path.Combine(dir, "O.m"), Transitions()));
            // An output path that differs from the template path only in letter case is still
            // refused, so the comparison ignores case.
            Assert.Throws<Exception>(() => QQQMethodFactory.CreateQQQMethod(QQQMethodType.MRM, template, template.ToUpper(), Transitions()));
            // For PISCAN the Exception message is checked, while DYNAMICMRM returns null instead
            // of throwing. Neither call leaves an output folder behind (asserted at 105).
            Assert.Contains("not yet implemented", Assert.Throws<Exception>(() => QQQMethodFactory.CreateQQQMethod(QQQMethodType.PISCAN, template, Path.Combine(dir, "O.m"), Transitions())).Message);
            Assert.Null(QQQMethodFactory.CreateQQQMethod(QQQMethodType.DYNAMICMRM, template, Path.Combine(dir, "O.m"), Transitions()));
            Assert.False(Directory.Exists(Path.Combine(dir, "O.m")));
        }
    }
}
