// Stand-in for the spreadsheet program's worksheets of a workbook, found by name or by their one-based position.
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
    public class Sheets : IEnumerable
    {
        readonly List<Worksheet> sheets = new List<Worksheet>();

        public int Count { get { return sheets.Count; } }

        public object this[object Index]
        {
            get { return Index is int ? sheets[(int)Index - 1] : sheets.Find(s => s.Name == (string)Index); }
        }

        internal void Add(Worksheet sheet) { sheets.Add(sheet); }

        public IEnumerator GetEnumerator() { return sheets.GetEnumerator(); }
    }
}
