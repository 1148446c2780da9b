using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Agilent.RapidControl.StatusDashboard
{
    /// <summary>
    /// Implementation of a <see cref="CommandSink"/> That will also
    /// implement the <see cref="INotifyPropertyChanged"/> contract
    /// </summary>
    public class ViewModelBase : CommandSink, INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Implementation
        /// <summary>
        /// Occurs when a property changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Helper method that delegates the <see cref="E:PropertyChanged"/> event call to all registered
        /// listeners if it was not empty.
        /// </summary>
        /// <param name="name">The property name that changed.</param>
        protected virtual void OnPropertyChanged(string name)
        {
            // Copying the handler first means a listener removed between the check and the call
            // cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Helper method to set a property of a comparable value if the property and
        /// comparable value are not the same.  When a property has been set it will
        /// automatically also call the OnPropertyChanged event handler to inform
        /// post init initialization attachments.
        /// </summary>
        /// <typeparam name="T">Comparable value type.</typeparam>
        /// <param name="target">Field holding the property value.</param>
        /// <param name="value">New value.</param>
        /// <param name="propertyName">Name of the property that changed.</param>
        protected void SetProperty<T>(ref T target, T value, string propertyName) where T : IComparable<T>
        {
            // For value types this is always true. A null to null assignment raises nothing.
            if (target != null)
            {
                // For strings, CompareTo(null) is positive, so clearing a value raises the event.
                // Comparison is culture-sensitive, so strings that compare equal under the current
                // culture are not assigned.
                if (target.CompareTo(value) != 0)
                {
                    target = value;
                    OnPropertyChanged(propertyName);
                }
            }
            else if (value != null)
            {
                target = value;
                OnPropertyChanged(propertyName);
            }
        }

        /// <summary>As above, the property named by an expression such as () => Name.</summary>
        protected void SetProperty<T>(ref T target, T value, Expression<Func<T>> property) where T : IComparable<T>
        {
            SetProperty(ref target, value, ((MemberExpression)property.Body).Member.Name);
        }

        /// <summary>
        /// Helper method to set a property of an non-comparable value if the property and
        /// value are not the same.  When a property has been set it will
        /// automatically also call the OnPropertyChanged event handler to inform
        /// post init initialization attachments.
        /// </summary>
        /// <param name="target">Field holding the property value.</param>
        /// <param name="value">New value.</param>
        /// <param name="propertyName">Name of the property that changed.</param>
        protected void SetProperty(ref object target, object value, string propertyName)
        {
            if (target != null)
            {
                // Reference comparison. A newly boxed value type equal to the current one still
                // counts as a change and raises the event.
                if (target != value)
                {
                    target = value;
                    OnPropertyChanged(propertyName);
                }
            }
            else if (value != null)
            {
                target = value;
                OnPropertyChanged(propertyName);
            }
        }

        #endregion  
    }
}
