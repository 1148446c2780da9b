// Stand-in for the third-party UI suite's margins of a stretched background image.
namespace Infragistics.Win
{
    public struct ImageBackgroundStretchMargins
    {
        public ImageBackgroundStretchMargins(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }

        public int Left, Top, Right, Bottom;
    }
}
