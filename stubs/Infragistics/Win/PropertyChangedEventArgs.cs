// Stand-in for the third-party UI suite's property-changed event data: the name of the property that changed.
using System;

namespace Infragistics.Win
{
    public class PropertyChangedEventArgs : EventArgs
    {
        public PropertyChangedEventArgs(string propertyName) { PropertyName = propertyName; }

        public string PropertyName { get; private set; }
    }
}
