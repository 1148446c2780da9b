// Stand-in for the RC driver framework's binding helpers of its driver UIs (outside code): binding sources over a type or a member of another source, which follows that source's object.
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    internal static class UIBinding
    {
        public static BindingSource Create(Type dataType)
        {
            var source = new BindingSource { DataSource = dataType };
            source.DataSourceChanged += RereadOnChange(source);
            return source;
        }

        public static BindingSource Create(BindingSource parent, string dataMember)
        {
            var source = new BindingSource(parent, dataMember);
            source.CurrencyManager.Bindings.CollectionChanged += (s, e) => { if (e.Action == CollectionChangeAction.Add) ParseReadOnlyMember((Binding)e.Element, source); };
            // Under Mono a member source stays on what its parent held when made (a type): it takes each object the parent gets,
            // and its controls re-read when the parent is put back to its type (its object may come again with new values).
            EventHandler follow = RereadOnChange(source);
            parent.DataSourceChanged += (s, e) =>
            {
                if (parent.Current != null) source.DataSource = parent.Current; else source.ResetBindings(false);
                follow(s, e);
            };
            return source;
        }

        /// <summary>As .NET's, a source re-reads its bindings whenever its object tells of a change of any member (Mono's re-reads none):
        /// the handler returned moves that watch to the source's current object.</summary>
        static EventHandler RereadOnChange(BindingSource source)
        {
            INotifyPropertyChanged current = null;
            PropertyChangedEventHandler reread = (s, e) => source.ResetBindings(false);
            return (s, e) =>
            {
                if (current != null) current.PropertyChanged -= reread;
                current = source.Current as INotifyPropertyChanged;
                if (current != null) current.PropertyChanged += reread;
            };
        }

        /// <summary>A control's change of a read-only member's value raises the binding's Parse handlers, as a .NET binding does (035 sets a
        /// chip through one); Mono's binding raises none for it. A value the member already holds is the binding's own, shown.</summary>
        static void ParseReadOnlyMember(Binding binding, BindingSource source)
        {
            EventInfo changed = binding.Control.GetType().GetEvent(binding.PropertyName + "Changed");
            if (changed == null || binding.DataSourceUpdateMode != DataSourceUpdateMode.OnPropertyChanged)
                return;
            PropertyDescriptor control = TypeDescriptor.GetProperties(binding.Control)[binding.PropertyName];
            changed.AddEventHandler(binding.Control, new EventHandler((s, e) =>
            {
                PropertyDescriptor member = source.Current == null ? null : TypeDescriptor.GetProperties(source.Current).Find(binding.BindingMemberInfo.BindingField, true);
                object value = control.GetValue(binding.Control);
                if (member != null && member.IsReadOnly && !Equals(value ?? string.Empty, member.GetValue(source.Current) ?? string.Empty))
                    typeof(Binding).GetMethod("OnParse", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(binding, new object[] { new ConvertEventArgs(value, member.PropertyType) });
            }));
        }

        public static void InitHelp(HelpProvider helpProvider, string helpFile, string topic)
        {
            if (helpProvider != null)
                helpProvider.HelpNamespace = helpFile;
        }
    }
}
