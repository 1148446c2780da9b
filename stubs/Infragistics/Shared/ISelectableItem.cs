// Stand-in for the third-party UI suite's contract of an item the user can select (a grid row).
namespace Infragistics.Shared
{
    public interface ISelectableItem
    {
        bool IsSelectable { get; }
    }
}
