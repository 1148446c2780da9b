// Stand-in for the spreadsheet program's open workbooks: opens an .xlsx/.xlsm workbook (an Open XML package) or a
// text file, read-only as the caller asks.
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
    public class Workbooks
    {
        readonly List<Workbook> open = new List<Workbook>();

        public int Count { get { return open.Count; } }

        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable,
            object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
        {
            Workbook workbook = new Workbook(this, Filename);
            open.Add(workbook);
            return workbook;
        }

        internal void Remove(Workbook workbook) { open.Remove(workbook); }

        public void Close() { open.Clear(); }
    }
}
