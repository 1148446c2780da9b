// Stand-in for the chemistry interface type library's (COM) device object interface, handed between device collections and set-point editors; no caller calls a member.
namespace HpChemIfc
{
    public interface _ComstubDLL
    {
    }
}
