// Stand-in for the layout type library's (COM) interface of a control that keeps a layout: it loads a named layout
// (an empty name: the control's default one).
namespace AgtPicLayout
{
    public interface IAgtPicLayout
    {
        void LoadLayout(string bstrLayoutName);
    }
}
