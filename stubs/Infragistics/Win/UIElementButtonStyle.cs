// Stand-in for the third-party UI suite's button styles.
namespace Infragistics.Win
{
    public enum UIElementButtonStyle
    {
        Default,
        Button,
        ButtonSoft,
        Flat,
        WindowsVistaButton,
        WindowsVista
    }
}
