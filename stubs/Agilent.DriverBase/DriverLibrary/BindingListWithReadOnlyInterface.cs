// Stand-in for the LC driver framework's binding list with a read-only view under an interface type (outside code).
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Agilent.DriverBase.DriverLibrary
{
    public class BindingListWithReadOnlyInterface<T, TInterface> : IReadOnlyBindingList<TInterface>
        where T : TInterface
    {
        private readonly BindingList<T> m_innerList = new BindingList<T>();

        public BindingList<T> InnerList
        {
            get { return m_innerList; }
        }

        public int Count
        {
            get { return m_innerList.Count; }
        }

        public TInterface this[int index]
        {
            get { return m_innerList[index]; }
        }

        public event ListChangedEventHandler ListChanged
        {
            add { m_innerList.ListChanged += value; }
            remove { m_innerList.ListChanged -= value; }
        }

        public IEnumerator<TInterface> GetEnumerator()
        {
            foreach (var item in m_innerList)
                yield return item;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public void Add(TInterface item)
        {
            m_innerList.Add((T)item);
        }

        public void Clear()
        {
            m_innerList.Clear();
        }

        public bool Contains(TInterface item)
        {
            return item is T && m_innerList.Contains((T)item);
        }

        public void CopyTo(TInterface[] array, int arrayIndex)
        {
            foreach (var item in m_innerList)
                array[arrayIndex++] = item;
        }

        public bool Remove(TInterface item)
        {
            return item is T && m_innerList.Remove((T)item);
        }
    }
}
