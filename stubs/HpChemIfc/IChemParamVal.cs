// Stand-in for the chemistry interface type library's (COM) value of a keyword parameter.
namespace HpChemIfc
{
    public interface IChemParamVal
    {
        string FormattedParameter { get; }
    }
}
