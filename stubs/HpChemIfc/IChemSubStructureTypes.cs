// Stand-in for the chemistry interface type library's (COM) sub-structure type list of a location; no caller reads a member.
namespace HpChemIfc
{
    public interface IChemSubStructureTypes
    {
    }
}
