// Stand-in for the third-party UI suite's UI element event data: the element concerned.
using System;

namespace Infragistics.Win
{
    public class UIElementEventArgs : EventArgs
    {
        public UIElementEventArgs(UIElement element) { Element = element; }

        public UIElement Element { get; private set; }
    }
}
