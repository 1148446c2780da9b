// Stand-in for the third-party UI suite's header drawing styles.
namespace Infragistics.Win
{
    public enum HeaderStyle
    {
        Default,
        Standard,
        WindowsXPCommand,
        WindowsVista,
        XPThemed,
        Office2003
    }
}
