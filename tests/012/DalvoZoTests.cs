/*
 * Exercises the name-value XML helpers through IDalvoZo. A root element holds group elements, and
 * each group holds Field elements with Name, DisplayName, Value and ValueType. The tests load XML
 * with SetNameValueXMLString, read items back by group and name, and write the XML out again to
 * check that groups come out sorted. They also enumerate, query and clear items that were added
 * directly. Errors surface as plain Exception with messages the tests match on, and SetSchemaPath
 * switches on schema validation for later loads.
 */
using System;
using System.IO;
using Agilent.MassSpectrometry.LCMSAcquisition.DalvoZo;
using Xunit;

namespace Tests.P012
{
    public class DalvoZoTests
    {
        /// <summary>
        /// PlateInfo2 precedes PlateInfo1 here, so output that begins with PlateInfo1 shows the
        /// groups are sorted. The PlateInfo1 field has no DisplayName, and that reads back as null.
        /// </summary>
        const string Xml = "<PlateInfoList><PlateInfo2><Field><Name>TrayType</Name><DisplayName>Tray Type</DisplayName><Value>96</Value><ValueType>string</ValueType></Field></PlateInfo2>"
            + "<PlateInfo1><Field><Name>TrayNumber</Name><Value>T1</Value></Field></PlateInfo1></PlateInfoList>";

        /// <summary>
        /// DisplayName is the name plus "!", so DisplayName and Name always differ.
        /// </summary>
        static ITallalorVoyNameValueItem Item(string name, string value)
        {
            return new TallalorVoyPlateInfoItem { Name = name, DisplayName = name + "!", Value = value, ValueType = "string" };
        }

        [Fact]
        public void SetNameValueXMLStringParsesGroupsAndRejectsUnknownNodes()
        {
            IDalvoZo rw = new TallalorVoyPlateInfoXMLHelper();
            rw.SetNameValueXMLString(Xml);
            ITallalorVoyNameValueItem item;
            rw.GetNameValueItem("PlateInfo2", "TrayType", out item);
            Assert.Equal(new[] { "Tray Type", "96", "string" }, new[] { item.DisplayName, item.Value, item.ValueType });
            rw.GetNameValueItem("PlateInfo1", "TrayNumber", out item);
            Assert.Equal("T1", item.Value);
            Assert.Null(item.DisplayName);

            // A Field holding a Size element, which is not one of the known child names, makes the
            // load throw with a message that mentions an invalid node.
            var ex = Assert.Throws<Exception>(() => rw.SetNameValueXMLString("<PlateInfoList><G><Field><Size>1</Size></Field></G></PlateInfoList>"));
            Assert.Contains("invalid node", ex.Message);
        }

        [Fact]
        public void HelpersWriteGroupsSortedUnderTheirRoot()
        {
            IDalvoZo plate = new TallalorVoyPlateInfoXMLHelper();
            plate.SetNameValueXMLString(Xml);
            string text;
            plate.GetNameValueXMLString(out text);
            Assert.StartsWith("<PlateInfoList><PlateInfo1><Field><Name>TrayNumber</Name>", text);
            Assert.Contains("</PlateInfo1><PlateInfo2>", text);

            // The actual-info helper writes under ActualInfoList instead, and its own output loads
            // back to give the same value.
            IDalvoZo actual = new TallalorVoyActualInfoXMLHelper();
            actual.AddNameValueItem("Pump1", new TallalorVoyActualInfoItem { Name = "Flow", Value = "0.5" });
            actual.GetNameValueXMLString(out text);
            Assert.StartsWith("<ActualInfoList><Pump1><Field><Name>Flow</Name>", text);
            actual.SetNameValueXMLString(text);
            ITallalorVoyNameValueItem item;
            actual.GetNameValueItem("Pump1", "Flow", out item);
            Assert.Equal("0.5", item.Value);
        }

        [Fact]
        public void ItemsAreAddedQueriedEnumeratedAndCleared()
        {
            IDalvoZo rw = new TallalorVoyPlateInfoXMLHelper();
            // Groups are added as B and then A, yet GroupEnumerator returns A, B. Names in B read
            // x, y.
            rw.AddNameValueItem("B", Item("x", "1"));
            rw.AddNameValueItem("B", Item("y", "2"));
            rw.AddNameValueItem("A", Item("z", "3"));
            string[] groups, names;
            rw.GroupEnumerator(out groups);
            Assert.Equal(new[] { "A", "B" }, groups);
            rw.NameEnumerator("B", out names);
            Assert.Equal(new[] { "x", "y" }, names);
            ITallalorVoyNameValueItem[] items;
            // Asking for y, missing and x yields the values 2 and then 1. The result follows the
            // requested order and drops unknown names instead of holding null for them.
            rw.GetNameValueItems("B", new[] { "y", "missing", "x" }, out items);
            Assert.Equal(new[] { "2", "1" }, Array.ConvertAll(items, i => i.Value));
            ITallalorVoyNameValueItem item;
            // A missing name in a known group gives a null item, while an unknown group such as C
            // throws with the group name in the message.
            rw.GetNameValueItem("B", "missing", out item);
            Assert.Null(item);
            Assert.Contains("Invalid group name: C", Assert.Throws<Exception>(() => rw.NameEnumerator("C", out names)).Message);

            // Clearing removes every group, so B becomes unknown and lookups in it throw.
            rw.ClearNameValueItem();
            rw.GroupEnumerator(out groups);
            Assert.Empty(groups);
            Assert.Throws<Exception>(() => rw.GetNameValueItem("B", "x", out item));
        }

        [Fact]
        public void SetSchemaPathValidatesAgainstTheFolderOrFileSchema()
        {
            string dir = TestUtil.TempDir();
            // Writes into a temp folder a schema that accepts any content under a PlateInfoList
            // root.
            File.WriteAllText(Path.Combine(dir, "PlateInfo_schema.xsd"),
                "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema'><xs:element name='PlateInfoList'><xs:complexType><xs:sequence>"
                + "<xs:any processContents='skip' minOccurs='0' maxOccurs='unbounded'/></xs:sequence></xs:complexType></xs:element></xs:schema>");
            IDalvoZo rw = new TallalorVoyPlateInfoXMLHelper();
            // When given a folder, the helper picks up PlateInfo_schema.xsd inside it. XML whose
            // root is Other then fails with a message starting "Schema validation".
            rw.SetSchemaPath(dir);
            rw.SetNameValueXMLString(Xml);
            var ex = Assert.Throws<Exception>(() => rw.SetNameValueXMLString("<Other><G/></Other>"));
            Assert.StartsWith("Schema validation", ex.Message);
            string[] groups;
            // The rejected load leaves the two groups from the earlier load in place.
            rw.GroupEnumerator(out groups);
            Assert.Equal(2, groups.Length);

            rw.SetSchemaPath(Path.Combine(dir, "PlateInfo_schema.xsd"));
            Assert.Throws<Exception>(() => rw.SetNameValueXMLString("<Other><G/></Other>"));
            // With a path to a file that does not exist, the same Other XML loads without error.
            rw.SetSchemaPath(Path.Combine(dir, "none.xsd"));
            rw.SetNameValueXMLString("<Other><G/></Other>");
        }
    }
}
