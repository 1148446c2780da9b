// Stand-in for the third-party UI suite's combo editor items: an item added as a value and its display text (shown by that text).
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
    public static class ComboEditorItems
    {
        public static int Add(this ComboBox.ObjectCollection items, object dataValue, string displayText)
        {
            return items.Add(new ValueListItem(dataValue, displayText));
        }
    }
}
