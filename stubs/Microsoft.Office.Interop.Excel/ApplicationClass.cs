// Stand-in for the spreadsheet program (a host program started through COM): an invisible instance that holds the
// workbooks it opened; there is no program window, so UserControl only records what it is told.
namespace Microsoft.Office.Interop.Excel
{
    public class ApplicationClass : Application
    {
        public ApplicationClass() { Workbooks = new Workbooks(); AddIns = new AddIns(); }

        public Workbooks Workbooks { get; private set; }

        public AddIns AddIns { get; private set; }

        public bool UserControl { get; set; }

        /// <summary>Ends the instance: its workbooks are closed.</summary>
        public void Quit() { Workbooks.Close(); }
    }
}
