// Stand-in for the mass spectrometer's shared types library (COM type library): what a parameter ramp sweeps; no caller sets a field.
namespace AGTQQQSHAREDTYPESLib
{
    public struct RampParameters
    {
    }
}
