// Stand-in for the spectrum plot control's type library (COM): view and annotation choices; no caller names a member.
namespace SpectrumControl
{
    public enum VIEW_ITEM
    {
    }
}
