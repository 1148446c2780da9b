// Stand-in for the chemistry interface type library's (COM) description of a keyword parameter: its values, indexed from 1.
namespace HpChemIfc
{
    public interface IChemParamDesc
    {
        int Count { get; }

        IChemParamVal this[object index] { get; }
    }
}
