// Stand-in for the layout type library's (COM) interface of a control that keeps a layout; no caller names a member.
namespace AgtPicLayout
{
    public interface IAgtPicLayout
    {
    }
}
