// Stand-in for the third-party UI suite's grid add-new box: the appearance of the box and its buttons (the grid shows
// none).
namespace Infragistics.Win.UltraWinGrid
{
    public class AddNewBox
    {
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance ButtonAppearance { get; set; } = new Appearance();
    }
}
