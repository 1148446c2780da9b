// Stand-in for the custom worklist column type library's validation interface: a column's validation object (created by
// the ProgID the column's configuration names) accepts or refuses an input.
namespace AgtCustomColumn
{
    public interface IAgtCustomColumnValidation
    {
        bool Validate(ref string szInput);
    }
}
