// Stand-in for the third-party UI suite's UI element event handler (a check box element was clicked).
namespace Infragistics.Win
{
    public delegate void UIElementEventHandler(object sender, UIElementEventArgs e);
}
