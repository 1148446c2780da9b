/*
 * Runs the DA automation of IxbeLorInfo against data files built in a temp home named in the
 * registry. Each data file's acquisition method M.m holds DA operations, each an info.xml under
 * DAMethod. Shell scripts play the programs and write their arguments next to themselves, so a
 * test can see what ran and with which arguments. Operation configurations under the install home
 * name method readers by assembly and class, which is how LinkingReader and NoReportReader are
 * loaded. The Registry collection keeps these tests from running in parallel with others that
 * change the same keys.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtMethodDADefinitions;
using Agilent.MSAcquisition.DAAutomation;
using Xunit;

namespace Tests.P027
{
    /// <summary>A method DA reader named by the test's DA operation configuration: the method links to another one.</summary>
    public class LinkingReader : IAgtMethodDARW
    {
        /// <summary>
        /// The reader is created from its configuration by class name, so the test passes the link
        /// target through this static field before running the operations.
        /// </summary>
        public static string Target;
        public void LoadMethodInfo(string methodPath) { }
        /// <summary>
        /// MethodOption reads "Link" and ChangeToMethod reads Target. Every other field comes back
        /// empty.
        /// </summary>
        public void GetMethodInfoField(string fieldName, ref string fieldValue) { fieldValue = fieldName == "MethodOption" ? "Link" : fieldName == "ChangeToMethod" ? Target : ""; }
    }

    /// <summary>A method DA reader for the quantitative operation: no report is asked for.</summary>
    public class NoReportReader : IAgtMethodDARW
    {
        public void LoadMethodInfo(string methodPath) { }
        /// <summary>
        /// Every field it is asked for reads "0".
        /// </summary>
        public void GetMethodInfoField(string fieldName, ref string fieldValue) { fieldValue = "0"; }
    }

    [Collection("Registry")]
    public class DAAutomationTests
    {
        /// <summary>
        /// The Globals type is fetched by name from the PelriBex assembly. Its static string fields
        /// hold the registry key paths the code under test reads.
        /// </summary>
        static readonly Type G = typeof(Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex).Assembly.GetType("Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.Globals");
        /// <summary>
        /// The acquisition key, read on each access by reflection.
        /// </summary>
        static string AcqKey { get { return (string)G.GetField("MASSHUNTER_WORKSTATION_ACQ").GetValue(null); } }

        /// <summary>Customer and install homes in one temp folder, named in the registry, holding the shipped schemas.</summary>
        static string Homes()
        {
            string home = TestUtil.TempDir();
            // The customer home and the install home are set to the same folder, so configuration,
            // columns and schemas can all be written under one path.
            TestUtil.SetRegistry((string)G.GetField("MASSHUNTERBASEREGKEY").GetValue(null), "CustomerHome", home);
            TestUtil.SetRegistry(AcqKey, "Home", home);
            foreach (string xsd in new[] { "da_automation_info.xsd", "wklst_column.xsd" })
                TestUtil.WriteBoth(home + @"/schemas\default\" + xsd, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schemas", "default", xsd)));
            return home;
        }

        /// <summary>An executable shell script that writes its arguments to NAME.args, prints a line and ends with the exit code.</summary>
        static string Tool(string home, string name, int exit = 0)
        {
            string tool = Path.Combine(home, name);
            // The script writes all its arguments to NAME.args and echoes "processed" with its
            // first argument, which shows up in the DA log. Its exit code is the one given.
            File.WriteAllText(tool, "#!/bin/sh\necho \"$@\" > \"" + tool + ".args\"\necho \"processed $1\"\nexit " + exit + "\n");
            // chmod runs to completion before the path is returned, so the script can be executed
            // at once.
            Process.Start("chmod", "+x \"" + tool + "\"").WaitForExit();
            return tool;
        }

        /// <summary>A data file whose acquisition method M.m holds the DA operations given as (name, info.xml).</summary>
        static string DataFile(string home, params string[] operations)
        {
            string data = Path.Combine(home, "S1.d");
            // DAMethod is created even when there are no operations, so the method folder always
            // exists.
            Directory.CreateDirectory(Path.Combine(data, "AcqData", "M.m", "DAMethod"));
            // Operations come in (name, xml) pairs, so i steps by two. An odd count would read
            // past the end.
            for (int i = 0; i < operations.Length; i += 2)
                TestUtil.WriteBoth(data + @"/AcqData/M.m/DAMethod\" + operations[i] + @"\info.xml", operations[i + 1]);
            return data;
        }

        static string Info(bool active, string program = null)
        {
            // WorklistAutomation 1 marks the operation active. ProgramExecution is added only when
            // a program is given, with a 30 s timeout. Both column inputs are always listed, and
            // "Missing" is never installed as a column.
            return "<DAInfo><WorklistAutomation>" + (active ? 1 : 0) + "</WorklistAutomation>" + (program == null ? "" :
                "<ProgramExecution><ProgramPath>" + program + "</ProgramPath><Timeout>30</Timeout></ProgramExecution>") + "<ColumnInput>Final Report</ColumnInput><ColumnInput>Missing</ColumnInput></DAInfo>";
        }

        /// <summary>A DA operation configuration file under the install home, for the current culture.</summary>
        static void Operation(string home, string name, string body)
        {
            // The configuration sits at Configuration/DA_Operations/NAME/CULTURE/NAME.xml, so it
            // is found only under the current culture's name.
            TestUtil.Write(Path.Combine(home, "Configuration", "DA_Operations", name, CultureInfo.CurrentCulture.ToString(), name + ".xml"),
                "<DAOperation><Name>" + name + "</Name>" + body + "</DAOperation>");
        }

        [Fact]
        public void DoDAOperationsRunsTheMethodsActiveProgramOnTheDataFileAndLogsItsOutput()
        {
            string home = Homes();
            // Custom is active with tool.sh, and Off is inactive with off.sh.
            string data = DataFile(home, "Custom", Info(true, Tool(home, "tool.sh")), "Off", Info(false, Tool(home, "off.sh")));

            ((IIxbeLorInfo)new IxbeLorInfo()).DoDAOperations(data);

            string log = File.ReadAllText(Path.Combine(data, "Log", "DAAutomation.txt"));
            // Each operation that runs gets a "// NAME" header in the data file's log.
            Assert.Contains("// Custom", log);
            // The script's echo line shows the program got the data file path as its first
            // argument.
            Assert.Contains("processed " + data, log);
            Assert.DoesNotContain("// Off", log);
            // No args file means the inactive operation's program never ran.
            Assert.False(File.Exists(Path.Combine(home, "off.sh.args")));
        }

        [Fact]
        public void DoAutomationOperationsRunsTheConversionTheRegistryTurnsOnAndReportsItsFailure()
        {
            string home = Homes();
            string data = DataFile(home);
            string tool = Tool(home, "convert.sh");
            // The MethodRW names an assembly that is not there, while MethodExecution runs the
            // script with -fast after the data path.
            Operation(home, "TDAConversion", "<MethodRW><AssemblyName>none.dll</AssemblyName><ClassName>None</ClassName></MethodRW>" +
                "<MethodExecution WhenToExecute=\"Always\"><AssemblyPath>" + tool + "</AssemblyPath><Parameters>-fast</Parameters></MethodExecution>");
            // The sample info names the data file and an Acquisition Only method type.
            string sampleInfo = "<SampleInfo><Field><Name>Data File</Name><DisplayName>Data File</DisplayName><Value>" + data + "</Value><DataType>8</DataType><Units /><FieldType>SYSTEM</FieldType></Field>" +
                "<Field><Name>Method Type</Name><DisplayName>Method Type</DisplayName><Value>Acquisition Only</Value><DataType>8</DataType><Units /><FieldType>SYSTEM</FieldType></Field></SampleInfo>";
            var automation = new IxbeLorInfo();

            // With the registry value at 0, the conversion does not run and no args file is
            // written.
            TestUtil.SetRegistry(AcqKey, "TDAConversion", "0");
            automation.DoAutomationOperations(sampleInfo, null, null);
            Assert.False(File.Exists(tool + ".args"));

            TestUtil.SetRegistry(AcqKey, "TDAConversion", "1");
            automation.DoAutomationOperations(sampleInfo, null, null);
            // With the value at 1, the script gets the data path and then the configured
            // parameters.
            Assert.Equal(data + " -fast", File.ReadAllText(tool + ".args").Trim());

            // The same script is rewritten to exit with 1, and the failure comes back as an
            // Exception carrying the operation name.
            Tool(home, "convert.sh", 1);
            var e = Assert.Throws<Exception>(() => automation.DoAutomationOperations(sampleInfo, null, null));
            Assert.StartsWith("TDAConversion: Automation DA operations aborted due to Conversion Failure", e.Message);
        }

        [Fact]
        public void GetInstalledCustomColumnsListsEachColumnsSettings()
        {
            string home = Homes();
            string folder = Path.Combine(home, "columns");
            TestUtil.Write(Path.Combine(folder, "a.xml"), "<WklstColumns><WklstColumn><Name>Final Report</Name><Type>FUNCTIONCOLUMN</Type></WklstColumn>" +
                "<WklstColumn><Name>Plate</Name></WklstColumn></WklstColumns>");
            // The root of bad.xml is Columns, not WklstColumns, and it adds nothing to the result.
            TestUtil.Write(Path.Combine(folder, "bad.xml"), "<Columns><WklstColumn><Name>Bad</Name></WklstColumn></Columns>");
            string[,,] columns = null;

            ((IIxbeLorInfo)new IxbeLorInfo()).GetInstalledCustomColumns(folder, ref columns);

            // The result is indexed [column, setting, name or value] and sized to the largest
            // column. Plate has one setting but still gets two rows.
            Assert.Equal(new[] { 2, 2, 2 }, new[] { columns.GetLength(0), columns.GetLength(1), columns.GetLength(2) });
            Assert.Equal(new[] { "Name", "Final Report", "Type", "FUNCTIONCOLUMN" }, new[] { columns[0, 0, 0], columns[0, 0, 1], columns[0, 1, 0], columns[0, 1, 1] });
            // Plate's only setting is its Name, at row 0.
            Assert.Equal(new[] { "Name", "Plate" }, new[] { columns[1, 0, 0], columns[1, 0, 1] });
            ((IIxbeLorInfo)new IxbeLorInfo()).GetInstalledCustomColumns(Path.Combine(home, "none"), ref columns);
            // A folder that does not exist sets the ref array back to null.
            Assert.Null(columns);
        }

        /// <summary>The customer home's installed custom columns: Final Report, which takes a column input.</summary>
        static void InstalledColumns(string home)
        {
            // The installed columns live under Configuration/wklst_column in the customer home.
            TestUtil.WriteBoth(home + @"/Configuration\wklst_column/a.xml", "<WklstColumns><WklstColumn><Name>Final Report</Name><Type>FUNCTIONCOLUMN</Type>" +
                "<ColumnInput>Final Report/Status</ColumnInput></WklstColumn></WklstColumns>");
        }

        [Fact]
        public void GetCustomColumnInfoGivesTheNamedInstalledColumnsSettings()
        {
            string home = Homes();
            InstalledColumns(home);
            IIxbeLorInfo automation = new IxbeLorInfo();
            string[,] info = null;
            automation.GetCustomColumnInfo("Final Report", ref info);
            // The rows follow the column's elements in order, as name and value pairs.
            Assert.Equal(new[,] { { "Name", "Final Report" }, { "Type", "FUNCTIONCOLUMN" }, { "ColumnInput", "Final Report/Status" } }, info);
            automation.GetCustomColumnInfo("Plate", ref info);
            // A name with no installed column leaves info null, even though the previous call had
            // filled it.
            Assert.Null(info);
        }

        [Fact]
        public void GetColumnInputsForDAListsTheInstalledColumnsTheActiveOperationsTake()
        {
            string home = Homes();
            InstalledColumns(home);
            // The inactive Off operation's inputs are renamed Other, so they cannot be mistaken
            // for Custom's.
            string data = DataFile(home, "Custom", Info(true), "Off", Info(false).Replace("Final Report", "Other"));
            string[] inputs = null;
            ((IIxbeLorInfo)new IxbeLorInfo()).GetColumnInputsForDA(Path.Combine(data, "AcqData", "M.m"), ref inputs);
            // Only Final Report comes back. Missing has no installed column, and Other belongs to
            // an inactive operation.
            Assert.Equal(new[] { "Final Report" }, inputs);
        }

        [Fact]
        public void AMethodLinkedByItsDAReaderGetsTheLinkedQualitativeMethodBeforeItRuns()
        {
            string home = Homes();
            // The Qual configuration names LinkingReader by its assembly file and full class name.
            Operation(home, "Qual", "<MethodRW><AssemblyName>" + typeof(LinkingReader).Assembly.Location + "</AssemblyName><ClassName>" + typeof(LinkingReader).FullName + "</ClassName></MethodRW>");
            LinkingReader.Target = Path.Combine(home, "Linked.m");
            // The linked method's Qual folder holds the qualitative.xml that is expected to be
            // copied.
            TestUtil.WriteBoth(LinkingReader.Target + @"/DaMethod\Qual\qualitative.xml", "<linked/>");
            string data = DataFile(home, "Qual", Info(true, Tool(home, "qual.sh")));

            ((IIxbeLorInfo)new IxbeLorInfo()).DoDAOperations(data);

            // The data file's own Qual settings now carry the linked method's content.
            Assert.Equal("<linked/>", File.ReadAllText(Path.Combine(data, "AcqData", "M.m", "DAMethod", "Qual", "qualitative.xml")));
            // The program still runs after the link is followed.
            Assert.True(File.Exists(Path.Combine(home, "qual.sh.args")));
        }

        /// <summary>Under Mono the console gets its arguments with the backslashes of the code's paths taken as escapes,
        /// so it reports the analysis script missing: the failure it reports reaches the caller and the data file.</summary>
        [Fact]
        public void AQuantitativeOperationWithoutProgramsRunsTheQuantConsoleAndKeepsItsStatusInTheDataFile()
        {
            string home = Homes();
            string quant = Path.Combine(home, "quant");
            // The quant home is read from the key held in Globals' QuantRegPath field, and
            // QuantConsole.exe is expected under its bin folder.
            TestUtil.SetRegistry((string)G.GetField("QuantRegPath").GetValue(null), "Home", quant);
            Directory.CreateDirectory(Path.Combine(quant, "bin"));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "QuantConsole.exe"), Path.Combine(quant, "bin", "QuantConsole.exe"));
            // The analysis script is written under Scripts/Quant/Automation in the customer home.
            TestUtil.WriteBoth(home + @"/Scripts\Quant\Automation\AnalyzeSingleSample.automation.quant.script", "analyze");
            Operation(home, "Quant", "<MethodRW><AssemblyName>" + typeof(NoReportReader).Assembly.Location + "</AssemblyName><ClassName>" + typeof(NoReportReader).FullName + "</ClassName></MethodRW>");
            string data = DataFile(home, "Quant", Info(true));

            // Record.Exception keeps the run going whatever the console reports, so the status
            // file can be checked either way.
            Exception e = Record.Exception(() => ((IIxbeLorInfo)new IxbeLorInfo()).DoDAOperations(data));

            // The status file is named after the data file S1.d without its extension.
            string status = File.ReadAllText(Path.Combine(data, "Results", "Quant", "AutomationStatus", "S1.analyze.xml"));
            Assert.Contains("<Constant Name=\"DataFileName\">S1.d</Constant>", status);
            Assert.Contains("<Constant Name=\"DataPathName\">" + home + "</Constant>", status);
            Assert.Contains("// Quant", File.ReadAllText(Path.Combine(data, "Log", "DAAutomation.txt")));
            // Success means no exception. Any other status must surface as an ApplicationException
            // prefixed with the operation name.
            if (status.Contains("<Status>Success</Status>"))
                Assert.Null(e);
            else
                Assert.Contains("Quant: ", Assert.IsType<ApplicationException>(e).Message);
        }
    }
}
