// Stand-in for the mass spectrometer's shared types library (COM type library): ids of the actual values the instrument reports; no caller names a value.
namespace AGTQQQSHAREDTYPESLib
{
    public enum MSActualType
    {
    }
}
