// Stand-in for the chemistry interface type library's (COM) keyword collection of a location, indexed from 1 or by keyword.
namespace HpChemIfc
{
    public interface IChemLocKeywords
    {
        int Count { get; }

        string location { get; }

        IChemLocKeyword this[object index] { get; }
    }
}
