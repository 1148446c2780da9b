// Stand-in for the third-party UI suite's grid header element: the drawn column header, whose context is the header
// and the rows it heads.
namespace Infragistics.Win.UltraWinGrid
{
    public class HeaderUIElement : UIElement
    {
        internal HeaderUIElement(UIElement parent, HeaderBase header, RowsCollection rows) : base(parent)
        {
            Header = header;
            Contexts.Add(header);
            Contexts.Add(rows);
        }

        public HeaderBase Header { get; private set; }
    }
}
