// Stand-in for the spreadsheet program (a host program that 063's report starts as Excel.exe /p <folder> <template>): it
// has no add-ins, templates or printer, so it only records each command line it is given, with the files it was told
// to open and whether they exist, in <ApplicationData>/Microsoft/Excel/CommandLines.txt, and exits.
using System;
using System.IO;
using System.Linq;

namespace Excel
{
    static class Program
    {
        static void Main(string[] args)
        {
            string folder = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Microsoft"), "Excel");
            Directory.CreateDirectory(folder);
            File.AppendAllText(Path.Combine(folder, "CommandLines.txt"), string.Join(" ", args.Select(a => a.StartsWith("/") && a.LastIndexOfAny(new[] { '/', '\\' }) == 0 ? a
                : "\"" + a + "\"" + (File.Exists(a) || Directory.Exists(a) ? "" : " (missing)"))) + Environment.NewLine);
        }
    }
}
