// Stand-in for one add-in of the spreadsheet program: its title and file.
namespace Microsoft.Office.Interop.Excel
{
    public class AddIn
    {
        internal AddIn(string title, string fullName)
        {
            Title = title;
            FullName = fullName;
        }

        public string Title { get; private set; }

        public string FullName { get; private set; }
    }
}
