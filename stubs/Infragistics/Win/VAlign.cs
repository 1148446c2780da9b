// Stand-in for the third-party UI suite's vertical text alignment.
namespace Infragistics.Win
{
    public enum VAlign
    {
        Default,
        Top,
        Middle,
        Bottom
    }
}
