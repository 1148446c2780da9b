// Stand-in for the third-party UI suite's text trimming of an appearance.
namespace Infragistics.Win
{
    public enum TextTrimming
    {
        Default,
        EllipsisCharacter,
        EllipsisWord
    }
}
