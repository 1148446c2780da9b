using System;
using System.IO;
using System.Reflection;
using Agilent.MassSpectrometry.Workflow.Utility;

namespace Tests.P004
{
    /// <summary>A customer home in a temp folder (set in the registry for the test) and the QQQ method and quant report files the jobs read.</summary>
    public static class QqqMethodFiles
    {
        /// <summary>Points the customer home registry value (the key the code reads) at a new temp folder; returns it with a trailing separator.</summary>
        public static string NewCustomerHome()
        {
            string workstation = (string)typeof(MSEnvironment).GetField("MASSHUNTERREGKEY", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            string productKey = workstation.TrimEnd('\\');
            productKey = productKey.Substring(0, productKey.LastIndexOf('\\'));
            string home = TestUtil.TempDir() + "/";
            Directory.CreateDirectory(home + "temp");
            TestUtil.SetRegistry(productKey, "CustomerHome", home);
            return home;
        }

        /// <summary>An MRM method: one time segment, one scan segment holding two transitions (A 100->50, B 200->80).</summary>
        public const string MrmMethod =
            "<MSAcqMethod><timeSegments><timeSegment><index>1</index><scanSegments>" +
            "<scanSegment><index>1</index><scanType>MRM</scanType><ionPolarity>Positive</ionPolarity><scanTime>100</scanTime><scanElements>" +
            "<scanElement><compoundName>A</compoundName><ms1LowMz>100</ms1LowMz><ms2LowMz>50</ms2LowMz><fragmentor>90</fragmentor></scanElement>" +
            "<scanElement><compoundName>B</compoundName><ms1LowMz>200</ms1LowMz><ms2LowMz>80</ms2LowMz><fragmentor>90</fragmentor></scanElement>" +
            "</scanElements></scanSegment></scanSegments></timeSegment></timeSegments></MSAcqMethod>";

        /// <summary>A method folder holding 192_1.xml (as the code names it, with a backslash).</summary>
        public static string NewMethodFolder(string xml)
        {
            string folder = Path.Combine(TestUtil.TempDir(), "M.m");
            Directory.CreateDirectory(folder);
            File.WriteAllText(folder + "\\192_1.xml", xml);
            return folder;
        }

        /// <summary>A quant report folder: compound A found at 4.2 min (peak 4.1 to 4.3), height 50000.</summary>
        public static string NewQuantReport()
        {
            string folder = TestUtil.TempDir();
            File.WriteAllText(folder + "\\report.results.xml",
                "<QuantitationDataSet xmlns=\"Quantitation\"><Batch><TargetCompound>" +
                "<CompoundName>A</CompoundName><IonPolarity>Positive</IonPolarity><SelectedMZ>100</SelectedMZ><MZ>50</MZ>" +
                "<Peak><PeakID>0</PeakID><Height>50000</Height><RetentionTime>4.2</RetentionTime>" +
                "<IntegrationStartTime>4.1</IntegrationStartTime><IntegrationEndTime>4.3</IntegrationEndTime>" +
                "<BaselineStart>100</BaselineStart><BaselineEnd>100</BaselineEnd><FullWidthHalfMaximum>0.05</FullWidthHalfMaximum></Peak>" +
                "</TargetCompound></Batch></QuantitationDataSet>");
            return folder;
        }
    }
}
