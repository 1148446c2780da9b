// Stand-in for the mass spectrometer's shared types library (COM type library): the quadrupole resolution modes.
namespace AGTQQQSHAREDTYPESLib
{
    public enum QResolutionMode
    {
    }
}
