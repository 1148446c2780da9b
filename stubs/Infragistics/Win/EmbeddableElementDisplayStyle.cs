// Stand-in for the third-party UI suite's editor display styles.
namespace Infragistics.Win
{
    public enum EmbeddableElementDisplayStyle
    {
        Default,
        Standard,
        Office2000,
        Office,
        Office2007
    }
}
