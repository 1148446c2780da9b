// Stand-in for the third-party UI suite's three-state boolean (default, true, false).
namespace Infragistics.Win
{
    public enum DefaultableBoolean
    {
        Default,
        True,
        False
    }
}
