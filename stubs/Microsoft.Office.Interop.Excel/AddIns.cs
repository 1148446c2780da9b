// Stand-in for the spreadsheet program's add-ins: the add-in files (*.xla, *.xlam) of the user's add-in library
// folder (<ApplicationData>/Microsoft/AddIns), found by title (the file name without extension).
using System;
using System.IO;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    public class AddIns
    {
        internal static string LibraryPath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Microsoft", "AddIns"); }
        }

        public AddIn this[object Index]
        {
            get
            {
                string title = Convert.ToString(Index);
                string file = Directory.Exists(LibraryPath)
                    ? Directory.GetFiles(LibraryPath).FirstOrDefault(f => (Path.GetExtension(f).Equals(".xla", StringComparison.OrdinalIgnoreCase) || Path.GetExtension(f).Equals(".xlam", StringComparison.OrdinalIgnoreCase))
                        && Path.GetFileNameWithoutExtension(f).Equals(title, StringComparison.OrdinalIgnoreCase))
                    : null;
                if (file == null)
                {
                    throw new ArgumentException("No add-in is named " + title + ".");
                }
                return new AddIn(title, file);
            }
        }
    }
}
