// Stand-in for a worksheet of the spreadsheet program: its name and its cells.
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
    public class Worksheet
    {
        internal Worksheet(string name, List<List<string>> rows)
        {
            Name = name;
            Cells = new Range(rows, 0, 0);
        }

        public string Name { get; private set; }

        public Range Cells { get; private set; }
    }
}
