// Stand-in for the third-party UI suite's grid column header: its caption and its position among the shown columns.
namespace Infragistics.Win.UltraWinGrid
{
    public class ColumnHeader : HeaderBase
    {
        public string Caption { get; set; }
        public int VisiblePosition { get; set; }
        public string ToolTipText { get; set; }
        public Appearance Appearance { get; } = new Appearance();
    }
}
