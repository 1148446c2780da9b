// Stand-in for the mass spectrometer's shared types library (COM type library): ion modes of a parameter atom; no caller names a value.
namespace AGTQQQSHAREDTYPESLib
{
    public enum MSIonMode
    {
    }
}
