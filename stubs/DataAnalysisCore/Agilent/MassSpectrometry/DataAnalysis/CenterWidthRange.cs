// Stand-in for the data-analysis core libraries (outside code): a range given by its center and width.
namespace Agilent.MassSpectrometry.DataAnalysis
{
    public class CenterWidthRange : IRange
    {
        public CenterWidthRange(double center, double width)
        {
            Center = center;
            Width = width;
        }

        public double Center { get; private set; }
        public double Width { get; private set; }
    }
}
