// Stand-in for the third-party UI suite's border styles of its elements.
namespace Infragistics.Win
{
    public enum UIElementBorderStyle
    {
        Default,
        None,
        Solid,
        Dotted,
        FloatingSolid,
        Rounded,
        Rounded4,
        WindowsVista,
        Raised
    }
}
