// Stand-in for the third-party UI suite's transparency setting of an appearance's colours.
namespace Infragistics.Win
{
    public enum Alpha
    {
        Default,
        Opaque,
        Transparent
    }
}
