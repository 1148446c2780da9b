// Stand-in for the custom worklist column type library's input interface: a column's input object (created by the ProgID
// the column's configuration names); its callers only hold it.
namespace AgtCustomColumn
{
    public interface IAgtCustomColumnValue
    {
    }
}
