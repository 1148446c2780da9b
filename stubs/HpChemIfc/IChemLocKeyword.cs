// Stand-in for the chemistry interface type library's (COM) keyword of a location: its parameters, indexed from 1.
namespace HpChemIfc
{
    public interface IChemLocKeyword
    {
        int Count { get; }

        string Keyword { get; }

        string location { get; }

        IChemParamDesc this[object index] { get; }
    }
}
