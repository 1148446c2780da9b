// Stand-in for the third-party UI suite's grid group-by box settings (the box is not shown while hidden).
namespace Infragistics.Win.UltraWinGrid
{
    public class GroupByBox
    {
        public GroupByBoxStyle Style { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance BandLabelAppearance { get; set; } = new Appearance();
        public Appearance PromptAppearance { get; set; } = new Appearance();
        public UIElementBorderStyle BorderStyle { get; set; }
        public bool Hidden { get; set; }
    }
}
