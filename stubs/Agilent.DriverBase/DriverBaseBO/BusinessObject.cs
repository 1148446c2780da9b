// Stand-in for the LC driver framework's business object base (outside code): change notification,
// nested objects, copying between objects and to and from the XML data classes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Agilent.DriverBase.DriverBaseBO
{
    public abstract class BusinessObject : IBusinessObject
    {
        private readonly List<BusinessObject> m_nestedObjects = new List<BusinessObject>();
        private readonly List<IBindingList> m_nestedLists = new List<IBindingList>();
        private readonly List<IEnumerable> m_nestedObjectLists = new List<IEnumerable>();
        private readonly Dictionary<string, string> m_errors = new Dictionary<string, string>();
        private int m_suspendCount;
        private bool m_changedWhileSuspended;

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler ObjectChanged;

        internal IEnumerable<BusinessObject> GetNestedObjects()
        {
            foreach (var nested in m_nestedObjects)
                yield return nested;
            foreach (var list in m_nestedObjectLists)
                foreach (BusinessObject item in list)
                    yield return item;
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
            RaiseObjectChanged();
        }

        protected virtual void OnObjectChanged()
        {
            var handler = ObjectChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void RaiseObjectChanged()
        {
            if (m_suspendCount > 0)
            {
                m_changedWhileSuspended = true;
                return;
            }
            OnObjectChanged();
        }

        public void SuspendObjectChangedEvents()
        {
            m_suspendCount++;
        }

        public void ResumeObjectChangedEvents()
        {
            if (m_suspendCount > 0 && --m_suspendCount == 0 && m_changedWhileSuspended)
            {
                m_changedWhileSuspended = false;
                OnObjectChanged();
            }
        }

        protected void RegisterNestedObject(BusinessObject nestedObject)
        {
            if (nestedObject == null)
                return;
            m_nestedObjects.Add(nestedObject);
            nestedObject.ObjectChanged += (s, e) => RaiseObjectChanged();
        }

        protected void RegisterNestedScalarList(IBindingList list)
        {
            m_nestedLists.Add(list);
            list.ListChanged += (s, e) => RaiseObjectChanged();
        }

        protected void RegisterNestedScalarList<T, TInterface>(DriverLibrary.BindingListWithReadOnlyInterface<T, TInterface> list) where T : TInterface
        {
            RegisterNestedScalarList(list.InnerList);
        }

        protected void RegisterNestedList(IBindingList list)
        {
            RegisterNestedScalarList(list);
        }

        /// <summary>A list of nested business objects: its changes and its items' changes are this object's changes.</summary>
        protected void RegisterNestedObjectList<T>(BindingList<T> list) where T : BusinessObject
        {
            m_nestedObjectLists.Add(list);
            list.ListChanged += (s, e) => RaiseObjectChanged();
        }

        protected void RegisterNestedObjectList<T, TInterface>(DriverLibrary.BindingListWithReadOnlyInterface<T, TInterface> list) where T : BusinessObject, TInterface
        {
            RegisterNestedObjectList(list.InnerList);
        }

        public void CopyFrom(IBusinessObject source)
        {
            if (source == null || ReferenceEquals(source, this))
                return;
            SuspendObjectChangedEvents();
            try
            {
                OnCopyFrom(source);
            }
            finally
            {
                ResumeObjectChangedEvents();
            }
        }

        protected virtual void OnCopyFrom(IBusinessObject src)
        {
        }

        protected abstract object CreateSerializerObject();

        protected virtual void OnCopyFromSerializer(object serObj)
        {
        }

        protected virtual void OnCopyToSerializer(object serObj)
        {
        }

        public void CopyFromSerializer(object serObj)
        {
            SuspendObjectChangedEvents();
            try
            {
                OnCopyFromSerializer(serObj);
            }
            finally
            {
                ResumeObjectChangedEvents();
            }
        }

        public object CopyToSerializer()
        {
            object serObj = CreateSerializerObject();
            OnCopyToSerializer(serObj);
            return serObj;
        }

        public static void FromSerObject(BusinessObject target, object serObj)
        {
            if (target != null && serObj != null)
                target.CopyFromSerializer(serObj);
        }

        /// <summary>Takes the XML data when it is there and valid, else the given default object.</summary>
        public static void FromSerObject(BusinessObject target, object serObj, BusinessObject defaultObj, bool valid)
        {
            if (target == null)
                return;
            if (serObj != null && valid)
                target.CopyFromSerializer(serObj);
            else if (defaultObj != null)
                target.CopyFrom(defaultObj);
        }

        public static T ToSerObject<T>(BusinessObject source) where T : class
        {
            return source == null ? null : (T)source.CopyToSerializer();
        }

        public static T ToSerObject<T>(BusinessObject source, bool specified) where T : class
        {
            return specified ? ToSerObject<T>(source) : null;
        }

        public static double FromSerDouble(double value) { return value; }
        public static int FromSerInt(int value) { return value; }
        public static bool FromSerBool(bool value) { return value; }
        public static string FromSerString(string value) { return value ?? string.Empty; }
        public static T FromSerEnum<T>(T value) { return value; }
        public static string ToSerString(string value) { return value ?? string.Empty; }
        public static string ToSerString(string value, bool emptyForNull) { return emptyForNull ? (value ?? string.Empty) : value; }

        /// <summary>Same as CopyFromSerializer.</summary>
        public void FromSerializer(object serObj)
        {
            CopyFromSerializer(serObj);
        }

        public static int FromSerInt(int value, bool specified, int defaultValue, bool valid) { return specified && valid ? value : defaultValue; }

        #region IDataErrorInfo
        protected void OnSetError(string propertyName, string message)
        {
            m_errors[propertyName] = message;
            OnPropertyChanged("Error");
        }

        protected void OnClearErrors()
        {
            if (m_errors.Count == 0)
                return;
            m_errors.Clear();
            OnPropertyChanged("Error");
        }

        public virtual string Error
        {
            get { return m_errors.Count == 0 ? string.Empty : string.Join(Environment.NewLine, m_errors.Values); }
        }

        public virtual string this[string columnName]
        {
            get
            {
                string message;
                return m_errors.TryGetValue(columnName, out message) ? message : string.Empty;
            }
        }
        #endregion
    }
}
