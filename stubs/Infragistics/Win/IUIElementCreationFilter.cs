// Stand-in for the third-party UI suite's creation filter: a control hands each UI element it builds to the filter
// before (true: the filter made the children itself) and after its child elements are made.
namespace Infragistics.Win
{
    public interface IUIElementCreationFilter
    {
        bool BeforeCreateChildElements(UIElement parent);

        void AfterCreateChildElements(UIElement parent);
    }
}
