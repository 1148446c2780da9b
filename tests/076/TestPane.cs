/*
 * A console pane that records what the console tells it in static fields a test can read
 * afterwards. Init keeps the init options, both ExecuteCommand and the IVoyCommand Execute store
 * the last command in Executed, and the "GetReportXmlPath" command writes ReportXml to a temp file
 * and hands its path back. Because the fields are static, the test must set ReportXml before the
 * console asks for a report, and values left by earlier panes or tests stay visible.
 */
using System.IO;
using System.Windows.Forms;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.Reporting;

namespace Tests.P076
{
    /// <summary>A console pane a test's pane catalog names (loaded by the console from Tests.dll): it records what the console tells it.</summary>
    public class TestPane : UserControl, ITallalorVoyConsolePane, IVoyCommand
    {
        /// <summary>
        /// Static so the test can read the options without a reference to the pane the console
        /// created; the last pane initialised wins.
        /// </summary>
        public static ITallalorVoyInitOptions Options;
        public static string Executed, ReportXml;

        public string PaneID { get; set; }
        public void Init(ITallalorVoyInitOptions initOptions) { Options = initOptions; }
        public void GetDynamicMenuName(out string mainMenu) { mainMenu = "Test"; }
        /// <summary>
        /// The one menu item's ID is prefixed with PaneID, so a pane "P1" offers "P1.Act".
        /// </summary>
        public void GetCurrentMenu(out IMenuInfo[] menuItems) { menuItems = new IMenuInfo[] { new MenuInfo(PaneID + ".Act", "Act") }; }
        public bool ExecuteCommandAsynchronously(string command, object[] parameters, out string errMsg) { errMsg = null; return false; }
        public bool PerformClosingOperations() { return true; }
        public void ClosePane() { }
        public void SetReadonlyMode(bool readonlyMode) { }
        public void PerformLoadingOperations(ILoadOptions loadOptions) { }

        /// <summary>The report command: writes the pane's report XML and names it in the report options.</summary>
        public bool ExecuteCommand(string command, object[] parameters, out object result, out string errMsg)
        {
            result = errMsg = null;
            if (command != "GetReportXmlPath")
            {
                // Example: command "Run" with parameters {1, "a"} records "Run 1 a"; null
                // parameters record just "Run".
                Executed = command + (parameters == null ? "" : " " + string.Join(" ", parameters));
                return true;
            }
            // The report options must be the second parameter; a null or shorter array throws
            // here.
            var options = (IReportOptions)parameters[1];
            // The file is named after PaneID, so two panes with the same ID write to the same
            // file.
            string path = Path.Combine(Path.GetTempPath(), PaneID + ".xml");
            File.WriteAllText(path, ReportXml);
            options.XmlSourceFilePath = path;
            return true;
        }

        public bool CanExecute(IVoyCommandInfo commandInfo, out string reason) { reason = null; return true; }
        /// <summary>
        /// Writes the same Executed as ExecuteCommand, so a test sees whichever path ran last.
        /// </summary>
        public void Execute(IVoyCommandInfo commandInfo, bool executeAsynchronously, out string reason) { Executed = commandInfo.CommandID; reason = null; }
        public void NotifyExecutionState(IVoyCommandInfo commandInfo, IVoyCommandState commandState) { }
        public event CommandRequestHandler RequestExecution, QueryCanExecute;
        public event ExecutionStateHandler ExecutionStateChanged;
    }
}
