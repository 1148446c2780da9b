// Stand-in for the mass spectrometer's shared types library (COM type library): on/off/ready states of a controlled part (collision gas, lamp), as the callers name them.
namespace AGTQQQSHAREDTYPESLib
{
    public enum ControlState
    {
        NotAvailable,
        On,
        Ready,
    }
}
