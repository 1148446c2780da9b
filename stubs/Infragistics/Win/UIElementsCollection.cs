// Stand-in for the third-party UI suite's child elements of a UI element.
using System.Collections.Generic;

namespace Infragistics.Win
{
    public class UIElementsCollection : List<UIElement>
    {
    }
}
