// Stand-in for the spreadsheet program's kinds of special cells (the last used cell).
namespace Microsoft.Office.Interop.Excel
{
    public enum XlCellType
    {
        xlCellTypeLastCell
    }
}
