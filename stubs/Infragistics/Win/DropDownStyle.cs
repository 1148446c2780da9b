// Stand-in for the third-party UI suite's drop-down styles of its combo editor.
namespace Infragistics.Win
{
    public enum DropDownStyle
    {
        Default,
        DropDown,
        DropDownList
    }
}
