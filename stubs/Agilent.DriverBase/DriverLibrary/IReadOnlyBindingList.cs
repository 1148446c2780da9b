// Stand-in for the LC driver framework's read-only list view (outside code).
using System.Collections.Generic;
using System.ComponentModel;

namespace Agilent.DriverBase.DriverLibrary
{
    public interface IReadOnlyBindingList<T> : ICollection<T>
    {
        T this[int index] { get; }
        event ListChangedEventHandler ListChanged;
    }
}
