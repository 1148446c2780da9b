// Stand-in for the spreadsheet program's automation library: the file formats a workbook is saved as.
namespace Microsoft.Office.Interop.Excel
{
    public enum XlFileFormat
    {
        xlCSV = 6,
        xlCSVWindows = 23
    }
}
