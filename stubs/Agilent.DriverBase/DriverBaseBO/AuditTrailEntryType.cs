// Stand-in for the LC driver framework's audit trail entry of a method change (outside code).
namespace Agilent.DriverBase.DriverBaseBO
{
    public class AuditTrailEntryType
    {
        public AuditTrailEntryType(string id, object oldValue, object newValue)
        {
            ID = id;
            OldValue = oldValue;
            NewValue = newValue;
        }

        public string ID { get; private set; }
        public object OldValue { get; private set; }
        public object NewValue { get; private set; }
    }
}
