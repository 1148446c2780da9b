// Stand-in for the quantitative analysis suite's console program (QuantConsole.exe, outside program): it checks the script
// and the data folder it is given and reports the run in <data>/AutomationStatus/<data name>.analyze.xml (named after
// the DataFileName constant when one is given), as the suite's automation does; no quantitation is computed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace QuantConsole
{
    static class Program
    {
        static int Main(string[] args)
        {
            string script = null;
            var constants = new Dictionary<string, string>();
            foreach (string arg in args)
            {
                if (arg.StartsWith("-script=", StringComparison.OrdinalIgnoreCase))
                    script = arg.Substring("-script=".Length).Trim('"');
                else if (arg.StartsWith("-DefineConstant=", StringComparison.OrdinalIgnoreCase))
                {
                    string pair = arg.Substring("-DefineConstant=".Length).Trim('"');
                    int eq = pair.IndexOf('=');
                    if (eq > 0)
                        constants[pair.Substring(0, eq)] = pair.Substring(eq + 1);
                }
            }

            string data;
            if (!constants.TryGetValue("DataPathName", out data) || !Directory.Exists(data))
            {
                Console.Error.WriteLine("No data folder given or found.");
                return 2;
            }

            // This stub only checks that the script exists and never runs it, whereas the suite's
            // console program executes the script.
            string error = script == null || !File.Exists(script) ? "Script file not found: " + script : string.Empty;
            string statusFolder = Path.Combine(data, "AutomationStatus");
            Directory.CreateDirectory(statusFolder);
            new XElement("SequenceAutomationStatus",
                new XElement("Status", error.Length == 0 ? "Success" : "Error"),
                new XElement("ErrorMessage", error),
                new XElement("Script", script),
                new XElement("Constants", new List<XElement>(Constants(constants))))
                .Save(Path.Combine(statusFolder, Path.GetFileNameWithoutExtension(constants.ContainsKey("DataFileName") ? constants["DataFileName"] : data) + ".analyze.xml"));
            Console.WriteLine("Script {0} on {1}: {2}", script, data, error.Length == 0 ? "Success" : error);
            return error.Length == 0 ? 0 : 1;
        }

        static IEnumerable<XElement> Constants(Dictionary<string, string> constants)
        {
            foreach (var pair in constants)
                yield return new XElement("Constant", new XAttribute("Name", pair.Key), pair.Value);
        }
    }
}
