// Stand-in for the third-party UI suite's editor of values typed through an input mask (a formatted column's cells).
namespace Infragistics.Win
{
    public class EditorWithMask : EmbeddableEditorBase
    {
        internal EditorWithMask(UltraWinGrid.UltraGridCell cell) : base(cell) { }
    }
}
