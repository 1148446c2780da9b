// Stand-in for the third-party UI suite's property-changed event data (its handlers read none of it).
using System;

namespace Infragistics.Win
{
    public class PropertyChangedEventArgs : EventArgs
    {
    }
}
