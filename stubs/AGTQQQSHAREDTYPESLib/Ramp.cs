// Stand-in for the mass spectrometer's shared types library (COM type library): a parameter's ramp over the mass range.
namespace AGTQQQSHAREDTYPESLib
{
    public struct Ramp
    {
    }
}
