// Stand-in for the RC driver framework's binding helpers of its driver UIs (outside code): binding sources over a type or a member of another source, which follows that source's object.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    internal static class UIBinding
    {
        static readonly HashSet<Type> memberTypes = new HashSet<Type>();

        public static BindingSource Create(Type dataType)
        {
            return new BindingSource { DataSource = dataType };
        }

        public static BindingSource Create(BindingSource parent, string dataMember)
        {
            var source = new BindingSource(parent, dataMember);
            Type memberType = parent.GetItemProperties(null).Find(dataMember, false).PropertyType;
            if (memberTypes.Add(memberType))
                TypeDescriptor.AddProvider(new WritableMembers(TypeDescriptor.GetProvider(memberType)), memberType);
            // Under Mono a member source stays on what its parent held when made (a type): it takes each object the parent gets,
            // and its controls re-read when the parent is put back to its type (its object may come again with new values).
            parent.DataSourceChanged += (s, e) => { if (parent.Current != null) source.DataSource = parent.Current; else source.ResetBindings(false); };
            return source;
        }

        /// <summary>A member type's read-only members take a control's value and keep their own, as a .NET binding does after its
        /// Parse handlers (035 sets a chip through one); Mono's binding raises no Parse for a read-only member.</summary>
        class WritableMembers : TypeDescriptionProvider
        {
            public WritableMembers(TypeDescriptionProvider parent) : base(parent) { }

            public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
            {
                return new Descriptor(base.GetTypeDescriptor(objectType, instance));
            }

            class Descriptor : CustomTypeDescriptor
            {
                public Descriptor(ICustomTypeDescriptor parent) : base(parent) { }

                public override PropertyDescriptorCollection GetProperties() { return GetProperties(null); }

                public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
                {
                    return new PropertyDescriptorCollection(base.GetProperties(attributes).Cast<PropertyDescriptor>()
                        .Select(p => p.IsReadOnly ? new ReadOnlyMember(p) : p).ToArray());
                }
            }
        }

        class ReadOnlyMember : PropertyDescriptor
        {
            readonly PropertyDescriptor member;

            public ReadOnlyMember(PropertyDescriptor member) : base(member) { this.member = member; }

            public override Type ComponentType { get { return member.ComponentType; } }
            public override Type PropertyType { get { return member.PropertyType; } }
            public override bool IsReadOnly { get { return false; } }
            public override object GetValue(object component) { return member.GetValue(component); }
            public override void SetValue(object component, object value) { }
            public override bool CanResetValue(object component) { return false; }
            public override void ResetValue(object component) { }
            public override bool ShouldSerializeValue(object component) { return false; }
            public override void AddValueChanged(object component, EventHandler handler) { member.AddValueChanged(component, handler); }
            public override void RemoveValueChanged(object component, EventHandler handler) { member.RemoveValueChanged(component, handler); }
        }

        public static void InitHelp(HelpProvider helpProvider, string helpFile, string topic)
        {
            if (helpProvider != null)
                helpProvider.HelpNamespace = helpFile;
        }
    }
}
