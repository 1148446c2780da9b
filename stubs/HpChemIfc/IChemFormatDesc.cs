// Stand-in for the chemistry interface type library's (COM) format description of a location; no caller reads a member.
namespace HpChemIfc
{
    public interface IChemFormatDesc
    {
    }
}
