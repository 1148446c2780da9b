// Stand-in for the chemistry interface type library's (COM) notification source interface of the instrument objects; no caller handles a member.
namespace HpChemIfc
{
    public interface IChemNotifySink
    {
    }
}
