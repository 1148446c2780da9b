// Stand-in for the third-party UI suite's value list contract: the list of values a drop-down cell offers, by index,
// and the one picked last.
namespace Infragistics.Win
{
    public interface IValueList
    {
        /// <summary>The value at an index of the list (null outside it).</summary>
        object GetValue(int index);

        /// <summary>The index of the item picked last (-1: none).</summary>
        int SelectedItemIndex { get; set; }
    }
}
