// Stand-in for the spreadsheet program's application interface (a host program started through COM), as
// ApplicationClass implements it.
namespace Microsoft.Office.Interop.Excel
{
    public interface Application
    {
        Workbooks Workbooks { get; }

        AddIns AddIns { get; }

        bool UserControl { get; set; }

        void Quit();
    }
}
