// Stand-in for the RC driver framework's key values (outside code): the base of a driver's typed key value; its text form is what the
// driver's settings XML holds.
namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    public abstract class RCKeyValueBase
    {
        protected RCKeyValueBase(string id)
        {
            ID = id;
        }

        public string ID { get; private set; }

        /// <summary>The type name written to the settings XML (Bool, Int, Double, String, Collection).</summary>
        public abstract string TypeName { get; }

        public abstract string Text { get; set; }

        /// <summary>A new value of the same key holding the same value.</summary>
        public abstract RCKeyValueBase Copy();
    }
}
