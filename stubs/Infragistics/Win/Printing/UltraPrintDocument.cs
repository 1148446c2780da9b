// Stand-in for the third-party UI suite's print document: a print document with a header text over each page (the grid
// prints its rows through it).
using System.Drawing.Printing;

namespace Infragistics.Win.Printing
{
    public class UltraPrintDocument : PrintDocument
    {
        public HeaderFooter Header { get; } = new HeaderFooter();
    }

    public class HeaderFooter
    {
        /// <summary>The text printed at the middle of the page's top.</summary>
        public string TextCenter { get; set; }
    }
}
