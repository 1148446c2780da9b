// Stand-in for the third-party UI suite's base of the editors its controls edit values with: here a grid cell's
// text, of which a part is selected; typing over the selection replaces it in the cell's value.
namespace Infragistics.Win
{
    public class EmbeddableEditorBase
    {
        readonly UltraWinGrid.UltraGridCell cell;

        internal EmbeddableEditorBase(UltraWinGrid.UltraGridCell cell) { this.cell = cell; }

        public bool SupportsSelectableText { get { return true; } }
        public int TextLength { get { return cell.Text.Length; } }
        public int SelectionStart { get { return cell.SelStart; } set { cell.SelStart = value; } }
        public int SelectionLength { get { return cell.SelLength; } set { cell.SelLength = value; } }

        public string SelectedText
        {
            get { return cell.SelText; }
            set
            {
                string text = cell.Text;
                int start = System.Math.Min(SelectionStart, text.Length);
                int length = System.Math.Min(SelectionLength, text.Length - start);
                cell.Value = text.Substring(0, start) + value + text.Substring(start + length);
                SelectionStart = start + value.Length;
                SelectionLength = 0;
            }
        }
    }
}
