// Stand-in for the LC base business objects' timetable entry that switches an external contact (outside code).
using Agilent.DriverBase.DriverBaseBO;

namespace Agilent.LCDrivers.LCBaseBO
{
    public class ChangeExternalContacts : TimeTableEntryBaseType
    {
        private Serializer.ExtContactsEnum m_contact;
        private Serializer.ExtContactsModeEnum m_contactState = Serializer.ExtContactsModeEnum.ExtCont_NotSet;

        public ChangeExternalContacts(MethodBaseType root, DataType type)
            : base(root, type)
        {
        }

        public ChangeExternalContacts(MethodBaseType root, ChangeExternalContacts lower, ChangeExternalContacts upper, ChangeExternalContacts fullDefault, ChangeExternalContacts defaultData)
            : base(root, lower, upper, fullDefault, defaultData)
        {
        }

        public Serializer.ExtContactsEnum Contact
        {
            get { return m_contact; }
            set { if (m_contact != value) { m_contact = value; OnPropertyChanged("Contact"); } }
        }

        public Serializer.ExtContactsModeEnum ContactState
        {
            get { return m_contactState; }
            set { if (m_contactState != value) { m_contactState = value; OnPropertyChanged("ContactState"); } }
        }

        protected override object CreateSerializerObject()
        {
            return new Serializer.ChangeExternalContacts();
        }

        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);
            var source = (ChangeExternalContacts)src;
            Contact = source.Contact;
            ContactState = source.ContactState;
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            var ser = (Serializer.ChangeExternalContacts)serObj;
            Contact = ser.Contact;
            ContactState = ser.ContactState;
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);
            var ser = (Serializer.ChangeExternalContacts)serObj;
            ser.Contact = Contact;
            ser.ContactState = ContactState;
        }
    }
}
