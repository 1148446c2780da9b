// Stand-in for the third-party UI suite's horizontal text alignment.
namespace Infragistics.Win
{
    public enum HAlign
    {
        Default,
        Left,
        Center,
        Right
    }
}
